/*
 * Plays the enemy explosion clip through this object's SFXController, only while MenuController
 * reports gameplay.
 */
using UnityEngine;

public class EnemyExplosion : MonoBehaviour {
	
	public AudioClip enemyExplosion;
	private SFXController sfxController;
	
	void Awake(){
		sfxController = gameObject.GetComponent<SFXController>();
	}
	
	public void ExplosionSFX(){
		if (MenuController.instance.GamePlaying ()) {
			sfxController.Play (enemyExplosion);
		}
	}
}
