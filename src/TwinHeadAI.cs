/*
 * Drives one head of a two-headed twin enemy, paired with an opposite head and a TwinAI script.
 * Nothing moves until SplitHeads sets split; after that, each unpaused Update refreshes positions
 * and runs the state machine. The head pushes away from its partner, then spins until a raycast
 * from its front hits the other head. StopHead then idles both heads and calls MakeBeam.
 * StartMovement begins a timed in-and-out cycle between shrinkHeads and stretchHeads, and
 * moveToDefault pulls the heads back when they drift farther than tooFar.
 */
using UnityEngine;


public class TwinHeadAI : MonoBehaviour {

	/// <summary>
	/// Flow: moveAway leads to turnHeads by distance, and turnHeads leads to idle when the raycast
	/// finds the partner. After StartMovement, shrinkHeads and stretchHeads alternate, with
	/// moveToDefault as recovery.
	/// </summary>
	private enum State {
		moveAway,
		turnHeads,
		headsFacing,
		stretchHeads,
		shrinkHeads,
		idle,
		moveToDefault
	}
	public TwinAI twinAIScript;
	public TwinHeadAI oppositeHeadScript;
	
	private PowerUpController powerUpController;
	public GameObject oppositeHead;
	public GameObject front;
	public GameObject back;
	private GameObject gameController;
	
	/// <summary>
	/// Set when MoveAway reaches turningDistance, letting TurnHeads or HeadsFacing zero the
	/// velocity a single time.
	/// </summary>
	private bool runOnce;
	private bool turnHeads;
	private bool split;
	private bool moveInAndOut;
	public bool facingHeads;
    public bool attack;
	private Vector2 oppositeHeadPosition;
	private Vector2 shipVelocity;
	private Vector2 frontPosition;
	private Vector2 backPosition;
	private Vector2 defaultPosition;
	
	private float targetDistance;
	private float oppositeHeadDistance;
	private float time;
	
	private float randomTimeCalculated;
	private float randomDistanceCalculated;
	
	public float turningDistance;
	public float shipTorqueClamp;
	public float shipSpeedClamp;
	public float shipTorque;
    public float shipTorqueAttack;
	public float forwardHeadSpeed;
	public float shipForce;
	
	public float moveDistance;
	public float timeToMove;
	public float defaultTimeToMove;
	public float tooFar;
	
	public Quaternion facingAngle;
    public Quaternion beginningAngle;
	
	private Random randomNumber;
	private State currentState;
	
	public enum Head{topHead, bottomHead};
	public Head head;
	
	void Awake(){
		gameController = GameObject.Find("GameController");
		powerUpController = gameController.GetComponent<PowerUpController>();
		facingHeads = false;
		turnHeads = false;
		split = false;
		runOnce = false;
		moveInAndOut = false;
		time = 0;
		frontPosition = front.transform.position;
		backPosition = back.transform.position;
		// The bottom head starts at 180 degrees and turns to 0; the top head uses the reverse
		// pair.
		if(head.Equals(Head.bottomHead)){
			facingAngle = Quaternion.Euler(0,0,0);
			beginningAngle = Quaternion.Euler(0,0,180);
		}
		else{
			facingAngle = Quaternion.Euler(0,0,180);
			beginningAngle = Quaternion.Euler(0,0,0);
		}
		currentState = State.moveAway;
	}

    void OnEnable(){
		// Adds a weightless Rigidbody2D if one is missing, since MoveAway, TurnHeads and StopHead
		// move the head through it.
		if (base.rigidbody2D == null) {
			base.gameObject.AddComponent<Rigidbody2D>();
			base.rigidbody2D.gravityScale = 0f;
		}
		if(head.Equals(Head.bottomHead)){
			facingAngle = Quaternion.Euler(new Vector3(0,0,0));
			beginningAngle = Quaternion.Euler(new Vector3(0,0,180));
		}
		else{
			facingAngle = Quaternion.Euler(new Vector3(0,0,180));
			beginningAngle = Quaternion.Euler(new Vector3(0,0,0));
		}
		currentState =  State.moveAway;
	}
	

	public void Reset(){
		currentState = State.moveAway;
		facingHeads = false;
		turnHeads = false;
		split = false;
		runOnce = false;
		moveInAndOut = false;
		time = 0;
		frontPosition = front.transform.position;
		backPosition = back.transform.position;
		// Snaps back to the starting angle; split is not cleared, so a split head re-enters
		// moveAway straight away.
		transform.localRotation = beginningAngle;
	}
	
	/// <summary>
	/// Averages the partner's pick with this head's own last pick: if this head picked 7 and the
	/// partner sends 5, timeToMove becomes 6, which keeps both heads' timing close.
	/// </summary>
	public void RandomMoveTime(float time){
		timeToMove = (randomTimeCalculated+time)/2;
	}
	
	public void RandomMoveDistance(float distanceToMove){
		moveDistance = (randomDistanceCalculated+distanceToMove)/2;
	}
	
	
	private void StateMachine(){
		switch(currentState){
		case State.moveAway:
			MoveAway(turningDistance);
			break;
		case State.turnHeads:
			TurnHeads();
			MoveAway(turningDistance);
			break;
		case State.headsFacing:
			HeadsFacing();
			break;
		case State.idle:
			Idle();
			break;
		case State.shrinkHeads:
			// Each frame in these states draws a new time between 4 and defaultTimeToMove and
			// sends it to the partner.
			randomTimeCalculated = Random.Range(4f,defaultTimeToMove);
			oppositeHeadScript.RandomMoveTime(randomTimeCalculated);
			MoveToward();
			break;
		case State.stretchHeads:
			randomTimeCalculated = Random.Range(4f, defaultTimeToMove);
			oppositeHeadScript.RandomMoveTime(randomTimeCalculated);
			MoveAway();
			break;
		case State.moveToDefault:
			randomTimeCalculated = Random.Range(4f, defaultTimeToMove);
			oppositeHeadScript.RandomMoveTime(randomTimeCalculated);
			MoveToDefault();
			break;
		}
	}
	
	private void MoveAway(float distance){
		
		// Pushes directly away from the partner, and the speed cap tightens as the gap nears the
		// given distance. With shipSpeedClamp 10 and distance 10, a gap of 7 caps speed at 4 and a
		// gap of 9 at 2; under 10 percent of the distance no cap applies.
		if(oppositeHeadDistance < distance){
			var direction  = oppositeHeadPosition - (Vector2)transform.position;
			direction = new Vector2(-direction.x, -direction.y); 
			direction.Normalize();
			
			if (base.rigidbody2D == null) {
				base.gameObject.AddComponent<Rigidbody2D>();
				base.rigidbody2D.gravityScale = 0;
			}
			base.rigidbody2D.AddForce(direction * forwardHeadSpeed);
			if(oppositeHeadDistance > distance*.8f){
				base.rigidbody2D.velocity = Vector3.ClampMagnitude (base.rigidbody2D.velocity, (shipSpeedClamp)-(shipSpeedClamp*.8f));
				
			}
			else if(oppositeHeadDistance > distance*.6f){
				base.rigidbody2D.velocity = Vector3.ClampMagnitude (base.rigidbody2D.velocity, (shipSpeedClamp)-(shipSpeedClamp*.6f));
			}
			else if(oppositeHeadDistance > distance*.4f){
				base.rigidbody2D.velocity = Vector3.ClampMagnitude (base.rigidbody2D.velocity, (shipSpeedClamp)-(shipSpeedClamp*.5f));
				// Past 40 percent of the distance, the head starts turning while still moving
				// away.
				if(currentState == State.moveAway){
					turnHeads = true;
						currentState = State.turnHeads;
				}
			}
			else if(oppositeHeadDistance > distance*.2f){
				base.rigidbody2D.velocity = Vector3.ClampMagnitude (base.rigidbody2D.velocity, (shipSpeedClamp)-(shipSpeedClamp*.3f));
			}
			else if(oppositeHeadDistance > distance*.1f){
				base.rigidbody2D.velocity = Vector3.ClampMagnitude (base.rigidbody2D.velocity, (shipSpeedClamp)-(shipSpeedClamp*.1f));
			}
		} else {
			runOnce = true;
			if(currentState == State.stretchHeads && moveInAndOut){
				currentState = State.shrinkHeads;
			}
		}
	}

	private void MoveAway(){
		time += Time.deltaTime;
		
		// Once timeToMove elapses, a gap beyond tooFar sends the head to moveToDefault; otherwise
		// a stretch hands over to shrink while the cycle is active.
		if(time >= timeToMove){
			if(Vector2.Distance(transform.localPosition, oppositeHead.transform.localPosition) > tooFar){
				currentState = State.moveToDefault;
			}
			else if(currentState == State.stretchHeads && moveInAndOut){
				currentState = State.shrinkHeads;
			}
			time = 0f;
		}
		else{
			// Lerp clamps t, the elapsed time, to 1, so the head arrives after one second whatever
			// timeToMove is, then holds.
			transform.localPosition = Vector2.Lerp(transform.localPosition, defaultPosition, time );
		}
	}
	
	private void MoveToward(){
		time += Time.deltaTime;
		if(time >= timeToMove){
			if(Vector2.Distance(transform.localPosition, oppositeHead.transform.localPosition) > tooFar){
				currentState = State.moveToDefault;
			}
			else if(currentState == State.shrinkHeads){
				currentState = State.stretchHeads;
			} 
			time = 0f;
		}else{
			Vector2 targetPosition;
			if(head.Equals(Head.bottomHead)){
				// The target is defaultPosition shifted 3 local units: up for the bottom head,
				// down for the top head.
				targetPosition = new Vector2(defaultPosition.x,defaultPosition.y+3);
			}
			else{
				targetPosition = new Vector2(defaultPosition.x,defaultPosition.y-3);
			}
			transform.localPosition = Vector2.Lerp(transform.localPosition, targetPosition, time );
		}
	}
	
	private void MoveToDefault(){
		time += Time.deltaTime;
		if(time >= timeToMove){
			// Keeps repeating the move back to defaultPosition until moveInAndOut is set, then
			// restarts the cycle at shrinkHeads.
			if(currentState == State.moveToDefault && moveInAndOut){
				currentState = State.shrinkHeads;
			}
			time = 0f;
		}else{
			transform.localPosition = Vector2.Lerp(transform.localPosition, defaultPosition, time );
		}
	}
	
	private void TurnHeads(){
		if(runOnce){
			base.rigidbody2D.velocity = new Vector2(0,0);
			runOnce = false;
		}
		
		// At the facing angle, torque stops and higher angular drag damps the spin; otherwise
		// torque keeps turning it with low drag.
		if(transform.localRotation == facingAngle){
			if (base.rigidbody2D == null) {
				base.gameObject.AddComponent<Rigidbody2D>();
				base.gameObject.rigidbody2D.gravityScale = 0;
			}
			base.rigidbody2D.AddTorque(0f);
			
			base.rigidbody2D.angularDrag = 2;
			
		}else{
            base.rigidbody2D.AddTorque(shipTorque);
			
			base.rigidbody2D.angularDrag = .5f;
			
		}
		
        base.rigidbody2D.velocity = Vector3.ClampMagnitude (base.rigidbody2D.velocity, shipTorqueClamp);
		
		
		
		// Casts 20 units along the back-to-front axis. The first hit on the partner, rather than
		// on this head, stops both heads and ends the loop by setting i to the length.
		var direction  = frontPosition - backPosition; 
		
		direction.Normalize();
		var hits = Physics2D.RaycastAll(front.transform.position, direction, 20f);
		for(var i = 0; i < hits.Length; i++){
			if(hits[i].collider != null && hits[i].collider.gameObject == oppositeHead
			   && transform != hits[i].transform){
					StopHead();
					// Each head's StopHead calls MakeBeam on its own twinAIScript with its own
					// measured gap.
					oppositeHead.GetComponent<TwinHeadAI>().StopHead();
					i = hits.Length;
			}
		}
	}
	
	public void Idle(){
		// Runs every frame in the idle state, so defaultPosition follows the head's local position
		// until another state takes over.
		defaultPosition = transform.localPosition;
		currentState = State.idle;
	}
	
	private void HeadsFacing(){
		// turnHeads stays true once turning has begun, so velocity is zeroed every frame here;
		// runOnce matters only if turning never started.
		if(turnHeads){
			base.rigidbody2D.velocity = new Vector2(0,0);
		}
		else if(runOnce){
			base.rigidbody2D.velocity = new Vector2(0,0);
			runOnce = false;
		}
	}
	
	void Update(){
		// Positions refresh whenever the game is unpaused, but no state runs until SplitHeads.
		if (!PauseController.instance.IsPaused()) {
			UpdateWorldPositions ();
			if (split == true) {
				StateMachine ();
			}
		}
	}
	
	public void StopHead(){
		if(base.rigidbody2D == null && base.rigidbody2D == null){
			base.gameObject.AddComponent<Rigidbody2D>();
			base.gameObject.rigidbody2D.gravityScale = 0;
		}
		base.rigidbody2D.velocity = new Vector2(0,0);
		base.rigidbody2D.angularVelocity = 0f;
		runOnce = false;
		facingHeads = true;
		currentState = State.idle;
		twinAIScript.MakeBeam(oppositeHeadDistance);
	}
	
	public void SplitHeads(){
		split = true;
	}
	
	public void StartMovement(){
		// Starts the cycle only once; repeated calls while it runs leave the current state alone.
		if(moveInAndOut == false){
			currentState = State.shrinkHeads;
			moveInAndOut = true;
		}
	}
	
	public void EndMovement(){
		// Lets the current step finish, but stretch no longer returns to shrink and moveToDefault
		// no longer restarts the cycle.
		moveInAndOut = false;
	}
	
	private void UpdateWorldPositions() {
		// oppositeHeadDistance feeds MoveAway's speed caps and the MakeBeam call.
		oppositeHeadPosition = new Vector3(oppositeHead.transform.position.x,oppositeHead.transform.position.y,0);
		oppositeHeadDistance = Vector3.Distance(transform.position, oppositeHeadPosition);
		frontPosition = front.transform.position;
		backPosition = back.transform.position;
	}
	
}
