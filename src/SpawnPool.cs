/*
 * Preloads inactive instances of configured prefabs and particle effects over several frames, then
 * hands them out by lowercase name. An instance counts as free exactly while it is inactive: Get
 * and GetParticle return the first inactive one in the name's list, and Update and Reset free
 * instances by deactivating them. Start creates the containers and starts LoadSpawnPool, which
 * sets doneLoading once both pools are full. Get must not run before Start, since the dictionaries
 * are created there.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//-------------------------------------------------------------------------
public class SpawnPool : MonoBehaviour {
	
	public static SpawnPool instance;
	
	public ObjectToPool[] spawnableGameObject;
	
	public ObjectToPool[] particleEffects;
	
	private Dictionary<string, List<GameObject>> pool;
	
	private Dictionary<string, List<GameObject>> particlePool;
	
	/// <summary>
	/// Every spawnable instance in one flat list, which Update and Reset walk.
	/// </summary>
	private List<GameObject> poolList;
	
	private List<GameObject> particlePoolList;
	
	private int spawnCounter;
	
	private int particleCounter;

	public GameObject player;
	
	public bool doneLoading;
	
	private int loadingSpeedCounter;
	
	//-------------------------------------------------------------------------
	private void Awake() {
		instance = this;
	}
	
	//-------------------------------------------------------------------------
	private void Start () {
		poolList = new List<GameObject>();
		particlePoolList = new List<GameObject>();
		
		pool = new Dictionary<string, List<GameObject>>();
		
		particlePool = new Dictionary<string, List<GameObject> >();
		
		StartCoroutine("LoadSpawnPool");
	}
	
	//-------------------------------------------------------------------------
	private IEnumerator LoadSpawnPool() {
		yield return null;
		//loading spawnables
		while(spawnCounter != spawnableGameObject.Length) {
			// Each pass adds at most one instance per entry and counts entries that are already
			// full, ending when all entries are full in one pass. Example: amounts 3 and 1 create
			// two instances in pass one, one in each of passes two and three, and pass four counts
			// two full entries. Entries sharing a name share one list, which fills to the larger
			// amount.
			spawnCounter = 0;
			for(int i = 0; i < spawnableGameObject.Length; i++) {
				if(!pool.ContainsKey(spawnableGameObject[i].gameObject.name.ToLower())) {
					pool.Add(spawnableGameObject[i].gameObject.name.ToLower(),new List<GameObject>());
				}
			
				if(pool[spawnableGameObject[i].gameObject.name.ToLower()].Count < spawnableGameObject[i].amount) {
					GameObject temp = Instantiate(spawnableGameObject[i].gameObject) as GameObject;
					temp.SetActive(false);
					pool[spawnableGameObject[i].gameObject.name.ToLower()].Add(temp);
					poolList.Add(temp);
				}
				else {
					spawnCounter++;
				}
			}
			// Shared by both loading loops: it yields after the first pass and then after every
			// eighth.
			if(loadingSpeedCounter <= 0) {
				loadingSpeedCounter = 7;		
				yield return null;
			}
			else {
				loadingSpeedCounter--;
			}
		}
		
		yield return null;

		//loading particles
		while(particleCounter != particleEffects.Length) {
			particleCounter = 0;
			for(int i = 0; i < particleEffects.Length; i++) {
				if(!particlePool.ContainsKey(particleEffects[i].gameObject.name.ToLower())) {
					particlePool.Add(particleEffects[i].gameObject.name.ToLower(),new List<GameObject>());
				}
			
				if(particlePool[particleEffects[i].gameObject.name.ToLower()].Count < particleEffects[i].amount) {
					GameObject temp = Instantiate(particleEffects[i].gameObject) as GameObject;
					temp.SetActive(false);
					particlePool[particleEffects[i].gameObject.name.ToLower()].Add(temp);
					particlePoolList.Add(temp);
				}
				else {
					particleCounter++;
				}
			}
			if(loadingSpeedCounter <= 0) {
				loadingSpeedCounter = 7;
				yield return null;
			}
			else {
				loadingSpeedCounter--;
			}
		}
	
		yield return null;
	
		GC.Collect();
		
		yield return null;
		
		GameObject loadingScreen = GameObject.Find("LoadingScreen");
		if(loadingScreen != null) {
			loadingScreen.SendMessage("DoneSpawning", SendMessageOptions.DontRequireReceiver);
		}
		
		doneLoading = true;
		
		yield return null;	
	}
	
	//-------------------------------------------------------------------------
	public GameObject Get(string prefabName) {
		// The returned instance is left inactive, so two calls before the caller activates it
		// return the same object; null means an unknown name or no inactive instance left.
		if(pool.ContainsKey(prefabName.ToLower())) {
			try {
				for(int i = 0; i < pool[prefabName.ToLower()].Count; i++) {
					if(!pool[prefabName.ToLower()][i].activeInHierarchy) {
						return pool[prefabName.ToLower()][i];	
					}
				}
				print(prefabName + " has run out in the pool!");
				return null;
			}
			catch(Exception e) {
				print(e);
				return null;
			}
		}
		else {
			print("is null " + prefabName);
			return null;
		}
	}
	
	//-------------------------------------------------------------------------
	public GameObject GetParticle(string particle) {
		if(particlePool.ContainsKey(particle.ToLower())) {
			try {
				for(int i = 0; i < particlePool[particle.ToLower()].Count; i++) {
					if(!particlePool[particle.ToLower()][i].activeInHierarchy) {
						return particlePool[particle.ToLower()][i];	
					}
				}
				print(particle + " has run out in the pool!");
				return null;
			}
			catch(Exception e) {
				print(e);
				return null;
			}
		}
		else {
			print("is null " + particle);
			return null;
		}
	}
	
	//-------------------------------------------------------------------------
	public void Reset() {
		// Only spawnable instances are sent PauseGame and deactivated; particle instances are not
		// touched.
		for(int i = 0; i < poolList.Count; i++) {
			poolList[i].SendMessage("PauseGame", false, SendMessageOptions.DontRequireReceiver);
			poolList[i].SetActive(false);
		}
		System.GC.Collect();
	}
	
	/// <summary>
	/// Cursor into poolList that survives between frames, so the distance check resumes where the
	/// last frame stopped.
	/// </summary>
	private int poolListCount;
	
	//-------------------------------------------------------------------------
	private void Update() {
		// Fifty steps per frame, one of them spent wrapping the cursor at the end. Example: with
		// 120 objects, the third frame checks 100 to 119, wraps, then checks 0 to 28.
		for(int j = 0; j < 50; j++) {
			if(poolListCount < poolList.Count) {
				// Only active objects that are not tagged RareEnemy and lie more than 60 units
				// from the player in the XY plane are deactivated.
				if(poolList[poolListCount].activeSelf && poolList[poolListCount].tag != "RareEnemy" && Vector2.Distance(player.transform.position, poolList[poolListCount].transform.position) > 60) {
					poolList[poolListCount].SendMessage("PauseGame", false, SendMessageOptions.DontRequireReceiver);
					poolList[poolListCount].SetActive(false);
				}
				poolListCount++;
			}
			else {
				poolListCount = 0;
			}
		}
	}
}
