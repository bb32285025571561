/*
 * Runs the player's timed bonuses: junk pieces, which are power-ups, and utilities. AddPieceOfJunk
 * takes an integer id. Values above 10 heal the player; any other value replaces the current piece
 * on junkStack, sets its flag and refills powerUpTime. PowerUpTimer counts that down and then
 * calls RemoveJunk, which pops the stack and clears the flag. The current utility lives in
 * GameSaveManager. CheckUtility starts it on a click, UtilityTimer runs utilityTime down and
 * empties the slot, and Update turns the current utility into flags every unpaused frame. Other
 * scripts read all these states through the bool getters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PowerUpController : MonoBehaviour
{
	/// <summary>
	/// currentDebugPiece picks one of these in DebugStateMachine, which maps it to the integer ids
	/// used by AddPieceOfJunk and RemoveJunk.
	/// </summary>
	public enum JunkPiece
	{
		wb,
		ms,
		ps,
		r,
		sm,
		none
	}

	public GameObject player;

	public GameObject wreckingBall;

	public GameObject wreckingBall1;

	public GameObject wreckingBall2;

	public GameObject wreckingBall3;

	public GameObject wreckingBallConnector;

	public GameObject rammer;

	public GameObject topOfShip;

	public GameObject bottomOfShip;

	/// <summary>
	/// The root world pose and child local poses of all four wrecking balls are captured in Start
	/// and restored by ResetWreckingBall.
	/// </summary>
	private Vector3 wreckingBallStartingPosition;

	private Vector3[] wreckingPiecesStartingPosition;

	private Vector3 wreckingBallStartingPosition1;

	private Vector3[] wreckingPiecesStartingPosition1;

	private Vector3 wreckingBallStartingPosition2;

	private Vector3[] wreckingPiecesStartingPosition2;

	private Vector3 wreckingBallStartingPosition3;

	private Vector3[] wreckingPiecesStartingPosition3;

	private Quaternion wreckingBallStartingRotation;

	private Quaternion[] wreckingPiecesStartingRotation;

	private Quaternion wreckingBallStartingRotation1;

	private Quaternion[] wreckingPiecesStartingRotation1;

	private Quaternion wreckingBallStartingRotation2;

	private Quaternion[] wreckingPiecesStartingRotation2;

	private Quaternion wreckingBallStartingRotation3;

	private Quaternion[] wreckingPiecesStartingRotation3;

	public JunkPiece currentDebugPiece = JunkPiece.none;

	public ShipController shipControllerScript;

	public DaBomb bombscript;

	public MenuController menuController;

	public Stats stats;

	public MouseClicked utilityButton;

	public AudioClip lighterStartSFX;
	public AudioClip lighterEndSFX;

	public AudioClip currentStartSFX;
	public AudioClip currentEndSFX;

	public AudioClip radarSFX;

	public AudioClip thrustStartSFX;

	public AudioClip thrustLoopSFX;

	public AudioClip magSFX;

	public AudioClip stealthModeSFX;

	private AudioClip currentUtilitySFX;

	private List<GameObject> junkRadarList;

	private bool stealthMode = false;

	private bool junkRadar = false;

	private bool wreckingBallBool = false;

	private bool rammerBool = false;

	private bool doubleShot = false;

	private bool everlastingBullet = false;

	private bool startUtilityTimer = false;

	private bool moneyMag = false;

	public int decreaseOfHealth;

	/// <summary>
	/// Seconds a junk piece lasts after pickup; each pickup refills powerUpTime to this.
	/// </summary>
	public float powerUpTimer = 20.0f;

	private float powerUpTime;

	private float utilityTime;

	/// <summary>
	/// Seconds a clicked utility lasts; CheckUtility copies it into utilityTime.
	/// </summary>
	public float maxUtilityTIme;

	private bool healthMag = false;

	private bool lightWeight = false;

	private bool utilityClicked = false;

	/// <summary>
	/// Earliest Time.time at which the utility sound may be played again.
	/// </summary>
	private float nextTimePlay;

	/// <summary>
	/// The top holds the active piece id. IncreaseLayer stacks -1 entries on top, and each
	/// RemoveJunk call pops one entry.
	/// </summary>
	private Stack<int> junkStack;

	/// <summary>
	/// Last piece id picked up, or 10 after RemoveJunk; GetPowerUpInt returns it.
	/// </summary>
	private int piceOfJunkInt;

	public PowerUpFound powerUpFound;

	private void Start ()
	{
		junkStack = new Stack<int> ();
		junkRadarList = new List<GameObject> ();
		junkRadar = false;
		wreckingBallBool = false;
		rammerBool = false;
		everlastingBullet = false;
		startUtilityTimer = false;
		moneyMag = false;
		healthMag = false;
		lightWeight = false;
		currentUtilitySFX = null;

		nextTimePlay = Time.time;

		wreckingBallStartingPosition = wreckingBall.transform.position;
		wreckingBallStartingRotation = wreckingBall.transform.rotation;

		wreckingBallStartingPosition1 = wreckingBall1.transform.position;
		wreckingBallStartingRotation1 = wreckingBall1.transform.rotation;

		wreckingBallStartingPosition2 = wreckingBall2.transform.position;
		wreckingBallStartingRotation2 = wreckingBall2.transform.rotation;

		wreckingBallStartingPosition3 = wreckingBall3.transform.position;
		wreckingBallStartingRotation3 = wreckingBall3.transform.rotation;

		wreckingPiecesStartingPosition = new Vector3[wreckingBall.transform.childCount];
		wreckingPiecesStartingRotation = new Quaternion[wreckingBall.transform.childCount];

		wreckingPiecesStartingPosition1 = new Vector3[wreckingBall1.transform.childCount];
		wreckingPiecesStartingRotation1 = new Quaternion[wreckingBall1.transform.childCount];

		wreckingPiecesStartingPosition2 = new Vector3[wreckingBall2.transform.childCount];
		wreckingPiecesStartingRotation2 = new Quaternion[wreckingBall2.transform.childCount];

		wreckingPiecesStartingPosition3 = new Vector3[wreckingBall3.transform.childCount];
		wreckingPiecesStartingRotation3 = new Quaternion[wreckingBall3.transform.childCount];

		// The loop bound comes from wreckingBall alone, so the four balls must have the same
		// number of children.
		for (int i = 0; i <wreckingBall.transform.childCount; i++) {
			wreckingPiecesStartingPosition [i] = wreckingBall.transform.GetChild (i).transform.localPosition;
			wreckingPiecesStartingRotation [i] = wreckingBall.transform.GetChild (i).transform.localRotation;

			wreckingPiecesStartingPosition1 [i] = wreckingBall1.transform.GetChild (i).transform.localPosition;
			wreckingPiecesStartingRotation1 [i] = wreckingBall1.transform.GetChild (i).transform.localRotation;

			wreckingPiecesStartingPosition2 [i] = wreckingBall2.transform.GetChild (i).transform.localPosition;
			wreckingPiecesStartingRotation2 [i] = wreckingBall2.transform.GetChild (i).transform.localRotation;

			wreckingPiecesStartingPosition3 [i] = wreckingBall3.transform.GetChild (i).transform.localPosition;
			wreckingPiecesStartingRotation3 [i] = wreckingBall3.transform.GetChild (i).transform.localRotation;
		}
	}
	
	/// <summary>
	/// Puts every ball and its children back in the pose recorded in Start, undoing any movement
	/// since then.
	/// </summary>
	private void ResetWreckingBall ()
	{
		wreckingBall.transform.position = wreckingBallStartingPosition;
		wreckingBall.transform.rotation = wreckingBallStartingRotation;

		wreckingBall1.transform.position = wreckingBallStartingPosition1;
		wreckingBall1.transform.rotation = wreckingBallStartingRotation1;

		wreckingBall2.transform.position = wreckingBallStartingPosition2;
		wreckingBall2.transform.rotation = wreckingBallStartingRotation2;

		wreckingBall3.transform.position = wreckingBallStartingPosition3;
		wreckingBall3.transform.rotation = wreckingBallStartingRotation3;

		for (int i = 0; i <wreckingBall.transform.childCount; i++) {
			wreckingBall.transform.GetChild (i).transform.localPosition = 
				wreckingPiecesStartingPosition [i];
			wreckingBall.transform.GetChild (i).transform.localRotation = 
				wreckingPiecesStartingRotation [i];

			wreckingBall1.transform.GetChild (i).transform.localPosition = 
				wreckingPiecesStartingPosition1 [i];
			wreckingBall1.transform.GetChild (i).transform.localRotation  = 
				wreckingPiecesStartingRotation1 [i];

			wreckingBall2.transform.GetChild (i).transform.localPosition = 
				wreckingPiecesStartingPosition2 [i];
			wreckingBall2.transform.GetChild (i).transform.localRotation  = 
				wreckingPiecesStartingRotation2 [i];

			wreckingBall3.transform.GetChild (i).transform.localPosition = 
				wreckingPiecesStartingPosition3 [i];
			wreckingBall3.transform.GetChild (i).transform.localRotation  = 
				wreckingPiecesStartingRotation3 [i];
		}
	}

	public void Restart ()
	{
		RemoveJunk ();

		powerUpTime = 0.0f;

		utilityTime = 0.0f;
	}
	/// <summary>
	/// Applies currentDebugPiece like a pickup. It refills powerUpTime on every call, without
	/// calling Stats or the notifier.
	/// </summary>
	private void DebugStateMachine ()
	{
		if (currentDebugPiece != JunkPiece.none) {
			powerUpTime = powerUpTimer;
			int pieceToLoad = 0;
			switch (currentDebugPiece) {
			case JunkPiece.ps:
				pieceToLoad = 0;
				break;
			case JunkPiece.sm:
				pieceToLoad = 2;
				break;
			case JunkPiece.ms:
				pieceToLoad = 5;
				break;
			case JunkPiece.wb:
				pieceToLoad = 3;
				break;
			case JunkPiece.r:
				pieceToLoad = 4;
				break;
			}
			// A piece that is already held is not applied again; only its timer was refilled
			// above.
			if (!junkStack.Contains (pieceToLoad)) {
				RemoveJunk ();

				junkStack.Clear();

				junkStack.Push (pieceToLoad);

				if (!GameSaveManager.instance.NewPowerUpFound (pieceToLoad) && GameSaveManager.instance.GetHints ()) {
				}

				switch (currentDebugPiece) {
				case JunkPiece.ps:
					everlastingBullet = true;
					break;
				case JunkPiece.sm:
					stealthMode = true;
					break;
				case JunkPiece.wb:
					wreckingBallBool = true;
					AttachWreckingBall (true);
					break;
				case JunkPiece.r:
					rammerBool = true;
					AttachRammer (true);
					break;
				case JunkPiece.ms:
					doubleShot = true;
					break;
				}
			}

			piceOfJunkInt = pieceToLoad;
		}
	}

	void Update ()
	{
		// Utility flags are only recomputed while unpaused, so a pause freezes them at their last
		// values.
		if (!PauseController.instance.IsPaused ()) {
			CheckUtility ();

			if (utilityTime > 0.0f) {
				switch (GameSaveManager.instance.GetCurrentUtility ()) {
				case Utility.junkRadar:
					junkRadar = true;
					break;
				default:
					junkRadar = false;
					break;
				}

				switch (GameSaveManager.instance.GetCurrentUtility ()) {
				case Utility.healthMagnet:
					healthMag = true;
					break;
				default:
					healthMag = false;
					break;
				}

				switch (GameSaveManager.instance.GetCurrentUtility ()) {
				case Utility.moneyMagnet:
					moneyMag = true;
					break;
				default:
					moneyMag = false;
					break;
				}

				switch (GameSaveManager.instance.GetCurrentUtility ()) {
				case Utility.lightWeight:
					lightWeight = true;
					// Lighter is called every frame while the light-weight utility runs;
					// UtilityTimer undoes it when time runs out.
					shipControllerScript.Lighter (true, true);
					break;
				default:
					lightWeight = false;
					break;
				}

				switch (GameSaveManager.instance.GetCurrentUtility ()) {
				case Utility.thrust:
					// Thruster is also called every frame while the thrust utility runs.
					shipControllerScript.Thruster ();
					break;
				}
			} else {
				// When utilityTime reaches zero, all utility flags drop together.
				junkRadar = false;
				moneyMag = false;
				healthMag = false;
				lightWeight = false;
			}
		}


		// Both timers are called even when paused, but each checks the pause itself and does
		// nothing then.
		PowerUpTimer ();

		UtilityTimer ();

		// Stops the utility sound whenever the slot is empty or the game is not playing.
		switch (GameSaveManager.instance.GetCurrentUtility ()) {
		case Utility.empty:
			PlayerSFXController.instance.Stop ();
			break;
		}

		if (!MenuController.instance.GamePlaying ()) {
			PlayerSFXController.instance.Stop ();
		}
	}

	public bool LightWeight ()
	{
		return lightWeight;
	}

	public bool MoneyMag ()
	{
		return moneyMag;
	}

	public bool HealthMag ()
	{
		return healthMag;
	}

	/// <summary>
	/// Acts only while a utility is running; an unused utility stays in the slot.
	/// </summary>
	public void ResetUtility ()
	{
		if (utilityTime > 0.0f) {
			utilityTime = 0;
			startUtilityTimer = false;
			utilityClicked = false;
			GameSaveManager.instance.SetUtility (Utility.empty);
		}
	}

	public void CheckUtility ()
	{
		// Needs a utility in the slot, no click already taken, and the game playing; mouse button
		// 1 is the right button.
		if (GameSaveManager.instance.GetCurrentUtility () != Utility.empty && !utilityClicked && menuController.GamePlaying ()) {
			if (Input.GetMouseButtonDown (1) || utilityButton.IsMouseDown ()) {
				utilityClicked = true;

				// Each switch rereads the slot and at most one matches. The index passed to
				// UseUtility runs 0 to 5 in this order: radar, health magnet, money magnet, light
				// weight, thrust, bomb.
				switch (GameSaveManager.instance.GetCurrentUtility ()) {
				case Utility.junkRadar:
					GameSaveManager.instance.UseUtility (0);
					currentUtilitySFX = radarSFX;
					break;
				}

				switch (GameSaveManager.instance.GetCurrentUtility ()) {
				case Utility.healthMagnet:
					GameSaveManager.instance.UseUtility (1);
					currentUtilitySFX = magSFX;
					break;
				}

				switch (GameSaveManager.instance.GetCurrentUtility ()) {
				case Utility.moneyMagnet:
					GameSaveManager.instance.UseUtility (2);
					currentUtilitySFX = magSFX;
					break;
				}

				switch (GameSaveManager.instance.GetCurrentUtility ()) {
				case Utility.lightWeight:
					GameSaveManager.instance.UseUtility (3);
					currentUtilitySFX = null;
					break;
				}

				switch (GameSaveManager.instance.GetCurrentUtility ()) {
				case Utility.thrust:
					GameSaveManager.instance.UseUtility (4);
					currentUtilitySFX = thrustLoopSFX;
					break;
				}

				switch (GameSaveManager.instance.GetCurrentUtility ()) {
				case Utility.bomb:
					GameSaveManager.instance.UseUtility (5);
					currentUtilitySFX = null;
					break;
				}

				// The bomb fires at once and frees the slot without a timer; every other utility
				// runs for maxUtilityTIme seconds.
				if (GameSaveManager.instance.GetCurrentUtility () != Utility.bomb) {
					StartUtilityTimer ();
					utilityTime = maxUtilityTIme;
				} else {
					bombscript.Bomb ();

					GameSaveManager.instance.SetUtility (Utility.empty);
					utilityClicked = false;
				}
			}
		}
	}

	/// <summary>
	/// Once powerUpTime is at or below zero, RemoveJunk runs every unpaused frame. With an empty
	/// stack, that only resets piceOfJunkInt to 10.
	/// </summary>
	private void PowerUpTimer ()
	{
		if (!PauseController.instance.IsPaused ()) {
			if (powerUpTime > 0) {
				powerUpTime -= Time.deltaTime;
			
			} else {
				RemoveJunk ();
			}
		}
	}

	/// <summary>
	/// On expiry Lighter(false, true) is called for every utility type, then the slot is emptied
	/// and a new click is accepted.
	/// </summary>
	private void UtilityTimer ()
	{
		if (!PauseController.instance.IsPaused ()) {
			if (startUtilityTimer) {
								
				if (utilityTime > 0) {
					utilityTime -= Time.deltaTime;
					if (currentUtilitySFX != null) {
						UtilityAudioTimeCount ();
						
					}
				} else {
					shipControllerScript.Lighter (false, true);
					startUtilityTimer = false;
					GameSaveManager.instance.SetUtility (Utility.empty);
					utilityClicked = false;
				}
			}
		}
	}

	/// <summary>
	/// Replays the sound once the previous play has run its length; a 1.5 s clip played at t = 10
	/// next plays after t = 11.5.
	/// </summary>
	private void UtilityAudioTimeCount ()
	{
		if (nextTimePlay < Time.time) {
			PlayerSFXController.instance.Play (currentUtilitySFX);
			nextTimePlay = Time.time + currentUtilitySFX.length;
		}
	}

	/// <summary>
	/// Same cleanup as ResetUtility, run only while a utility is active.
	/// </summary>
	public void BackToMainMenu ()
	{
		if (utilityTime > 0) {
			utilityTime = 0;
			startUtilityTimer = false;
			utilityClicked = false;
			GameSaveManager.instance.SetUtility (Utility.empty);
		}
	}

	public void StartUtilityTimer ()
	{
		startUtilityTimer = true;
	}
	
	public void IncreaseHealth (float healthIncrease)
	{
		stats.IncresePlayerHealth (healthIncrease);
	}

	/// <summary>
	/// RemoveJunk pops a -1 without clearing any flag, so each layer takes up one RemoveJunk call
	/// before the piece beneath it goes.
	/// </summary>
	public void IncreaseLayer ()
	{
		junkStack.Push (-1);
	}

	/// <summary>
	/// Ids 0 to 5 clear their matching flag, and id 1 clears nothing. A -1 layer or an empty stack
	/// only resets piceOfJunkInt.
	/// </summary>
	public void RemoveJunk ()
	{
		piceOfJunkInt = 10;
		if (junkStack.Count > 0) {
			int junkPiece = junkStack.Pop ();
			switch (junkPiece) {
			case 0:
				everlastingBullet = false;
				break;
			case 1:
				break;
			case 2:
				stealthMode = false;
				break;
			case 3:
				ResetWreckingBall ();
				wreckingBallBool = false;
				AttachWreckingBall (false);
				break;
			case 4:
				rammerBool = false;
				AttachRammer (false);
				break;
			case 5:
				doubleShot = false;
				break;
			}
		}
	}

	public void AddPieceOfJunk (int pieceOfJunk)
	{
		// Ids above 10 are health amounts, so 25 adds 25 health. Exactly 10 falls through to the
		// piece branch and matches no piece case.
		if (pieceOfJunk > 10) {
			IncreaseHealth (pieceOfJunk);
			Stats.instance.TakeHealth ();
		} else {
			Stats.instance.TakeUpgrade ();
		
			powerUpTime = powerUpTimer;
			// Picking up the held piece again only refreshes the timer. A different piece pops the
			// current top, then Clear drops any remaining layers before the new id is pushed.
			if (!junkStack.Contains (pieceOfJunk)) {
				RemoveJunk ();
				
				junkStack.Clear();
				
				junkStack.Push (pieceOfJunk);

				// Because the OR short-circuits, GetHints is only read when the piece is not new;
				// either condition shows the notifier.
				if (GameSaveManager.instance.NewPowerUpFound (pieceOfJunk) || GameSaveManager.instance.GetHints()) {
					PowerUpNotifierContoller.instance.PowerUp(pieceOfJunk);
				}

				switch (pieceOfJunk) {
				case 0:
					everlastingBullet = true;
					break;
				case 1:
					break;
				case 2:
					stealthMode = true;
					break;
				case 3:
					wreckingBallBool = true;
					AttachWreckingBall (true);
					break;
				case 4:
					rammerBool = true;
					AttachRammer (true);
					break;
				case 5:
					doubleShot = true;
					break;
				}
			}
			
			piceOfJunkInt = pieceOfJunk;
		}
	}

	private void AttachRammer (bool attach)
	{


		rammer.SetActive (attach);
	}

	/// <summary>
	/// Attaching picks one of four balls by the saved upgrade stage, with unknown stages using the
	/// first. It places the ball at topOfShip, turned opposite the ship, so a ship at 30 degrees
	/// gives 210. Detaching disables all four. The connector follows attach either way.
	/// </summary>
	public void AttachWreckingBall (bool attach)
	{
		if (attach) {
			float angle = player.transform.eulerAngles.z + 180;
			switch (GameSaveManager.instance.GetUpgradeStage (Upgrades.WreakingBall)) {
			case 0:
				UnityMissingFunctions.Rotation2D (wreckingBall.transform, angle);
				wreckingBall.transform.position = topOfShip.transform.position;
				wreckingBall.SetActive (attach);
				break;
			case 1:
				UnityMissingFunctions.Rotation2D (wreckingBall1.transform, angle);
				wreckingBall1.transform.position = topOfShip.transform.position;
				wreckingBall1.SetActive (attach);
				break;
			case 2:
				UnityMissingFunctions.Rotation2D (wreckingBall2.transform, angle);
				wreckingBall2.transform.position = topOfShip.transform.position;
				wreckingBall2.SetActive (attach);
				break;
			case 3:
				UnityMissingFunctions.Rotation2D (wreckingBall3.transform, angle);
				wreckingBall3.transform.position = topOfShip.transform.position;
				wreckingBall3.SetActive (attach);
				break;
			default:
				UnityMissingFunctions.Rotation2D (wreckingBall.transform, angle);
				wreckingBall.transform.position = topOfShip.transform.position;
				wreckingBall.SetActive (attach);
				break;
			}
		} else {
			wreckingBall.SetActive (attach);
			wreckingBall1.SetActive (attach);
			wreckingBall2.SetActive (attach);
			wreckingBall3.SetActive (attach);
		}
		
		wreckingBallConnector.SetActive (attach);
	}

	public bool WreckingBall ()
	{
		return wreckingBallBool;
	}

	public bool Rammer ()
	{
		return rammerBool;
	}

	public bool StealthMode ()
	{
		return stealthMode;
	}

	public bool GetJunkRadar ()
	{
		return junkRadar;
	}

	public bool DoubleShot ()
	{
		return doubleShot;
	}

	public bool EverlastingBullet ()
	{
		return everlastingBullet;
	}

	/// <summary>
	/// Registers the piece if new, then returns true only when it is the closest registered piece
	/// to the player. The strict comparison means a tie keeps the earlier entry.
	/// </summary>
	public bool JunkRadar (GameObject junkPiece)
	{
		if (!junkRadarList.Contains (junkPiece)) {
			junkRadarList.Add (junkPiece);
		}

		if (junkRadarList.Count > 0) {
			GameObject closestJunk = junkRadarList [0];
			for(int i = 0; i <junkRadarList.Count; i++){
				if(DistanceFromPlayer(closestJunk) > DistanceFromPlayer(junkRadarList[i].gameObject)){
					closestJunk = junkRadarList[i].gameObject;
				}
			}

			if (junkPiece.gameObject== closestJunk.gameObject) {
				return true;
			}else{
				return false;
			}
				
		} else {
			return true;
		}
	}

	private float DistanceFromPlayer (GameObject junkPiece)
	{
		return Vector3.Distance (player.transform.position, junkPiece.transform.position);
	}

	/// <summary>
	/// Pieces stay in the list, and stay candidates for closest, until they are removed here.
	/// </summary>
	public void RemoveFromJunkRadarList (GameObject junkPiece)
	{
		junkRadarList.Remove (junkPiece);
	}

	public int GetPowerUpInt ()
	{
		return piceOfJunkInt;
	}

	public float GetPowerUpTime ()
	{
		return powerUpTime;
	}

	public float GetUtilityTime ()
	{
		return utilityTime;
	}
}
