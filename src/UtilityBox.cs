/*
 * Each frame keeps the box at its authored scale while the junk radar utility is equipped, and at
 * a fixed scale of 1.224222 otherwise.
 */
using UnityEngine;

public class UtilityBox : MonoBehaviour {
	private float xScale;
	private float yScale;
	
	void Awake() {
		xScale = transform.localScale.x;
		yScale = transform.localScale.y;
	}
	
	void Update () {
		if (GameSaveManager.instance.GetCurrentUtility() != Utility.junkRadar ) {
			gameObject.transform.localScale = new Vector3(1.224222f,1.224222f,0f);
		} else {
			gameObject.transform.localScale = new Vector3(xScale,yScale,0f);
		}
	}
}
