/*
 * A pickup that, when something tagged like the player collides with it, plays a HUD sound, passes
 * powerUpInt to the power-up controller's AddPieceOfJunk, removes itself through its
 * ObjectTracker, and runs the attached particle effect if any. Only the non-trigger collision
 * callback is handled, so its collider must not be a trigger.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {

    private GameObject player;
    private GameObject gameController;
    private float targetDistance;

    public float distanceNeeded;
    public float forwardSpeed;
    public float maxSpeed;
    public int powerUpInt;

    public ObjectTracker objectTracker;
    private PowerUpController pwrUpCon;

    private ParticleController particle;

    public AudioClip pickUpSfx;

    void Awake() {
        player = GameObject.Find("Player");
        gameController = GameObject.Find("GameController");
        pwrUpCon = gameController.GetComponent<PowerUpController>();
        particle = GetComponent<ParticleController>();
    }

    void Update() {
    }

    void OnCollisionEnter2D(Collision2D collision) {
        if(collision.transform.tag.Equals(player.tag)) {
            SFXHUDController.instance.Play(pickUpSfx);
            pwrUpCon.AddPieceOfJunk(powerUpInt);
            objectTracker.DestroyObject();
            if(particle != null) {
                particle.OnDead();
            }
        }
    }


}
