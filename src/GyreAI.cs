/*
 * Controls a spinning enemy. While the player is inside shipRange it pushes toward them under a
 * speed cap and spins fast; otherwise it stops once and spins slowly in place. Touching the player
 * switches it to a sideways retreat (way = -1) until it is more than half the range away. When two
 * Gyres overlap, the one farther from the player freezes. GetRange cuts the range under the
 * stealth power-up, and a randomly chosen sound repeats while the sprite is on screen.
 */
using UnityEngine;

public class GyreAI : MonoBehaviour {
	private GameObject player;

	private GameObject gameController;
	private bool runOnce;
	bool attackAnimation;
	bool stationaryAnimation;
	
	public bool uncommonIntersection;

	private bool stealthMode;

	private Vector2 playerPosition;
	private Vector2 shipVelocity;

	public float targetDistance;
	public float shipToClamp;
	public float shipAwayClamp;
	public float shipTorque;
	public float shipTorqueAttack;
	public float shipRange;
	public float forwardSpeed;
	public float shipForce;
	float tempDistance;
	float nextTimePlay;
	public AudioClip gyreSound1;
	public AudioClip gyreSound2;
	private AudioClip gyreSound;
	public SpriteRenderer gyreSprite;

	float time;
	int way;
	int animationCount;


	private SFXController sfxController;

	private PowerUpController powerUpController;

	void Awake () {
		sfxController = gameObject.GetComponent<SFXController>();
		gameController = GameObject.Find ("GameController");
		powerUpController = gameController.GetComponent<PowerUpController> ();
		player = GameObject.Find ("Player");
		runOnce = true;
		uncommonIntersection = false;
		way = 1;
		stationaryAnimation = true;
		attackAnimation = false;
		tempDistance = -1;
		stealthMode = false;
		// Random.Range with ints excludes 10, so values 6 to 9 pick the second sound: a 40%
		// chance.
		if (Random.Range (0, 10) > 5) {
			gyreSound = gyreSound2;
		
		} else {
			gyreSound = gyreSound1;
		}

		nextTimePlay = Time.time;
	}
	/// <summary>
	/// State 1 selects the slow idle spin and 2 the fast attack spin; other values change nothing.
	/// The flags stop FixedUpdate from calling this again every step.
	/// </summary>
	void PlayAnimation(int state){
		switch (state) {
		case 1:
			animationCount = 0;
			stationaryAnimation = true;
			attackAnimation = false;
			break;
		case 2:
			animationCount = 1;
			attackAnimation = true;
			stationaryAnimation = false;
			break;
		default:
			break;


		}
	}

	void FixedUpdate () {
		if (!PauseController.instance.IsPaused ()) {
			GetRange ();
			UpdateWorldPositions ();
			if (shipRange > targetDistance) {
				Vector2 pushDirection = GetDirection (way);
				// While frozen by an overlap with another Gyre, it holds still instead of pushing.
				if (uncommonIntersection) {
					rigidbody2D.velocity = Vector3.zero;
					rigidbody2D.velocity = Vector3.ClampMagnitude (rigidbody2D.velocity, shipToClamp);
				} else {
					rigidbody2D.AddForce (pushDirection * forwardSpeed);

					if (!attackAnimation) {
						PlayAnimation (2);
					}

				}

				// Retreat ends once it is beyond half the range, e.g. past 5 units with range 10.
				// Retreat and approach each use their own speed cap.
				if (way < 0) {
					if(shipRange*0.5f < targetDistance){
						way = 1;
					}
					rigidbody2D.velocity = Vector3.ClampMagnitude (rigidbody2D.velocity, shipToClamp);
				} else {
					rigidbody2D.velocity = Vector3.ClampMagnitude (rigidbody2D.velocity, shipAwayClamp);
				}

			
				// Rearms the one-time stop for the next time the player leaves range.
				runOnce = true;

			} else {
				// It stops dead only on the first step out of range; after that it just caps
				// speed, so outside pushes can still move it.
				if (runOnce) {
					rigidbody2D.velocity = new Vector2 (0, 0);					
					runOnce = false;
				}
				if (!stationaryAnimation) {
					PlayAnimation (1);
				}
				rigidbody2D.velocity = Vector3.ClampMagnitude (rigidbody2D.velocity, shipToClamp);
			

			}
			Animate ();

			if (MenuController.instance.GamePlaying()  &&  gyreSprite.renderer.isVisible) {
				AudioTimeCount();
			}

		}
	}
	void Animate(){
		switch (animationCount) {

		case 0:
			// The spin angle advances 100 degrees per second when idle and 450 when attacking,
			// wrapped into 0 to 360.
			time+= Time.deltaTime * 100;
			transform.Rotation2D(time);
			time = time%360;
			break;
		case 1:
			time+= Time.deltaTime * 450;
			transform.Rotation2D(time);
			time = time%360;
			break;
		}

	}

	/// <summary>
	/// With way -1 the vector is negated and then rotated 90 degrees counterclockwise. This gives
	/// the clockwise perpendicular of the line to the player: a player along (1,0) gives (0,-1), a
	/// sideways escape.
	/// </summary>
	Vector2 GetDirection(int way){
		Vector2 dir = playerPosition - (Vector2)this.transform.position;
		dir = new Vector2 (dir.x * way, dir.y * way);
		if (way < 0) {
			dir = new Vector2(-dir.y,dir.x);
		}
		dir.Normalize ();
		return dir;

	}

	void OnTriggerEnter2D(Collider2D collider){
		if (collider != null) {
			if (collider.transform.name.Equals ("Player")) {
				this.rigidbody2D.velocity = new Vector2 (0, 0);	
				way = -1;
			}
			
			if (collider.tag.Equals ("UncommonEnemy") && !uncommonIntersection ) {
				// It freezes only if the other Gyre is not frozen and is closer to the player, so
				// of a pair only the farther one stops. The name check strips "(Clone)" so
				// instantiated copies match.
				if (collider.name.Replace("(Clone)",string.Empty).Equals ("Gyre") && !collider.gameObject.GetComponent<GyreAI> ().uncommonIntersection && targetDistance > collider.gameObject.GetComponent<GyreAI> ().targetDistance) {
					uncommonIntersection = true;
				}
			} else if (uncommonIntersection) {
				uncommonIntersection = false;
			}
		}
		
	}
	void UpdateWorldPositions(){
		// Without a player object the last known position is kept.
		if (player != null) {
			playerPosition = new Vector3 (player.transform.position.x, player.transform.position.y, 0);
		}
		targetDistance = Vector3.Distance (playerPosition, this.transform.position);
	}
	void AudioTimeCount(){
		if(nextTimePlay <Time.time){
			sfxController.Play(gyreSound);
			nextTimePlay = Time.time + gyreSound.length;
		}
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
