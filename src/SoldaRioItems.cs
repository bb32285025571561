using UnityEngine;

/// <summary>
/// Holds item references only; it has no behaviour.
/// </summary>
public class SoldaRioItems : MonoBehaviour {

	public GameObject[] items;
	
	// Update is called once per frame
	void Update () {
	
	}
}
