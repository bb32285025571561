/*
 * Drives a boss made of child pieces. Each frame it measures the player, keeps the pieces
 * breathing, and then turns, holds or moves its rigidbody. It also fires one piece when the player
 * is close enough. Settings are pushed into each BreathingPieceAI except the last element of
 * pieces, which is only reactivated. The reload flag gates both movement and firing: FirePiece
 * clears it and the public Reload overloads set it. Pieces call FinishedMovement to reverse every
 * piece's breath, and PieceDestroyed counts losses until the boss deactivates.
 */
using UnityEngine;
using System.Collections.Generic;

public class BreathingAI : MonoBehaviour 
{
	public GameObject[] pieces, raycastObjects;
	public GameObject center, front, rotateAround, leftCannon, rightCannon, frontLeftCannon, frontRightCannon;
	public List<GameObject> healthParts;
	private GameObject player;
	public float breathingSpeed, breathingSpeedClamp, distanceOfBreath, pieceFowardClamp, pieceFowardSpeed;
	public float shipRange, forwardSpeed, shipSpeedForwardClamp, turnSpeed, shipTorqueClamp;
	public float shootingRange, stoppingRange;
	private float distanceFromCenter, distanceTravelled, targetDistance, rightDistance, leftDistance;
	private Vector2 direction, centerPosition, playerPosition, shipForce, frontPosition, backPosition, shipVelocity, velocity;
	private Vector2 rightPosition, leftPosition, rayCastDirection;
	private Vector2[] piecesStartingLocation;
	private bool breathing, reload;
	public bool turn, playerSeen;
	private int count, piecesDestroyed;

	void Awake()
	{
		for(int i = 0; i< pieces.Length-1; i++)
		{
			pieces[i].GetComponent<BreathingPieceAI>().breathingSpeed = breathingSpeed;
			pieces[i].GetComponent<BreathingPieceAI>().breathingSpeedClamp = breathingSpeedClamp;
			pieces[i].GetComponent<BreathingPieceAI>().distanceOfBreath = distanceOfBreath;
			pieces[i].GetComponent<BreathingPieceAI>().center = center;
			pieces[i].GetComponent<BreathingPieceAI>().parent = gameObject;
			pieces[i].GetComponent<BreathingPieceAI>().leftCannon = leftCannon;
			pieces[i].GetComponent<BreathingPieceAI>().rightCannon = rightCannon;
			pieces[i].GetComponent<BreathingPieceAI>().frontLeftCannon = frontLeftCannon;
			pieces[i].GetComponent<BreathingPieceAI>().frontRightCannon = frontRightCannon;
			pieces[i].GetComponent<BreathingPieceAI>().player = player;
			pieces[i].GetComponent<BreathingPieceAI>().forwardClamp = pieceFowardClamp;
			pieces[i].GetComponent<BreathingPieceAI>().forwardSpeed = pieceFowardSpeed;
			pieces[i].GetComponent<BreathingPieceAI>().followingPlayer = false;
			pieces[i].GetComponent<BreathingPieceAI>().lastPiece = false;
		}

		player = GameObject.Find("Player");

		piecesStartingLocation = new Vector2[pieces.Length];
		for(int i = 0; i < pieces.Length; i++)
		{
			piecesStartingLocation[i] = pieces[i].transform.localPosition;
		}
		frontPosition = front.transform.localPosition;
		backPosition = center.transform.localPosition;
	}

	void Start()
	{
		Beginning();
	}
	
	/// <summary>
	/// Unity runs OnEnable before Start on the first activation, so Beginning runs twice then. On
	/// each enable, health parts are reactivated and reset, and pieces return to the local
	/// positions captured in Awake.
	/// </summary>
	void OnEnable()
	{
		Beginning();

		for(int i = 0; i < healthParts.Count; i++)
		{
			healthParts[i].SetActive(true);
			Health h = healthParts[i].gameObject.GetComponent<Health>();
			if( h != null )
			{
				h.resetHealth();
			}
		}
		for(int i = 0; i < pieces.Length; i++)
		{
			pieces[i].transform.localPosition = new Vector2(piecesStartingLocation[i].x, piecesStartingLocation[i].y);
		}

	}

	void Beginning()
	{
		breathing = true;
		turn = false;
		playerSeen = false;
		reload = true;
		count = 0;
		piecesDestroyed = 0;
		// Every element but the last is reactivated and reconfigured with this boss's values; the
		// last element is only reactivated below.
		for(int i = 0; i< pieces.Length-1; i++)
		{	
			if(!pieces[i].activeInHierarchy)
			{
				pieces[i].SetActive(true);
			}
			pieces[i].GetComponent<BreathingPieceAI>().breathingSpeed = breathingSpeed;
			pieces[i].GetComponent<BreathingPieceAI>().breathingSpeedClamp = breathingSpeedClamp;
			pieces[i].GetComponent<BreathingPieceAI>().distanceOfBreath = distanceOfBreath;
			pieces[i].GetComponent<BreathingPieceAI>().center = center;
			pieces[i].GetComponent<BreathingPieceAI>().parent = gameObject;
			pieces[i].GetComponent<BreathingPieceAI>().leftCannon = leftCannon;
			pieces[i].GetComponent<BreathingPieceAI>().rightCannon = rightCannon;
			pieces[i].GetComponent<BreathingPieceAI>().frontLeftCannon = frontLeftCannon;
			pieces[i].GetComponent<BreathingPieceAI>().frontRightCannon = frontRightCannon;
			pieces[i].GetComponent<BreathingPieceAI>().player = player;
			pieces[i].GetComponent<BreathingPieceAI>().forwardClamp = pieceFowardClamp;
			pieces[i].GetComponent<BreathingPieceAI>().forwardSpeed = pieceFowardSpeed;
			pieces[i].GetComponent<BreathingPieceAI>().followingPlayer = false;
			pieces[i].GetComponent<BreathingPieceAI>().lastPiece = false;
		}
		if(!pieces[pieces.Length-1].activeInHierarchy){
			pieces[pieces.Length-1].SetActive(true);
		}
	}

	/// <summary>
	/// Returns the ray's hit count and also leaves count as a signal for Update. count ends equal
	/// to info.Length when no hit is the player, and at info.Length + 8 when one is. Example: 3
	/// hits with the player second set count to 10, then 11, and the method returns 3. A player hit
	/// also clears turn.
	/// </summary>
	int TotalRaycast(GameObject raycast)
	{
		RaycastHit2D[] info = Physics2D.RaycastAll(raycast.transform.position,rayCastDirection,10000);
		count = 0;
		while (count < info.Length)
		{  
			if ( info[count].collider != null )
			{
				if( info[count].collider.tag.Equals("Player") )
				{
					turn = false;
					count = info.Length + 7;
				}
			}
			count++;
		}
		return info.Length;
	}

	void Update()
	{
		UpdateWorldPositions();

		Breathe();

		if( !PauseController.instance.IsPaused() )
		{
			// playerSeen latches on the first sighting inside shipRange, so tracking continues
			// after the player leaves that range; the first sighting starts with a turn.
			if(shipRange>targetDistance||playerSeen)
			{
				if(!playerSeen)
				{
					playerSeen = true;
					turn = true;
				}
				bool rightPath = false;
				// After this loop turn is true only if no ray hit the player. A miss sets
				// rightPath true, while a hit (count above hitTotal) sets it false and jumps k to
				// the last index, so turn becomes false and the loop ends. With no raycastObjects,
				// turn is unchanged.
				for(int k = 0; k < raycastObjects.Length; k++)
				{
					int hitTotal = TotalRaycast(raycastObjects[k]);
					if(count == hitTotal)
					{
						rightPath = true;
					}
					else if(hitTotal<count)
					{
						rightPath = false;
						k = raycastObjects.Length-1;
					}
					if(k == raycastObjects.Length-1)
					{
						turn = rightPath;
					}
				}
				if(reload)
				{
					// While no ray sees the player, motion is zeroed and the boss rotates about
					// rotateAround, with the sense picked by which side cannon is nearer the
					// player.
					if (turn)
					{
						rigidbody2D.velocity = Vector2.zero;
						rigidbody2D.angularVelocity = 0;
						if(rightDistance>leftDistance){
							transform.RotateAround(rotateAround.transform.position, Vector3.forward, Time.deltaTime*turnSpeed);
						}
						else{
							transform.RotateAround(rotateAround.transform.position, Vector3.back, Time.deltaTime*turnSpeed);
						}
					}
					else if(stoppingRange>targetDistance)
					{
						// Compares the path player to front to center with the player's distance
						// to this transform, each multiplied by 10 and rounded. Equality is
						// treated as facing the player and stops the spin. Example: 5.04 and 5.03
						// both give 50.
						float roundedPathViaFront = Mathf.RoundToInt(10f*(Vector2.Distance(player.transform.position,front.transform.position)+Vector2.Distance(center.transform.position,front.transform.position)));
						float roundedDirectDistance = Mathf.RoundToInt(10f*targetDistance);
						if (roundedPathViaFront == roundedDirectDistance)
						{
							transform.rigidbody2D.angularVelocity = 0;
						}
					}
					else
					{
						MoveForward(forwardSpeed, shipSpeedForwardClamp);
					}
				}
			}

			if (shootingRange>targetDistance&&reload)
			{
				FirePiece();
			}
		}
	}

	//rotates the main ship
	void Turn(float torque)
	{
		rigidbody2D.AddTorque(-torque);
		rigidbody2D.angularDrag = .5f;
		rigidbody2D.velocity = Vector3.ClampMagnitude(rigidbody2D.velocity,shipTorqueClamp);
	}

	//controls the breathing ai
	void Breathe()
	{
		// The last element is skipped; every other non-null piece whose breathing flag was cleared
		// gets it set back to true.
		for(int u = 0; u < pieces.Length; u++)
		{
			if(pieces[u] != null && u != pieces.Length-1 && breathing)
			{
				if(!pieces[u].GetComponent<BreathingPieceAI>().breathing)
				{
					pieces[u].GetComponent<BreathingPieceAI>().breathing = true;
				}
			}
		}
	}

	/// <summary>
	/// Accepts the value only from a piece whose fired flag is set; the overload below sets it
	/// unconditionally.
	/// </summary>
	public void Reload(bool reload, Transform thisTransform)
	{
		if(thisTransform.GetComponent<BreathingPieceAI>().fired)
		{
			this.reload = reload;
		}
	}

	public void Reload(bool reload)
	{
		this.reload = reload;
	}

	public void PieceDestroyed()
	{
		// Only the pieces other than the last are counted; once all of them are destroyed, element
		// 20's particle effect plays and the boss deactivates.
		piecesDestroyed++;
		if(piecesDestroyed == pieces.Length-1){
			pieces[20].GetComponent<ParticleController>().OnDead();
			gameObject.SetActive(false);
		}
	}

	void UpdateWorldPositions()
	{
		if(player != null)
		{
			playerPosition = new Vector2(player.transform.position.x, player.transform.position.y);
		}
		targetDistance = Vector3.Distance(playerPosition, transform.position);
		frontPosition = front.transform.position;
		backPosition = center.transform.position;
		rayCastDirection = frontPosition - backPosition;
		rayCastDirection *= 100;
		rightPosition = rightCannon.transform.position;
		leftPosition = leftCannon.transform.position;
		rightDistance = Vector3.Distance(rightPosition, playerPosition);
		leftDistance = Vector3.Distance(leftPosition, playerPosition);
	}

	public void FinishedMovement()
	{
		// Called by a piece when its breath reaches the limit or stops moving; every piece except
		// the one named _expanded_0 reverses, keeping them in step.
		for(int i = 0; i < pieces.Length; i++)
		{
			if(!pieces[i].name.Equals("_expanded_0"))
			{
				pieces[i].GetComponent<BreathingPieceAI>().MoveBack();
			}
		}
	}

	//main ship movement
	void MoveForward(float speed, float clamp)
	{
		
		if(stoppingRange<targetDistance)
		{
			Vector2 direction = playerPosition-(Vector2)transform.position;
			direction = new Vector2(direction.x, direction.y);
			direction.Normalize();
			rigidbody2D.AddForce(direction*speed);
			AddCorrectForce(clamp);
		}
	}

	void AddCorrectForce(float clamp)
	{
		// Drag rises as the boss nears stoppingRange, in bands of 0.2 times stoppingRange.
		// Example: with stoppingRange 10, a targetDistance of 15 lies in the 14 to 16 band and
		// gets drag 3.5. The 1.2 to 1.4 band is tested first, so drag 6 covers only 1.0 to 1.2.
		// Distances past twice stoppingRange, or exactly on a band edge, get drag 1; speed is
		// capped at clamp on every path.
		if(targetDistance>stoppingRange*2f&&targetDistance<stoppingRange)
		{
			rigidbody2D.drag = 2f;
		}
		else if(targetDistance>stoppingRange*1.8f&&targetDistance<stoppingRange*2f)
		{
			rigidbody2D.drag = 2.5f;
		}
		else if(targetDistance>stoppingRange*1.6f&&targetDistance<stoppingRange*1.8f)
		{
			rigidbody2D.drag = 3;
		}
		else if(targetDistance>stoppingRange*1.4f&&targetDistance<stoppingRange*1.6f)
		{
			rigidbody2D.drag = 3.5f;
		}
		else if(targetDistance>stoppingRange*1.2f&&targetDistance<stoppingRange*1.4f)
		{
			rigidbody2D.drag = 5;
		}
		else if(targetDistance>stoppingRange&&targetDistance<stoppingRange*1.3f)
		{
			rigidbody2D.drag = 6;
		}
		else
		{
			rigidbody2D.velocity = Vector3.ClampMagnitude(rigidbody2D.velocity,clamp);
			rigidbody2D.drag = 1;
		}
		rigidbody2D.velocity = Vector3.ClampMagnitude(rigidbody2D.velocity, clamp);
	}

	//chooses the piece to fire
	void FirePiece()
	{
		// Fires only the first active piece other than the last, then clears reload and ends the
		// loop; if none is active, reload stays set.
		for(int i = 0; i < pieces.Length; i++)
		{
			if(pieces[i].activeInHierarchy && i!= pieces.Length-1)
			{
				pieces[i].GetComponent<BreathingPieceAI>().Fired();
				pieces[i].GetComponent<BreathingPieceAI>().Fire(false);
				reload = false;
				i = pieces.Length;
			}
		}
	}
	//returns gameObject to spawnpool
	public void PutBackInSpawnPool()
	{
		gameObject.SetActive(false);
	}
}
