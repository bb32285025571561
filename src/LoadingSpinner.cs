using UnityEngine;

public class LoadingSpinner : MonoBehaviour {
	public float spinningSpeed;

	private float angle = 0;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		angle += spinningSpeed * Time.deltaTime;
		// angle accumulates without wrapping.
		transform.Rotation2D(angle);
	}
}
