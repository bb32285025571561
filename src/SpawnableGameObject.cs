/*
 * Records one object's prefab name, position, rotation and velocity so that it can exist without a
 * live scene instance. MakeAwake takes an instance from SpawnPool when none is attached and
 * applies the saved state to it; MakeSleep saves that state back and releases the instance by
 * deactivating it. key comes from a static counter starting at 1 and is the dictionary key GridBox
 * uses.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SpawnableGameObject {


	private GameObject gameObject;
	
	public Vector2 position;
	
	private Vector2 velocity;
	
	private Quaternion rotation;
	
	public string prefabName;
	
	public int key;
	
	private static int keyCount;
	
	private  OnEnableScript onEnableScript;
	
	public GridBox gridBox;
	
	private Health health;
	
	//---------------------------------------
	public SpawnableGameObject(Vector2 position, Quaternion rotation, string prefabName) {
		this.position = position;
		this.rotation = rotation;
		this.prefabName = prefabName;
		keyCount++;
		key = keyCount;
	}
	
	//---------------------------------------
	public SpawnableGameObject(GameObject gameObject) {
		position = gameObject.transform.position;
		rotation = gameObject.transform.rotation;
		
		// Unity appends (Clone) to instantiated names; removing it leaves the prefab name the pool
		// is keyed by.
		prefabName = gameObject.transform.name.Replace("(Clone)",string.Empty);
		this.gameObject = gameObject;
		keyCount++;
		key = keyCount;
		
		gameObject.GetComponent<ObjectTracker>().spawnableGameObject = this;
		
		if(gameObject.rigidbody2D != null) {
			velocity = gameObject.rigidbody2D.velocity;
		}
		onEnableScript = this.gameObject.GetComponent<OnEnableScript>();
	}
	
	//---------------------------------------
	public void MakeAwake() {
		if(gameObject == null) {
			gameObject = SpawnPool.instance.Get(prefabName); //creates a gameobject from the pool

		}
		if(onEnableScript == null) {
			onEnableScript = gameObject.GetComponent<OnEnableScript>();
		}
		// Saved state is applied only when OnScreen returns false and the instance is inactive;
		// velocity is restored only when it is nonzero.
		if(!onEnableScript.OnScreen() && !gameObject.activeSelf) {
		gameObject.transform.position = position;
		gameObject.transform.rotation = rotation;
		gameObject.SetActive(true);
		if(gameObject.rigidbody2D != null && velocity != Vector2.zero) {
				gameObject.rigidbody2D.velocity = velocity;
			}	
		}
		// Rebound on every wake, since a pooled instance may last have belonged to another record.
		gameObject.GetComponent<ObjectTracker>().spawnableGameObject = this;
		
	}
	
	//---------------------------------------
	public void MakeSleep() {
		// With no instance attached nothing happens, so repeated sleeps after the first have no
		// effect.
		if(gameObject != null) {
			// Transform and velocity are saved before deactivation so MakeAwake can restore them;
			// clearing gameObject and its script makes the next wake take an instance from the pool.
			position = gameObject.transform.position;
			rotation = gameObject.transform.rotation;
			
			if(gameObject.rigidbody2D != null) {
				velocity = gameObject.rigidbody2D.velocity;
			}
			
			gameObject.SetActive(false);
			gameObject = null;
			onEnableScript = null;
		}
	}
	
	//---------------------------------------
	public GridPosition getGridPosition() {
		if(gameObject != null) {
			position = gameObject.transform.position;
		}
		return GridController.instance.realWorldPositionToGridPosition(position);
	}
}
