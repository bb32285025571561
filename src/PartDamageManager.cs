/*
 * Tracks a boss-style object made of several Health parts. A coroutine polls each part every frame
 * and subtracts any health drop from a shared pool. As the pool drains, an explosion grows; when
 * the pool empties it is refilled and up to two parts from the front of the list are destroyed.
 * Once no parts remain, the explosion hides, deadPart shows and IsDead turns true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PartDamageManager : MonoBehaviour {
	public GameObject deadPart;
	public int maxHealth;
	public Transform explosion;
	public List <Health>healthPart;
	private List <Health> healthPartList;
	private int[] lastHealth;
	private int health;
	private bool dead;
	private Stack<Health> healthPartStack;	
	private ParticleController enemyShipParticleController;

	void OnEnable(){
		explosion.gameObject.SetActive(true);
		deadPart.SetActive (false);
		health = maxHealth;
		dead = false;
		// Snapshots every part's current health so that later drops can be measured against it.
		lastHealth =  new int[healthPart.Count];
		healthPartList = new List<Health>();
		for (int i = 0; i < lastHealth.Length; i++) {
						lastHealth [i] = healthPart [i].GetCurrentHealth ();
						healthPartList.Add(healthPart[i]);
				}

		// The coroutine is started by name so that OnDisable can stop it by the same name.
		StartCoroutine ("CheckHealthParts");
	}

	void OnDisable(){
		StopCoroutine ("CheckHealthParts");
	}

	IEnumerator CheckHealthParts(){

			while(healthPartList.Count != 0){
				for( int i =0; i < healthPartList.Count; i++){
					// Only decreases are counted and recorded; a part whose health goes up keeps
					// its older, higher snapshot.
					if(lastHealth[i] > healthPartList[i].GetCurrentHealth()){
						health -= Mathf.Abs(lastHealth[i]-healthPartList[i].GetCurrentHealth());
						addExplosion(0.5f);
						lastHealth[i] = healthPartList[i].GetCurrentHealth();
					}
					
				}
				yield return null;
				// The pool is checked only after yielding a frame, so damage from several parts in
				// one frame is summed before parts are destroyed.
				if(health <= 0){
					resetExplosion();
					health = maxHealth;
					if(healthPartList.Count != 0){
						DestroyHealthPart();
					}
					if(healthPartList.Count != 0){
						DestroyHealthPart();
					}
				}
				yield return null;
			}
		explosion.gameObject.SetActive(false);
			deadPart.SetActive(true);
			dead = true;
	}

	void addExplosion(float amount){
		// Scale grows with the damage taken from the pool, independent of amount; for example 50
		// of 100 health left gives 3 × 0.5 = 1.5 on every axis.
		explosion.localScale = new Vector3(3.0f*(1- (float)health/(float)maxHealth),3.0f*(1- (float)health/(float)maxHealth),3.0f*(1- (float)health/(float)maxHealth));
	}

	void resetExplosion(){
		explosion.localScale = new Vector3 (.5f, .5f, .5f);
	}

	private void DestroyHealthPart(){
		// The part at the front of the list is always the one removed; its particle effect, if it
		// has one, is told it died before it is hidden.
		enemyShipParticleController = healthPartList [0].gameObject.GetComponent<ParticleController> ();
		if (enemyShipParticleController != null) {
						enemyShipParticleController.OnDead ();
				}	
		healthPartList [0].gameObject.SetActive (false);
		healthPartList.RemoveAt (0);
		// The snapshots move up with the parts, so each part keeps its own.
		System.Array.Copy (lastHealth, 1, lastHealth, 0, lastHealth.Length - 1);
	}
	public bool IsDead(){
		return dead;
	}
}
