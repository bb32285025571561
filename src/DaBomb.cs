/*
 * Takes an "Atomic Bomb" object from spawnPool and activates it each time Bomb is called.
 */
using UnityEngine;

public class DaBomb : MonoBehaviour 
{
	public GameObject bombSpawn;
	public GameObject turrets;
	private GameObject daBomb;
	public SpawnPool spawnPool;
	private Vector3 direction;
	public float bombForce;
	
	public void Bomb()
	{
		daBomb = spawnPool.Get("Atomic Bomb");
		daBomb.SetActive(true);
	}
}
