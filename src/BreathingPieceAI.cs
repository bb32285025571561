/*
 * Moves one boss piece through three phases. First it breathes between its start and a computed
 * end point. When fired, it glides through the nearest side cannon and then that side's front
 * cannon. Finally, as a pooled duplicate with a rigidbody, it chases the player while spinning. It
 * tells the parent BreathingAI through FinishedMovement when a breath ends, which reverses every
 * piece through MoveBack. Pausing saves and restores the rigidbody's velocity.
 */
using UnityEngine;

public class BreathingPieceAI : MonoBehaviour 
{

	public GameObject center, parent, leftCannon, rightCannon, frontLeftCannon, frontRightCannon, closestCannon, closestFrontCannon;
	public GameObject player;
	public GameObject objectToSpawn;
	private GameObject gameController;
	public Transform front;
	private SpawnPool spawnPool;
	public ParticleController particleController;
	public float breathingSpeed, breathingSpeedClamp, distanceOfBreath, forwardSpeed, forwardClamp;
	private float distanceFromStart, distanceFromEnd, distanceToCannon, distanceToFrontCannon;
	private float time;
	private Vector2 velocity;
	private Vector3 endingPosition, startingPosition, direction, previousLocalLocation;
	private Vector3 cannonPosition, frontCannonPosition;
	private Quaternion startingRotation;
	public bool breathing, fire,fired, atFirstCannon, paused;
	private bool outwards, inwards;
	public bool followingPlayer = true;
	public bool lastPiece = true;

	void Awake()
	{
		gameController = GameObject.Find("GameController");
		spawnPool = gameController.GetComponent<SpawnPool>();
		startingRotation = transform.localRotation;
		startingPosition = transform.localPosition;
		// Zero marks the end point as not yet computed; UpdateWorldPositions fills it in once.
		endingPosition = Vector3.zero;
	}
	void Start()
	{
		Beginning();
	}
	// For the object to spawn properly these functions must run on enable and not in Awake()
	void OnEnable()
	{
		fired = false;
		paused = false;
		Beginning();
	}

	/// <summary>
	/// Resets to the start of an outward breath. fire is cleared before UpdateWorldPositions so
	/// that it skips closestCannon, which a fresh piece has not set.
	/// </summary>
	void Beginning()
	{
		breathing = true;
		outwards = true;
		inwards = false;
		fire = false;
		atFirstCannon = false;
		UpdateWorldPositions();
		previousLocalLocation = startingPosition;
	}
	void Update () 
	{
		// Runs while the game is playing
		if(!isGamePause()){
			if(breathing && !fire&&!followingPlayer)
			{
				UpdateWorldPositions();	
				//makes object move outwards from starting position
				if(outwards)
				{
					// Each frame moves the piece 2% of the remaining way, so it slows and may stop
					// changing. Both an unchanged position and reaching 80% of distanceOfBreath
					// report to the parent.
					if(distanceFromStart<distanceOfBreath*.8f)
					{
						transform.localPosition = Vector3.Lerp(transform.localPosition,endingPosition,.02f);
						if(previousLocalLocation==gameObject.transform.localPosition){
							parent.GetComponent<BreathingAI>().FinishedMovement();
						}
						else{
							previousLocalLocation = transform.localPosition;
						}
					}
					else
					{
						parent.GetComponent<BreathingAI>().FinishedMovement();
					}
				}
				//makes object move inwards from ending position
				else if(inwards)
				{
					if(distanceFromEnd<distanceOfBreath*.8f)
					{
						direction = new Vector2(-direction.x,-direction.y);
						transform.localPosition = Vector3.Lerp(transform.localPosition,startingPosition,.02f);
						if(previousLocalLocation==gameObject.transform.localPosition){
							parent.GetComponent<BreathingAI>().FinishedMovement();
						}
						else{
							previousLocalLocation = transform.localPosition;
						}
					}
					else
					{
						parent.GetComponent<BreathingAI>().FinishedMovement();
					}
				}
			}

			if(fire)
			{

				if(!lastPiece)
				{
					UpdateWorldPositions();
					// The piece glides to its side cannon, switches to the front cannon once
					// within 0.7, and duplicates within 0.5 of it. Example: at 0.6 it still moves
					// toward the side cannon this frame but sets atFirstCannon, so the next frame
					// heads to the front cannon. Starting within 0.5 of the side cannon duplicates
					// at once.
					if(distanceToCannon>.5f&&!atFirstCannon)
					{
						transform.localPosition = Vector3.Lerp(transform.localPosition,cannonPosition,.05f);
					}
					else if(distanceToFrontCannon>.5f&&atFirstCannon)
					{
						transform.localPosition = Vector3.Lerp(transform.localPosition,frontCannonPosition,.05f);
					}
					else{
						CreateDuplicate();
					}
					if(distanceToCannon<.7 && !atFirstCannon)
					{
						atFirstCannon = true;
					}
				}
				else
				{	
					CreateDuplicate();
				}
			}
			
			if(followingPlayer)
			{
				MoveForward();
			}
		}
	}

	//returns gameObject to spawnpool
	public void PutBackInSpawnPool()
	{
		// Removes the rigidbody added by AddRigidbody and restores the captured local pose so the
		// pooled piece can breathe again.
		Destroy(gameObject.rigidbody2D);
		particleController.OnDead();
		transform.localPosition = startingPosition;
		transform.localRotation = startingRotation;
		followingPlayer = false;
		gameObject.SetActive(false);
	}
	//moves the piece towards the player
	public void MoveForward()
	{
		Vector2 direction = (Vector2)player.transform.position-(Vector2)transform.position;
		direction = new Vector2(direction.x, direction.y);
		direction.Normalize();
		rigidbody2D.AddForce(direction*forwardSpeed);
		rigidbody2D.velocity = Vector3.ClampMagnitude(rigidbody2D.velocity,forwardClamp);
		Animate(1);
	}
	//Move the piece back
	public void MoveBack()
	{
		if(inwards)
		{
			inwards = false;
			outwards = true;
		}
		else
		{
			inwards = true;
			outwards = false;
		}
	}

	/// <summary>
	/// Accumulates an angle at 100 or 450 degrees per second for animation 0 or 1, wrapped below
	/// 360; other values do nothing.
	/// </summary>
	void Animate(int animation)
	{
		switch(animation){
			case 0:
				time+= Time.deltaTime*100;
				UnityMissingFunctions.Rotation2D(transform, time);
				time = time % 360;
				break;
			case 1:
				time+= Time.deltaTime*450;
				UnityMissingFunctions.Rotation2D(transform, time);
				time = time % 360;
				break;
		}
	}
	// returns the closest cannon mouth
	GameObject ClosestCannon()
	{
		// Compares local positions, and a tie picks the right side. The front cannon on the same
		// side is stored for the second leg of the firing path.
		float rightEuclidean, leftEuclidean;
		leftEuclidean = Vector3.Distance(transform.localPosition, leftCannon.gameObject.transform.localPosition);
		rightEuclidean = Vector3.Distance(transform.localPosition, rightCannon.gameObject.transform.localPosition);
		if(rightEuclidean>leftEuclidean)
		{
			closestFrontCannon = frontLeftCannon;
			return leftCannon;
		}
		else
		{
			closestFrontCannon = frontRightCannon;
			return rightCannon;
		}
	}
	//updates the new positions to move in a "morphing" type movement
	void UpdateWorldPositions()
	{
		distanceFromStart = Vector3.Distance(transform.localPosition, startingPosition);
		
		if(fire)
		{
			cannonPosition = closestCannon.gameObject.transform.localPosition;
			frontCannonPosition = closestFrontCannon.transform.localPosition;
			distanceToCannon = Vector3.Distance(transform.localPosition, cannonPosition);
			distanceToFrontCannon = Vector3.Distance(transform.localPosition, frontCannonPosition);
		}

		// Runs once: the piece's offset from center, scaled by distanceOfBreath, becomes the end
		// point, and distanceOfBreath is overwritten with the start-to-end distance. Example:
		// piece (1,0), center (0,0), factor 3 gives end (3,0) and distanceOfBreath 2, so the
		// outward leg stops at 1.6.
		if(endingPosition == Vector3.zero)
		{
			direction = transform.localPosition - center.transform.localPosition;
			endingPosition = new Vector3(direction.x*distanceOfBreath, direction.y*distanceOfBreath, direction.z*distanceOfBreath);
			distanceOfBreath = Vector3.Distance(startingPosition,endingPosition);
		}

		if(endingPosition!=Vector3.zero)
		{
			distanceFromEnd = Vector3.Distance(transform.localPosition, endingPosition);
			direction.Normalize();
		}
	}

	public void Fire(bool lastPiece)
	{
		// A last piece needs no cannon because its path duplicates without moving.
		fire = true;
		fired = true;
		this.lastPiece = lastPiece;
		if(!lastPiece)
		{
			closestCannon = ClosestCannon();
		}
	}

	//spawns a duplicate in the fired direction and deactivates originalGameObject
	void CreateDuplicate()
	{
		// Fired is called after SetActive(true) because activation runs the copy's OnEnable, which
		// clears fired and sets breathing back to true.
		objectToSpawn = spawnPool.Get(transform.name);
		objectToSpawn.transform.position = transform.position;
		objectToSpawn.transform.rotation = transform.rotation;
		objectToSpawn.GetComponent<BreathingPieceAI>().breathingSpeed = breathingSpeed;
		objectToSpawn.GetComponent<BreathingPieceAI>().breathingSpeedClamp = breathingSpeedClamp;
		objectToSpawn.GetComponent<BreathingPieceAI>().distanceOfBreath = distanceOfBreath;
		objectToSpawn.GetComponent<BreathingPieceAI>().center = center;
		objectToSpawn.GetComponent<BreathingPieceAI>().parent = parent;
		objectToSpawn.GetComponent<BreathingPieceAI>().leftCannon = leftCannon;
		objectToSpawn.GetComponent<BreathingPieceAI>().rightCannon = rightCannon;
		objectToSpawn.GetComponent<BreathingPieceAI>().player = player;
		objectToSpawn.GetComponent<BreathingPieceAI>().forwardClamp = forwardClamp;
		objectToSpawn.GetComponent<BreathingPieceAI>().forwardSpeed = forwardSpeed;
		objectToSpawn.GetComponent<BreathingPieceAI>().AddRigidbody();
		objectToSpawn.GetComponent<BreathingPieceAI>().breathing = breathing;
		objectToSpawn.SetActive(true);
		objectToSpawn.GetComponent<BreathingPieceAI>().Fired();
		objectToSpawn.GetComponent<BreathingPieceAI>().followingPlayer = true;
		objectToSpawn.GetComponent<BreathingPieceAI>().lastPiece = lastPiece;
		transform.gameObject.SetActive(false);
	}

	public void Fired()
	{
		fired = true;
	}

	public void AddRigidbody()
	{
		fire = false;
		followingPlayer = true;
		if(transform.rigidbody2D==null)
		{
			gameObject.AddComponent<Rigidbody2D>();
		}
		gameObject.rigidbody2D.gravityScale = 0;
		transform.collider2D.isTrigger = true;
		rigidbody2D.angularDrag = 15;
	}

	private bool isGamePause(){
		// Acts only when the pause state changes: pausing saves velocity and sleeps the rigidbody,
		// resuming wakes it and restores velocity. The current state is returned on every call.
		if ( paused != PauseController.instance.IsPaused() ){
			paused = PauseController.instance.IsPaused();
			if ( !paused ){
				// Awaken the physics function
				if(transform.rigidbody2D!=null){
					transform.rigidbody2D.WakeUp();
					transform.rigidbody2D.velocity = velocity;
				}
			}else{
				if(transform.rigidbody2D!=null){
					velocity = transform.rigidbody2D.velocity;
					transform.rigidbody2D.Sleep(); // Puts physics object asleep so nothing can collide
				}
			}
		}
		return paused;
	}



}
