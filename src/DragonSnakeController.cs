/*
 * Drives a segmented boss: FixedUpdate picks a steering direction from a four-state cycle around
 * the player, pushes the head rigidbody along it under a speed cap, and checks whether the head,
 * middle and tail damage managers all report dead. Update then drags each body part behind the one
 * ahead of it. Awake records the head and part start positions, and OnEnable restores them and
 * reactivates the health parts, so a reused instance starts fresh. Start then measures the gaps
 * the chain keeps.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragonSnakeController : MonoBehaviour {
	private GameObject gameController;
	private GameObject player;

	public PartDamageManager mid;
	public PartDamageManager head;
	public PartDamageManager tail;

	public UnityEngine.GameObject parent;

	public GameObject[] allParts;
	public List<GameObject> healthParts;


	public Transform headTop;
	public Transform[] parts;

	bool wasAway;
	public float maxSpeed;
	private float speedIncrease;
	float endTime;

	private enum State {
		goTwardsPlayer,
		circlePlayer,
		goStraight,
		killPlayer
	}

	State currentState;
	public Vector2[] partsStartingPosition;


	Vector2 direction;
	Vector2 velocity;
	Vector2 headStarting;


	PowerUpController powerUpController;

	GridController gridController;

	/// <summary>
	/// Rest distance from each part to the one ahead, measured once in Start; index 0 is never
	/// filled because the head has nothing ahead of it.
	/// </summary>
	float[] partsSpaceing;
	void Awake () {

		gameController = GameObject.Find ("GameController");
		player = GameObject.Find ("Player");
		powerUpController = gameController.GetComponent<PowerUpController> ();

		// Captured before any movement so OnEnable can teleport the head back to it each time the
		// object is enabled.
		headStarting = transform.localPosition;

		partsStartingPosition = new Vector2[allParts.Length];
		for(int i = 0 ; i < allParts.Length;i++){
			partsStartingPosition[i] = allParts[i].transform.localPosition;
		}
	}

	void OnEnable(){
		rigidbody2D.isKinematic = true;
		transform.localPosition = headStarting;
		rigidbody2D.isKinematic = false;

		for(int i = 0 ; i < allParts.Length;i++){
			allParts[i].transform.localPosition = partsStartingPosition[i];
		}

		for(int i = 0 ; i < healthParts.Count;i++){
			healthParts[i].SetActive(true);
		}
	}

	void Start () {

		partsSpaceing = new float[parts.Length];
		for (int i = 1; i < parts.Length; i++) {
			partsSpaceing[i] = Vector2.Distance(parts[i-1].transform.position,parts[i].transform.position);
		}

	}

	void FixedUpdate () {

		if (!PauseController.instance.IsPaused ()) {
			StateMachine ();
			GoTwardsTarget ();
			// speedIncrease is 0 except in killPlayer, where it lifts the cap by 4.
			rigidbody2D.velocity = Vector3.ClampMagnitude(rigidbody2D.velocity,maxSpeed+speedIncrease);
			DamageDetector ();
		}
	
	}
	void Update () {
		MakePartsMove ();
	}




	void GoTwardsTarget(){


		rigidbody2D.AddForce (direction * 200.0f);

	}

	/// <summary>
	/// Chains each part to the one before it. A part first turns to face its leader. If it has
	/// fallen farther back than its start gap, it is placed exactly that gap behind, along the same
	/// line; otherwise its velocity is zeroed so it does not drift. The head copies the second
	/// part's rotation, so at least two parts are needed.
	/// </summary>
	void MakePartsMove(){

		for(int i = 1; i < parts.Length;i++){
			Vector2 dir = parts[i-1].transform.position - parts[i].transform.position;
			parts[i].transform.rotation = Quaternion.AngleAxis( Mathf.Atan2(dir.y,dir.x)* Mathf.Rad2Deg - 90.0f, Vector3.forward );

			dir.Normalize();
			float dist = Vector2.Distance(parts[i-1].transform.position,parts[i].transform.position);

			if(dist > partsSpaceing[i]){

				parts[i].transform.position = (Vector2)parts[i-1].transform.position - dir * (partsSpaceing[i]);
			}else{
				parts[i].rigidbody2D.velocity = Vector2.zero;
			}

		}

		transform.rotation = parts[1].transform.rotation;

	}


	void StateMachine(){
		// Reset every step so only the killPlayer branch raises the speed cap.
		speedIncrease = 0.0f;
		Vector2 dir = player.transform.position - transform.position;
		dir.Normalize ();
		float dist = Vector2.Distance (player.transform.position, transform.position);
		// Cycle: approach until within 6 units, circle for 8 seconds, charge in a straight line
		// until 15 units away, then either approach again or enter killPlayer for 20 seconds.
		switch(currentState){

		case State.goTwardsPlayer:
			direction = dir;

			if(dist < 6.0f){
				currentState = State.circlePlayer;
				endTime = 8.0f;
			}

			break;
		case State.circlePlayer:
			endTime-= Time.deltaTime;
			// Crossing with the z axis gives the clockwise perpendicular in the plane: dir (1,0)
			// yields (0,-1). Beyond 6 units the inward dir is added, so the circle tightens and
			// the vector reaches length about 1.41.
			Vector3 ccDir = Vector3.Cross(dir,Vector3.forward);
			ccDir.Normalize();
			if(dist > 6.0f){
				direction = (Vector2)ccDir + dir;

			}else{
				direction = ccDir;

			}

			// Breaks off after the 8 seconds set on entry, or early if it gets within 1 unit.
			if(endTime <= 0 || dist < 1.0f){
				direction = dir;
				currentState =  State.goStraight;
			}
			break;
		case State.goStraight:
			if(dist > 15.0f){
				// Random.Range with ints excludes the upper bound, so this is an even choice
				// between 0 and 1.
				if(Random.Range(0,2) == 0){
					currentState = State.goTwardsPlayer;
				}else{
					endTime = 20.0f;
					currentState =State.killPlayer;
				
				}
			}

			break;
		case State.killPlayer:
			endTime -= Time.deltaTime;
			speedIncrease  = 4.0f;
			// The heading is only re-aimed when more than 20 units away or, after such a trip, at
			// 3 to 4 units. Between those it keeps its last heading, so it makes long passes at
			// the player.
			if(dist > 20.0f){
				direction = dir;
				wasAway = true;
			}

			if(dist > 3.0f && wasAway && dist < 4.0f){
				direction = dir;
				wasAway = false;
			}

			if(endTime <= 0.0f){
				currentState = State.goTwardsPlayer;
			}
			break;

		}
	}
	void DamageDetector(){
		// Death requires all three damage managers. The kill is counted, each part with a
		// ParticleController plays its death effect, and the whole parent hierarchy is
		// deactivated.
		if(head.IsDead() && mid.IsDead() && tail.IsDead()){
			Stats.instance.AddObjectDestroyed("dragonsnake");
			for(int i = 0 ; i < parts.Length; i ++){
				ParticleController part = parts[i].GetComponent<ParticleController>();
				if(part != null){
					part.OnDead();
				}
			}


			parent.SetActive(false);

		}
	}





}
