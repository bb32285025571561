/*
 * A pickup that reacts when an object with the player's tag touches it, through either a collision
 * or a trigger. On contact it plays a HUD sound, passes healthIncrease to the power-up
 * controller's AddPieceOfJunk, removes itself through its ObjectTracker, and runs an attached
 * particle effect if there is one. Player and GameController are found by name in Awake, so both
 * must exist when this is created.
 */
using UnityEngine;

public class HealthIncrease : MonoBehaviour {

    private GameObject player;
    private GameObject gameController;
    private float targetDistance;

    public float distanceNeeded;
    public float forwardSpeed;
    public float maxSpeed;
    public int healthIncrease;

    public ObjectTracker objectTracker;
    public AudioClip pickUpSfx;

    private SpawnPool spawnPool;
    private PowerUpController powerUpController;
    
    
    void Awake() {
        player = GameObject.Find("Player");
        gameController = GameObject.Find("GameController");
        powerUpController = gameController.GetComponent<PowerUpController>();
    }

    void Update() {
    }

    /// <summary>
    /// The collision and trigger handlers repeat the same steps, so the pickup works whether or not
    /// its collider is a trigger.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision) {
        if(collision.transform.tag == player.tag) {
            SFXHUDController.instance.Play(pickUpSfx);
            powerUpController.AddPieceOfJunk(healthIncrease);
            objectTracker.DestroyObject();
            ParticleController particle = GetComponent<ParticleController>();
            if(particle != null) {
                particle.OnDead();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision) {
        if(collision.transform.tag == player.tag) {
            SFXHUDController.instance.Play(pickUpSfx);
            powerUpController.AddPieceOfJunk(healthIncrease);
            objectTracker.DestroyObject();
            ParticleController particle = GetComponent<ParticleController>();
            if(particle != null) {
                particle.OnDead();
            }
        }
    }
}
