/*
 * Links a scene instance to its SpawnableGameObject record so that the instance can be destroyed
 * through the grid.
 */
using UnityEngine;

//-------------------------------------------------------------------------
public class ObjectTracker : MonoBehaviour {
	
	public SpawnableGameObject spawnableGameObject;
	
	public int currentGridID;
	
	public Vector2 currentGridLocation;
	
	//-------------------------------------------------------------------------
	private void Update() {
		 if(spawnableGameObject.gridBox != null) {
			 if(!spawnableGameObject.gridBox.isAwake() && spawnableGameObject.gridBox.valid) {
		 	}
		 }
	}
	
	//-------------------------------------------------------------------------
	public void DestroyObject() {
		Stats.instance.AddObjectDestroyed(name);
		// Sleeping first saves the final transform and deactivates the instance, which frees it
		// for SpawnPool.Get, before the record leaves the grid.
		spawnableGameObject.MakeSleep();
		GridController.instance.RemoveFromGrid(spawnableGameObject);
	}

	//-------------------------------------------------------------------------
	private void OnEnable () {
	}	
}
