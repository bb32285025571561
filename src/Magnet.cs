using UnityEngine;

public class Magnet : MonoBehaviour 
{
	public bool magnet; // True if its this type of magnet, false if its a health mag
	public bool money;
	private GameObject player; 
	private float targetDistance;
	public float distanceNeeded; // Distance that triggers magnet
	public float forwardSpeed; // Magnets movement towards player
	public float maxSpeed; // Max speed of magnetism

	private PowerUpController powerUpController;
	
	void Awake()
	{
		// Looked up once by name; if no object is named Player, player stays null and the pickup
		// never moves.
		player = GameObject.Find("Player");
		powerUpController = GameObject.Find("GameController").GetComponent<PowerUpController>(); 
	}
	// Use this for initialization
	void OnEnable () 
	{	
		// A pickup with its collider off is reset to solid, undoing the trigger set while it was
		// being pulled in.
		if(!collider2D.enabled)
			collider2D.isTrigger = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Money pickups need the money magnet equipped and active; other pickups need the health
		// magnet equipped and active.
		if(player != null && ((money == true && GameSaveManager.instance.GetCurrentUtility()==Utility.moneyMagnet && powerUpController.MoneyMag()) || (money == false && GameSaveManager.instance.GetCurrentUtility()==Utility.healthMagnet&& powerUpController.HealthMag())))
		{
			if(rigidbody2D != null) // If its moving
			{
				targetDistance = Vector3.Distance(player.transform.position, transform.position);
				if(targetDistance<distanceNeeded) // In distance
				{
					// Becomes a trigger so it passes through other objects on the way to the
					// player.
					collider2D.isTrigger = true; // Disable collisions with anything
					Vector2 direction = (player.transform.position-transform.position);
					direction.Normalize(); // Make the vector length 1
					rigidbody2D.AddForce(direction * forwardSpeed); // Move towards player
					// AddForce builds up each frame, so speed is capped at maxSpeed.
					rigidbody2D.velocity = Vector3.ClampMagnitude(rigidbody2D.velocity,maxSpeed); // Cap the velocity at max
				}
			}
		}
	}
}
