/*
 * On every enable after the first, waits 0.1 seconds, then takes a Mega Bullet from the spawn pool
 * at this position and starts its bomb countdown. The first enable only raises count, and count is
 * never lowered again.
 */
using UnityEngine;
using System.Collections;

public class BreathingGuyBomb : MonoBehaviour {

	private GameObject daBomb;
	private int count;
	// Use this for initialization
	void OnEnable () {
		if(count != 0){
			StartCoroutine(ExplodeBomb());
		}else{
			count ++;
		}
	}
	
	IEnumerator ExplodeBomb(){
		yield return new WaitForSeconds(0.1f);
		daBomb = SpawnPool.instance.Get ("Mega Bullet");
		daBomb.transform.position = transform.position;
		daBomb.SetActive (true);
		daBomb.GetComponent<MegaBullet> ().Bomb ();
		daBomb.GetComponent<MegaBullet> ().CountDown ();
	}
}
