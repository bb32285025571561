/*
 * Steers an enemy ship toward the player with physics forces and fires pooled bullets once it is
 * close enough. Each FixedUpdate, unless the game is paused, runs four steps in order. GetRange
 * adjusts the chase range for the player's stealth power-up. UpdateWorldPositions refreshes the
 * distance to the player. The ship is pushed while that distance is inside shipRange, and Shoot
 * runs on a timer while it is inside shootRange. Awake must find scene objects named
 * GameController and Player, because the other methods use their components and positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ArbalestAI : MonoBehaviour {
	public float targetDistance;
	public float shipRange;
	public float shootRange;
	public float bulletForce;
	public float bulletRate;
	public float acceleration;
	public float speed = 1;
	public float maxSpeed = 4;
	private float tempDistance;
	public GameObject frontOfShip;
	private GameObject player;
	private GameObject gameController;
	public Transform middleStart;
	public Transform bulletDirection;
	private Vector2 direction;
	private Vector3 shipVelocity;
	private bool stealthMode;
	private SpawnPool spawnPool;
	private PowerUpController powerUpController;
	public SFXController sfxController;
	public AudioClip shootingSfx;
	float time;

	Queue<Vector2> collision = new Queue<Vector2>();
	// Use this for initialization
	void Awake () {
		gameController = GameObject.Find ("GameController");
		powerUpController = gameController.GetComponent<PowerUpController>();
		spawnPool = gameController.GetComponent<SpawnPool> ();
		player = GameObject.Find ("Player");
		stealthMode = false;
		UpdateWorldPositions ();
		// -1 marks that no pre-stealth range is stored; GetRange saves shipRange here while
		// stealth is active and puts -1 back when it ends.
		tempDistance = -1;
		sfxController = gameObject.GetComponent<SFXController> ();
	}
	
	void FixedUpdate () {
		if (!PauseController.instance.IsPaused()) {
						GetRange ();
						UpdateWorldPositions (); 
						if (targetDistance < shipRange) {
								direction = (Vector2)(ShipController.instance.shipPosition - frontOfShip.transform.position);
								direction.Normalize ();
								// Beyond targetDistance the ship is pulled toward the ship
								// position and also given a unit push along its own nose
								// direction, and its speed is capped at maxSpeed.
								if (Vector2.Distance ((Vector2)ShipController.instance.shipPosition, (Vector2)transform.position) > targetDistance) {
										Vector2 forwardForce = (Vector2)(frontOfShip.transform.position - transform.position);
										forwardForce.Normalize ();
										// Applying the force at the nose rather than the centre
										// adds torque, so the ship turns toward its target as it
										// is pulled; inside FixedUpdate, Time.deltaTime returns
										// the fixed timestep.
										rigidbody2D.AddForceAtPosition (direction * acceleration * Time.deltaTime, (Vector2)frontOfShip.transform.position);
										rigidbody2D.AddForceAtPosition (forwardForce, (Vector2)frontOfShip.transform.position);
										rigidbody2D.velocity = (Vector2)Vector3.ClampMagnitude (rigidbody2D.velocity,maxSpeed);
								} else {
										// Closer in, both the pull and the speed cap scale with
										// the nose's distance to the ship, so it slows as it
										// arrives: with maxSpeed 4 and a distance of 0.5 the cap
										// is 2.
										rigidbody2D.AddForceAtPosition (direction * Vector2.Distance ((Vector2)ShipController.instance.shipPosition, (Vector2)frontOfShip.transform.position) * acceleration * Time.deltaTime, (Vector2)frontOfShip.transform.position);
										rigidbody2D.velocity = (Vector2)Vector3.ClampMagnitude (rigidbody2D.velocity, maxSpeed * Vector2.Distance ((Vector2)ShipController.instance.shipPosition, (Vector2)frontOfShip.transform.position));
								}
						}
						if (targetDistance < shootRange) {
								//shoot
				
								transform.GetComponent<Animator> ().SetBool ("Shoot", true);
								Shoot ();
						} else {
								// Leaving shoot range rearms the timer, so the first shot after
								// re-entering range comes one full bulletRate later.
								time = bulletRate;
								transform.GetComponent<Animator> ().SetBool ("Shoot", false);
						}
				}

	}
	public Vector2 AngleToV2(float angle){
		// Converts degrees to a unit vector measured from the x axis, so 90 gives roughly (0, 1).
		angle = (Mathf.PI/180.0f) * angle;
		return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
	}
	
	//Update all world positions relative to the target player
	private void UpdateWorldPositions(){
		Debug.DrawLine (transform.position, player.transform.position, Color.blue);
		targetDistance = Vector2.Distance ((Vector2)player.transform.position, (Vector2)transform.position);
		direction = (Vector2)(player.transform.position) - (Vector2)(transform.position);
		direction.Normalize ();
	}
	public void GetRange(){
		// The reduction is applied once when stealth turns on; the tempDistance check stops it
		// compounding on later frames. For example, a shipRange of 10 at upgrade stage 1 becomes
		// 7.
		if (!stealthMode && powerUpController.StealthMode () && tempDistance == -1) {
			stealthMode = powerUpController.StealthMode();
			tempDistance = shipRange;
			float reduce = 0f; 
			switch (GameSaveManager.instance.GetUpgradeStage(Upgrades.StealthMode)){
			case 0:
				reduce = 0.85f;
				break; 
			case 1:
				reduce = 0.7f;
				break;
			case 2:
				reduce = 0.55f;
				break;
			case 3:
				reduce = 0.4f;
				break;
			// Unknown upgrade stages fall back to the smallest reduction.
			default:
				reduce = 0.85f;
				break;
			}
			shipRange = shipRange* (reduce);
		}
		else if (stealthMode && !powerUpController.StealthMode()) {
			stealthMode = powerUpController.StealthMode ();
			shipRange = tempDistance;
			tempDistance = -1;
		}
	}
	private void Shoot(){
		Vector2 shootingDirection = (Vector2)((bulletDirection.position) - transform.position);
		shootingDirection.Normalize ();
		// time counts down by one step per call; a shot fires when it reaches zero, and then it is
		// set back to bulletRate.
		time -= Time.deltaTime;
		if (time <= 0) {
			if(MenuController.instance.GamePlaying()){
					
				sfxController.Play(shootingSfx);
			}
			time = bulletRate;
			GameObject tempBullet = spawnPool.Get("EnemyBullet");
			// Every enemy bullet is in flight: this shot is skipped.
			if (tempBullet == null)
				return;
			tempBullet.transform.position = bulletDirection.position;
			tempBullet.SetActive(true);
			tempBullet.rigidbody2D.AddForce (shootingDirection * bulletForce);
			// Atan2 gives the shot angle from the x axis, and subtracting 90 degrees turns the
			// bullet's local up axis onto shootingDirection.
			tempBullet.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2 (shootingDirection.y, shootingDirection.x)*Mathf.Rad2Deg - 90, Vector3.forward);
		}
	}
	void OnDisable(){
	}

}
