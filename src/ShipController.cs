/*
 * Moves the player ship by recoil: the turret aims at the mouse or the joystick, fires while the
 * button is held, and each shot pushes the ship the opposite way. FixedUpdate only resets the mass
 * until DoneSpawning sets doneLoading, and the rest of it also waits while the game is paused.
 * Lighter swaps the rigidbody mass for the utility ability. Thruster adds a forward push and caps
 * the speed at maxSpeed, as Fire does.
 */
using UnityEngine;
using System.Collections.Generic;


public class ShipController : MonoBehaviour
{
	public static ShipController instance;
	public GameObject bullet;
	public GameObject turretDouble;
	public GameObject turrentCenter;
	public GameObject thruster;
	public GameObject shipFront;
	public GameObject gameController;
	public GameObject turret;
	public AudioClip defaultFireSFX;
	public Transform turretPosition;
	public float maxSpeed;
	private float nextFireTime;
	public float acceleration;
	public float thrustAccleration;
	public float bulletForce;
	public float fireRate;
	private Vector3 mousePosition;
	private Vector3 shipVelocity;
	public Vector3 shipPosition;
	public ArmorUpgradeController armorController;
	public PowerUpController powerUpController;
	public TurretController turretController;
	public MouseClicked utilityButton;
	public AudioClip lighterStartSFX;
	public AudioClip lighterEndSFX;
	private bool doneLoading;
	private bool doubleMode;

	//alpha stuff
	public SpriteRenderer[] shipRenderer = new SpriteRenderer[4];
	public SpriteRenderer turretRendererDefault;
	public SpriteRenderer turretRendererOne;
	public SpriteRenderer turretRendererTwo;
	public SpriteRenderer turretRendererThree;
	public SpriteRenderer turretRendererFour;
	public SpriteRenderer armorOne;
	public SpriteRenderer armorTwo;
	public SpriteRenderer armorThree;
	public SpriteRenderer armorFour;
	public List<SpriteRenderer> turretBarrelSprites;
	public float currentTime;

	void Awake ()
	{
		instance = this;
		shipPosition = gameObject.transform.position;
	}

	public void Start()
	{
		powerUpController.RemoveJunk();//might need to be in update if other powerups disrupt it.
		transform.Rotation2D(0);
		rigidbody2D.velocity = Vector2.zero;
		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("Game Play");
		}
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Bullet"));
		doneLoading = false;
		nextFireTime = 0;
		fireRate=0.15f;
		// Start sets fireRate to 0.15 and moves the ship to (7.5, 7.5), whatever values the scene
		// holds.
		transform.position = new Vector2(7.5f, 7.5f);
	}

	void OnEnable()
	{
		armorController.StartGame();
	}

	void FixedUpdate()
	{
		if (!MenuController.instance.GamePlaying())
		{
			// Outside play the ship returns to its normal mass without playing a sound.
			Lighter(false, false);
		}
		if (!PauseController.instance.IsPaused() && doneLoading)
		{
			//Ship refers to the direction the ship should be facing
			shipPosition = gameObject.transform.position;
			
			//Mouse Pos to turn the Turret
			Vector3 mousePosition;
			mousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			Vector3 direction = mousePosition - turret.transform.position;
			
			//turns direction coed into key input code
			Vector3 joyStickPosition = new Vector3(Input.GetAxis ("Horizontal"), Input.GetAxis("Vertical"),0);
			
			// A non-zero joystick input replaces the mouse aim and also counts as holding fire
			// below.
			if(joyStickPosition != Vector3.zero)
			{
				direction = joyStickPosition;
			}
			
			direction = new Vector3 (direction.x, direction.y  , 0);
			direction.Normalize();
			
			turretController.GetTurret(direction);
			
			// This check uses the mouse position even when the joystick supplies the direction.
			if(Vector2.Distance(mousePosition, turret.transform.position) > 0.2f)
			{
				// Subtracting 90 degrees turns the turret's local up axis, not its right axis,
				// toward the aim direction.
				turret.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90, Vector3.forward);
			}
			
			//RigidBody Forces Version
			//if MouseDown
			if(Input.GetKey(KeyCode.Mouse0) || joyStickPosition != Vector3.zero)
			{
				// No shot is fired while the utility button is held.
				if(!utilityButton.heldDown())
				{
					if(Time.time > nextFireTime)
					{
						// With fireRate at 0.15, at most about six or seven shots fire each
						// second.
						nextFireTime = Time.time + fireRate;
						Fire(direction);
					}
				}
			}
		}
	}

	public void Lighter(bool utility, bool playSFX)
	{
			// A mass of 0.9 instead of 1.5 lets the same recoil force speed the ship up about 1.67
			// times as much. Because of the mass check, each sound plays only when the mass
			// actually changes.
			if(utility && transform.rigidbody2D.mass != .9f)
			{
				transform.rigidbody2D.mass = .9f;
				if(playSFX)
				{SFXHUDController.instance.Play(lighterStartSFX);}
			}
			if(!utility && transform.rigidbody2D.mass != 1.5f)
			{
				transform.rigidbody2D.mass = 1.5f;
				if(playSFX)
				{SFXHUDController.instance.Play(lighterEndSFX);}
			}
	}

	void Fire(Vector3 direction)
	{
		turretController.Fire();
		// The recoil pushes opposite to the aim at the turret centre, which can also spin the
		// ship, and then the velocity is capped.
		rigidbody2D.AddForceAtPosition(-direction*acceleration, turrentCenter.transform.position);
		rigidbody2D.velocity = Vector3.ClampMagnitude(rigidbody2D.velocity,maxSpeed);
	}



	void DoneSpawning()
	{
		doneLoading = true;
	}

	public void Thruster()
	{
		// This vector runs from the front to the thruster, so the negated force pushes the ship
		// toward its front.
		Vector3 direction = (thruster.transform.position - shipFront.transform.position);
		direction = new Vector3(direction.x, direction.y, 0);
		direction.Normalize();
		
		rigidbody2D.AddForce(-direction * thrustAccleration);
		rigidbody2D.velocity = Vector3.ClampMagnitude(rigidbody2D.velocity,maxSpeed);
	}
}
