/*
 * Allocates one taken flag per place transform, each starting false.
 */
using UnityEngine;


public class EnemyPlacesHandeler : MonoBehaviour {
	
	public Transform[] places;
	public bool[] taken;
	
	void Awake(){
		taken = new bool[places.Length];
	}
}
