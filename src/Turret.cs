/*
 * Aims and fires a turret at the player each physics step. FixedUpdate first lets GetRange shrink
 * or restore shipRange for the stealth power-up. It then chooses by distance and by the angle off
 * the turret's up axis: near that axis the mid section and the head both track the player, wider
 * out only the head does, and past 110 degrees or out of range both ease to an idle pose. Shoot
 * fires pooled bullets on a countdown that only runs while Shoot is being called.
 */
using System;
using UnityEngine;

public class Turret : MonoBehaviour
{
	private Particle[] particle;

	public GameObject body;
	public GameObject head;
	public GameObject mid;
	public GameObject bullet;
	private GameObject gameController;
	private GameObject player;

	public float shipRange;
	public float bulletForce;
	public float bulletRate;
	/// <summary>
	/// Range saved before stealth scaled it; -1 means nothing is saved.
	/// </summary>
	private float tempDistance;
	private float angleToPlayer;
	
	
	public Transform bulletSpawnPoint;
	
	private Quaternion midRotation;
	private Quaternion headRoatation;
	
	
	private Vector2 midDirection;
	private Vector2 velocity;

	private bool stealthMode;
	
	private PowerUpController powerUpController;
	private SpawnPool spawnPool;

	public SFXController sfxController;
	public AudioClip turretSfx;
	/// <summary>
	/// Shot countdown; it starts at zero, so the first call to Shoot fires at once.
	/// </summary>
	private float time;

	private void Awake()
	{
		sfxController = gameObject.GetComponent<SFXController>();
		gameController = GameObject.Find("GameController");
		powerUpController = gameController.GetComponent<PowerUpController>();
		spawnPool = gameController.GetComponent<SpawnPool>();
		player = GameObject.Find("Player");
		stealthMode = false;
		tempDistance = -1;
	}

	private void FixedUpdate()
	{
		if (!PauseController.instance.IsPaused() && player != null)
		{
			GetRange();
			Vector2 direction = player.transform.position - head.transform.position;
			float distanceToPlayer = Vector2.Distance(transform.position, player.transform.position);

			Vector2 turretToTarget = player.transform.position - transform.position;

			// Unsigned, 0 to 180 degrees, so a player left or right of the up axis gives the same
			// value.
			angleToPlayer = Vector2.Angle (transform.up, turretToTarget);

			if(distanceToPlayer < shipRange) {
				if(angleToPlayer <= 60f) {
					midDirection = player.transform.position - mid.transform.position;
					midDirection.Normalize ();
					midRotation = Quaternion.AngleAxis(Mathf.Atan2(midDirection.y,midDirection.x)*Mathf.Rad2Deg-120, Vector3.forward);
					headRoatation = Quaternion.AngleAxis(Mathf.Atan2(direction.y,direction.x)*Mathf.Rad2Deg-120, Vector3.forward);
					Shoot();
				} else if(angleToPlayer <= 110f) {
					headRoatation = Quaternion.AngleAxis(Mathf.Atan2(direction.y,direction.x)*Mathf.Rad2Deg-120, Vector3.forward);
					Shoot();
				} else {
					idle();
				}
				// Each step closes a fixed share of the gap to the target: half for the mid
				// section, a fifth for the head.
				mid.transform.rotation = Quaternion.Slerp (mid.transform.rotation, midRotation, 0.5f);
				head.transform.rotation = Quaternion.Slerp (head.transform.rotation, headRoatation, 0.2f);
				
			} else {
				idle ();
				mid.transform.rotation = Quaternion.Slerp (mid.transform.rotation, midRotation, 0.05f);
				head.transform.rotation = Quaternion.Slerp (head.transform.rotation, headRoatation, 0.04f);
			}
		}
	}
	
	private void Shoot()
	{
		// Inside FixedUpdate this is the fixed step, so with a 0.02 s step and bulletRate 1.5 a
		// shot comes every 75 calls.
		time -= Time.deltaTime;

		if (time <= 0) 
		{
			if(MenuController.instance.GamePlaying())
			{
				sfxController.Play(turretSfx);
			}
			Vector2 direction = bulletSpawnPoint.position - head.transform.position;
			// Reset before the pool fetch, so a skipped shot still waits a full bulletRate.
			time = bulletRate;
			GameObject enemyBullet = spawnPool.Get ("EnemyBullet");
			// Every enemy bullet is in flight: this shot is skipped.
			if (enemyBullet == null)
				return;
			enemyBullet.transform.position = bulletSpawnPoint.position;
			enemyBullet.SetActive (true);
			enemyBullet.rigidbody2D.AddForce (direction * bulletForce);
			enemyBullet.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y,direction.x)*Mathf.Rad2Deg-90, Vector3.forward);

		}
	}
	
	public float V2ToAngle(Vector2 direction)
	{
		return Vector2.Angle(direction, Vector2.up);
	}
	
	public void idle()
	{
		headRoatation = Quaternion.AngleAxis (-30 + transform.rotation.eulerAngles.z, Vector3.forward);
		midRotation = Quaternion.AngleAxis (-30 + transform.rotation.eulerAngles.z, Vector3.forward);
	}
	
	public void GetRange()
	{


		// The tempDistance check keeps the cut from compounding on later calls while stealth stays
		// on.
		if (!stealthMode && powerUpController.StealthMode () && tempDistance == -1) {
			stealthMode = powerUpController.StealthMode ();
			tempDistance = shipRange;
			
			float percentDec = 0;
			// Range 10 at stage 2 becomes 5.5; stages outside 0 to 3 use stage 0's factor.
			switch(GameSaveManager.instance.GetUpgradeStage(Upgrades.StealthMode))
			{
			case 0:
				percentDec = 0.85f;
				break;
			case 1:
				percentDec = 0.7f;
				break;
			case 2:
				percentDec = 0.55f;
				break;
			case 3:
				percentDec = 0.4f;
				break;
			default:
				percentDec = 0.85f;
				break;
			}
			
			shipRange = shipRange * (percentDec);
		}
		
		else if (stealthMode && !powerUpController.StealthMode ()) {
			stealthMode = powerUpController.StealthMode();
			shipRange = tempDistance;
			tempDistance = -1;
		}
	}
}
