/*
 * Moves a body segment that trails its follow transform. When farther than distance, it jumps to
 * 0.2 units behind the leader on the line between them and faces it; otherwise its velocity is
 * zeroed. Example: distance 0.5 and a gap of 0.6 put it 0.2 away.
 */
using UnityEngine;

public class SnakeBodyController : MonoBehaviour {

	private GameObject gameContoller;

	public Transform follow;
	public float distance;
	private Vector2 velocity;

	private PowerUpController powerUpController;



	void Awake () {
		gameContoller = GameObject.Find ("GameController");
		powerUpController = gameContoller.GetComponent<PowerUpController> ();
		
	}


	void FixedUpdate () {
		if (!PauseController.instance.IsPaused ()) {
			float dist = Vector2.Distance (follow.position, transform.position);
		
			if (dist > distance) {
				Vector2 dir = follow.position - transform.position;
				dir.Normalize ();
				
				transform.position = (Vector2)follow.position - dir * 0.2f;
				transform.rotation = Quaternion.AngleAxis (Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90.0f, Vector3.forward);
			} else {
				rigidbody2D.velocity = Vector2.zero;
				
			}
		}
		
	}
}
