/*
 * Runs a trap that latches onto the player once they come within shipRange. Its jaws swing open
 * and its tongue stretches to the player's position. After a short extend phase, a force reels the
 * player toward the tongue base while a repeating sound plays. The trap destroys itself through
 * its ObjectTracker when both claps and both teeth objects are inactive, or when the caught player
 * gets more than 10 units away. GetRange shrinks the trigger range while the stealth power-up is
 * on.
 */
using UnityEngine;

public class FlyTrapController : MonoBehaviour {
	public GameObject rightClap;
	public GameObject leftClap;
	public GameObject rightTeeth;
	public GameObject leftTeeth;
	public GameObject toung;
	public GameObject lightToung;
	public GameObject audioCenter;

	GameObject target;
	private GameObject gameController;

	public Transform topToung;
	public Transform bottomToung;

	float toungScale;
	float tempDistance;
	float nextTimePlay;

	float time;

	public float shipRange;

	Quaternion closeAngleRight;
	Quaternion closeAngleLeft;

	public AudioClip reelIn;


	bool caught;
	bool stealthMode;
	private Vector2 velocity;

	private PowerUpController powerUpController;
	private ObjectTracker objectTracker;
	private ShakeCamera shakeCamera;

	void Awake () {
		gameController = GameObject.Find ("GameController");
		shakeCamera = gameObject.GetComponent<ShakeCamera> ();
		powerUpController = gameController.GetComponent<PowerUpController> ();
		target = GameObject.Find ("Player");
		audioCenter = GameObject.Find ("AudioCenter");
		// The closed jaw angles are read from the scene layout so Close can slerp back to them.
		closeAngleRight = rightClap.transform.localRotation;
		closeAngleLeft = leftClap.transform.localRotation;

		// The tongue's y scale grows in proportion to the player's distance: a 2 unit tip-to-base
		// gap gives 0.05, so a player 6 units away gives scale 0.3.
		toungScale = 1.0f / (Vector2.Distance(topToung.position,bottomToung.position))* 0.1f;

		objectTracker = this.GetComponent<ObjectTracker>();

		stealthMode = false;
		// -1 marks that no unstealthed range is saved; GetRange checks it before shrinking.
		tempDistance = -1;

		nextTimePlay = Time.time;
	}

	void OnEnable(){
		rightTeeth.SetActive(true);
		leftTeeth.SetActive(true);

		rightClap.SetActive(true);
		leftClap.SetActive(true);
		caught = false;
		time = 0;
		// The tongue starts collapsed to zero length each time the trap is enabled.
		toung.transform.localScale = new Vector3(1,0,1);
	}


	void Update () {
		if (!PauseController.instance.IsPaused ()) {
			GetRange();
			float dist = Vector2.Distance (this.transform.position, target.transform.position);
			// caught latches: once set it stays true, so leaving range does not free the player
			// until OnEnable clears it.
			if (shipRange > dist || caught) {
				caught = true;
				Open ();
				ToungAnimation ();
				Vector2 dir = target.transform.position - bottomToung.position;
				dir.Normalize ();
				// Subtracting 90 degrees from the atan2 angle points the local up axis along dir,
				// for the tongue and the whole trap alike.
				toung.transform.rotation = Quaternion.AngleAxis (Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90.0f, Vector3.forward);
				this.transform.rotation = Quaternion.AngleAxis (Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90.0f, Vector3.forward);
				topToung.transform.position = target.transform.position;
				lightToung.transform.position = topToung.transform.position;

			} else {
				Close ();
			}
		}
	}

	void Open(){
		Quaternion openAngle = Quaternion.AngleAxis (0, Vector3.forward);

		// Inactive claps are skipped, and the trap only dies once both claps and both teeth
		// objects are inactive.
		if (rightClap.activeInHierarchy) {
			rightClap.transform.localRotation = Quaternion.Slerp (rightClap.transform.localRotation, openAngle, 0.1f);	
		}

		if (leftClap.activeInHierarchy) {
			leftClap.transform.localRotation = Quaternion.Slerp (leftClap.transform.localRotation, openAngle, 0.1f);	
		}
		if (!leftClap.activeInHierarchy && !rightClap.activeInHierarchy && !rightTeeth.activeInHierarchy && !leftTeeth.activeInHierarchy) {
			objectTracker.DestroyObject();
			if(shakeCamera != null){
				shakeCamera.CameraShake();
			}

		}
	}

	void Close(){
		rightClap.transform.localRotation = Quaternion.Slerp (rightClap.transform.localRotation, closeAngleRight, 0.1f);
		leftClap.transform.localRotation = Quaternion.Slerp (leftClap.transform.localRotation, closeAngleLeft, 0.1f);
	}

	void ToungAnimation(){
		// time climbs at four times real time, so the tongue extends over a quarter second before
		// reeling starts; OnEnable sets it back to 0.
		time += Time.deltaTime * 4.0f;
		float dist;
		if (time < 1) {
			dist = Vector2.Distance (this.transform.position, target.transform.position);
			toung.transform.localScale = new Vector3 (1, dist * toungScale * time, 1);
		} else {
			if(MenuController.instance.GamePlaying()){
				AudioTimeCount();
			}

			// The tongue tip sits on the player, so this force points from the player to the
			// tongue base and grows with their separation, scaled by frame time.
			target.rigidbody2D.AddForce((bottomToung.transform.position - topToung.transform.position)* 100 *Time.deltaTime );
			dist = Vector2.Distance (this.transform.position, target.transform.position);
			toung.transform.localScale = new Vector3 (1, dist * toungScale , 1);
		}


		// dist comes from whichever branch ran, so an escape beyond 10 units ends the trap in
		// either phase.
		if (dist > 10) {
			objectTracker.DestroyObject ();
		}
	}
	
	void AudioTimeCount(){
		// Replays only after the previous clip would have finished, so the sound repeats without
		// overlapping.
		if(nextTimePlay <Time.time){
			SFXHUDController.instance.Play(reelIn);
			nextTimePlay = Time.time + reelIn.length;
		}
	}
	public void GetRange(){
		
		// The range is cut once when stealth turns on, and the original is saved in tempDistance.
		// Stages 0 to 3 give 85%, 70%, 55% and 40%; any other stage gives 85%. Example: range 10
		// at stage 2 becomes 5.5, and returns to 10 when stealth ends.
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
