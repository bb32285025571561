/*
 * Controls a boss head that stays in place while its parent is active. Once fired, it replaces
 * itself with a pooled copy that has a trigger rigidbody and chases the player. CreateDuplicate
 * copies the pose and settings, then deactivates the shared parent and this original. From then on
 * only the copy runs MoveForward, which requires the parent to be inactive.
 */
using UnityEngine;

public class BreathingGuyHead : MonoBehaviour 
{
	public GameObject parent, player, objectToSpawn;
	private GameObject gameController;
	public Transform front;
	private SpawnPool spawnPool;
	public float forwardSpeed, forwardClamp;
	private Vector2 velocity;
	private Vector3 direction;
	public bool fire;

	public bool followingPlayer = true;
	private PowerUpController powerUpController;
	public Health health;

	void Awake()
	{
		gameController = GameObject.Find("GameController");
		powerUpController = gameController.GetComponent<PowerUpController>();
	}

	void Start()
	{
		spawnPool = gameController.GetComponent<SpawnPool>();
	}
	
	void Update () 
	{
		if( !PauseController.instance.IsPaused() )
		{
			if(fire&&parent.gameObject.activeInHierarchy)
			{
				CreateDuplicate();
			}
			if(followingPlayer&&!parent.gameObject.activeInHierarchy)
			{
				MoveForward();
			}
		}
	}

	public void PutBackInSpawnPool()
	{
		Stats.instance.AddObjectDestroyed("breathingboss");
		transform.gameObject.SetActive(false);
	}

	public void MoveForward()
	{
		Vector2 direction = (Vector2)player.transform.position-(Vector2)transform.position;
		direction = new Vector2(direction.x, direction.y);
		direction.Normalize();
		// Applying the force at front instead of the centre of mass also makes torque, which
		// swings the head toward the player; speed is then capped at forwardClamp.
		rigidbody2D.AddForceAtPosition(direction*forwardSpeed,front.position);
		rigidbody2D.velocity = Vector3.ClampMagnitude(rigidbody2D.velocity,forwardClamp);
	}

	public void Fire(bool lastPiece)
	{
		// The argument is ignored; the duplicate is made on the next unpaused Update while parent
		// is still active.
		fire = true;
	}
	
	//spawns a duplicate in the fired direction and deactivates originalGameObject
	void CreateDuplicate()
	{
		objectToSpawn = spawnPool.Get("BreathingGuyHead");
		objectToSpawn.transform.position = transform.position;
		objectToSpawn.transform.rotation = transform.rotation;
		objectToSpawn.GetComponent<BreathingGuyHead>().parent = parent;
		objectToSpawn.GetComponent<BreathingGuyHead>().player = player;
		objectToSpawn.GetComponent<BreathingGuyHead>().forwardClamp = forwardClamp;
		objectToSpawn.GetComponent<BreathingGuyHead>().forwardSpeed = forwardSpeed;
		objectToSpawn.GetComponent<BreathingGuyHead>().AddRigidbody();
		objectToSpawn.SetActive(true);
		objectToSpawn.GetComponent<BreathingGuyHead>().parent.SetActive(false);
		objectToSpawn.GetComponent<BreathingGuyHead>().followingPlayer = true;
		transform.gameObject.SetActive(false);
	}

	public void AddRigidbody()
	{
		// Clears fire so the copy does not duplicate again, adds a rigidbody only if one is
		// missing, and makes it weightless with a trigger collider.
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
}
