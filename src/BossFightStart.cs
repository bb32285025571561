/*
 * Tells Stats that a boss fight with enemy has started when this is enabled, provided spawn pool
 * loading is done.
 */
using UnityEngine;

public class BossFightStart : MonoBehaviour {

	public Enemy enemy;
	// Use this for initialization
	void OnEnable () {
		if(SpawnPool.instance.doneLoading){
			Stats.instance.StartBossFight(enemy);
		}
	}
}
