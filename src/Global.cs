/*
 * Holds assigned references to the player, controllers, spawners and grid; GameController() prints
 * a message, then returns the stored object.
 */
using UnityEngine;

public class Global : MonoBehaviour {
	public static Global instance;
	public GameObject player;
	public GameObject gameController;
	public PowerUpController powerUpController;
	public SpawnPool spawnPool;
	public GridController gridController;
	public NormalSpawnScript normalSpawn;
	public GameObject GameController(){
		print("here");
		return gameController;
	}
}
