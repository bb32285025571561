/*
 * Runs one half of a twin enemy, which stays passive until BrotherDestoyed is called. That call
 * gives it its own Rigidbody2D without gravity and makes its collider a trigger. From then on,
 * each frame it steers away from asteroids sensed by rays and moves toward its target under a
 * speed cap. When very close it turns to face the player, and while within shootRange it fires
 * pooled enemy bullets every bulletRate seconds.
 */
using UnityEngine;

public class SingleTwinHeadAI : MonoBehaviour {
	

	public float targetDistance;
	public float shootRange;

	public float bulletForce;
	public float bulletRate;


	public GameObject frontOfShip;
	private GameObject player;
	private GameObject gameController;

	public Transform middleStart;
	public Transform bulletDirection;
	public Transform enemyPlaces;
	private Transform target;
	private Vector2 playerPosition;
	private Vector2 direction;
	public float speed = 1;
	public float maxSpeed = 4;
	Vector3 shipVelocity;

	private bool twinDestroyed;
	private PowerUpController powerUpController;

	private SpawnPool spawnPool;
	private float time;
	void Awake () {
		gameController = GameObject.Find ("GameController");
		powerUpController = gameController.GetComponent<PowerUpController> ();
		spawnPool = gameController.GetComponent("SpawnPool") as SpawnPool;
		player = GameObject.Find ("Player");
		UpdateWorldPositions ();
		twinDestroyed = false;
			
	}

	/// <summary>
	/// Nothing in Update runs until this is called, and the rigidbody added here is the one the
	/// later rigidbody2D calls use.
	/// </summary>
	public void BrotherDestoyed(bool twinDestroyed){
		this.twinDestroyed = twinDestroyed;
		gameObject.AddComponent<Rigidbody2D> ();
		gameObject.rigidbody2D.gravityScale = 0;
		transform.collider2D.isTrigger = true;
	}
	void Update () {
		if (!PauseController.instance.IsPaused ()) {
			if (twinDestroyed) {

				UpdateWorldPositions ();
			
				float degree = 360;
				int numLines = 10;
				Vector2 force = Vector2.zero;

		
				for (int i = 0; i <= numLines; i++) {
					Vector2 temp = (Vector2)this.transform.position;
			
					// Eleven 2 unit rays at 36 degree steps on the Astroid layer. Each hit adds a
					// push of speed away from it, and the green debug lines show the probe
					// directions.
					RaycastHit2D hit = Physics2D.Raycast((Vector2)this.transform.position, AngleToV2(i* (degree/numLines)),2.0f,1 << LayerMask.NameToLayer("Astroid"));
					Debug.DrawLine(transform.position, temp + AngleToV2(i* (degree/numLines))  , Color.green);
			
					if(hit.transform != null){

						force -= AngleToV2(i* (degree/numLines)) * speed;
					}
				}
				// Within 1 unit it turns 5% of the way per frame toward facing the player and
				// holds its speed to 1.
				if (targetDistance < 1.0f && player != null) {

					Vector2 dir = player.transform.position - this.transform.position;
					Quaternion targetRotation = Quaternion.AngleAxis (Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg- 90, Vector3.forward);
					transform.rotation =  Quaternion.Slerp(transform.rotation, targetRotation, 0.05f);

					rigidbody2D.velocity = Vector3.ClampMagnitude(rigidbody2D.velocity,1);
					force += dir*speed;
				} else {
					force += direction*speed;
					rigidbody2D.AddForceAtPosition (force, middleStart.position);
				}
				rigidbody2D.velocity = Vector3.ClampMagnitude (rigidbody2D.velocity, maxSpeed);
				
				if (targetDistance < shootRange) {

					Shoot ();
				} else {
					// Resetting the countdown while out of range delays the first shot by one full
					// bulletRate after the player comes within reach.
					time = bulletRate;
				}
			}
		}
	}
	
	public Vector2 AngleToV2(float angle){
		angle = Mathf.Deg2Rad * angle;
		return new Vector2( Mathf.Cos(angle), Mathf.Sin(angle));
	}

	void UpdateWorldPositions(){
		FindTarget ();
		if (target != null) {
			playerPosition = target.position;
		} else {
			// Without a target the ship's own position is used, which makes the distance zero and
			// the direction the zero vector.
			playerPosition = transform.position;
		}
		targetDistance = Vector2.Distance (playerPosition , (Vector2)this.transform.position);
		direction = playerPosition - (Vector2)this.transform.position;
		direction.Normalize ();
		
		
	}
	void Shoot(){
		// dir is not normalized, so the bullet's force scales with the gap between frontOfShip and
		// bulletDirection.
		Vector2 dir = bulletDirection.position - frontOfShip.transform.position;
		time -= Time.deltaTime;
		if (time <= 0) {
			time = bulletRate;
			GameObject bul = spawnPool.Get ("EnemyBullet");
			// Every enemy bullet is in flight: this shot is skipped.
			if (bul == null)
				return;
			
			bul.transform.position = frontOfShip.transform.position;
			bul.SetActive (true);
		
			bul.rigidbody2D.AddForce(dir * bulletForce);
		
			bul.transform.rotation = Quaternion.AngleAxis( Mathf.Atan2(dir.y,dir.x)* Mathf.Rad2Deg -90, Vector3.forward );
		}
	}
	void FindTarget(){
		
	}

	void OnDisable(){


	
	}
}
