/*
 * When this object is disabled while health is below 10 percent, a pooled object with its name
 * spawns at its position and rotation.
 */
using UnityEngine;

public class OnDisableParticle : MonoBehaviour {
	
	void OnDisable () {
		if (Stats.instance.GetHealthPercentage() < 0.1f) {
			GameObject temp = SpawnPool.instance.GetParticle(transform.name);
			temp.SetActive(true);
			temp.transform.position = transform.position;
			temp.transform.rotation = transform.rotation;
		}
	}
}
