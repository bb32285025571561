/*
 * Tells Stats that the boss fight with enemy has ended whenever this is disabled, but only after
 * the spawn pool has finished loading.
 */
using UnityEngine;

public class BossFightEnd : MonoBehaviour {
	public Enemy enemy;
	void OnDisable () {
		if(SpawnPool.instance.doneLoading){
			Stats.instance.EndBossFight(enemy);
		}
	}
}
