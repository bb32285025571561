/*
 * Steers a suicide-style enemy. Each physics step it sums a push away from nearby asteroids and,
 * when the player is within shipRange, a pull toward the player. It applies that force at
 * middleStart and caps its speed; GetRange shrinks the range while stealth is active.
 */
using UnityEngine;

public class KamakaziAI : MonoBehaviour {

	public float targetDistance;

	public float shipRange;
	float tempDistance;
	public GameObject frontOfShip;
	private GameObject player;
	private GameObject gameController;

	public Transform middleStart;

	public float speed = 1;
	public float maxSpeed = 4;


	private float arcAngle = 360;
	private int numLines = 10;

	Vector3 shipVelocity;


	bool stealthMode;
	private Vector2 direction;

	private Vector2 force = Vector2.zero;
	private PowerUpController powerUpController;

	void Awake () {
		gameController = GameObject.Find ("GameController");
		powerUpController = gameController.GetComponent<PowerUpController> ();
		player = GameObject.Find ("Player");
		stealthMode = false;
		// Needs the player found just above, since it reads the player's position at once.
		UpdateWorldPositions ();
		tempDistance = -1;
	}



	void FixedUpdate () {
		if (!PauseController.instance.IsPaused ()) {
			force = Vector2.zero;
			GetRange ();
			UpdateWorldPositions ();

		
			// Casts 11 rays, 1 unit long, at 36 degree steps on the Astroid layer, and each hit
			// pushes by speed away from that direction. Steps 0 and 10 both point along 0 degrees,
			// so a hit there pushes twice.
			for (int i = 0; i <= numLines; i++) {

				if(Physics2D.Raycast(transform.position,AngleToV2(i* (arcAngle/numLines)),1.0f,1 << LayerMask.NameToLayer("Astroid")).transform != null){

					force -= AngleToV2(i* (arcAngle/numLines)) * speed;
				}
			}
			if (targetDistance < shipRange) {
				direction = player.transform.position - transform.position;
				direction.Normalize ();
				force +=direction*speed;
			} 
			// Applying the force at middleStart instead of the centre can also turn the ship.
			rigidbody2D.AddForceAtPosition (force, middleStart.position);

			rigidbody2D.velocity = Vector3.ClampMagnitude (rigidbody2D.velocity, maxSpeed);
			
		}
	}
	
	/// <summary>
	/// Converts degrees to a unit vector: 90 gives (0,1).
	/// </summary>
	public Vector2 AngleToV2(float angle){
		angle = Mathf.Deg2Rad * angle;
		return new Vector2( Mathf.Cos(angle), Mathf.Sin(angle));
	}


	void UpdateWorldPositions(){
		targetDistance = Vector2.Distance (player.transform.position , this.transform.position);
	}
	public void GetRange(){
		if (!stealthMode && powerUpController.StealthMode() && tempDistance == -1) {
			stealthMode = powerUpController.StealthMode ();
			tempDistance = shipRange;

			float percent = 0.0f;
			switch (GameSaveManager.instance.GetUpgradeStage(Upgrades.StealthMode)) {
			case 0:
				percent = 0.85f;
				break;
			case 1:
				percent = 0.7f;
				break;
			case 2:
				percent = 0.55f;
				break;
			case 3:
				percent = 0.4f;
				break;
			default:
				percent = 0.85f;
				break;
			}
			shipRange = shipRange * percent;
		} else if (stealthMode && !powerUpController.StealthMode()) {
			stealthMode = powerUpController.StealthMode ();
			shipRange = tempDistance;
			tempDistance = -1;
		
		}
	}

}
