using UnityEngine;
using System.Linq;
using System;

// Controls telling the turret where to aim and fire
public class DefaultTurretController : MonoBehaviour {

    // Barrel that plays its animation when firing
    public GameObject mainBarrel;
    // Location that the bullet will spawn at
    public GameObject bulletSpawn;
    // Bullet that was spawned
    private GameObject newBullet;
    public SpawnPool spawnPool;

    public PowerUpController powerUpController;
    public SFXController sfxController;

    // used to store the input direction
    private Vector3 direction;
    // Force to move the bullet with
    public float bulletForce;
    private float turretPitch;

    public AudioClip sfxTurret;

    private int randomSFX;
    public AudioSource audioSource;

    void Awake() {
        // The inspector pitch is saved once so that every enable starts from it again, whatever
        // drift firing has caused.
        turretPitch = audioSource.pitch;
    }

    void OnEnable() {
        audioSource.pitch = turretPitch;
    }

    void Update() {
        // The direction is cleared every frame, so GetTurret(direction) has to run in the same
        // frame before Fire. Otherwise the bullet gets no force.
        direction = Vector3.zero;
    }

    // Creates a bullet from the pool start the impulse in the aiming direction
    public void Fire(int everlastingBullets) {
        // Any positive count selects the piercing pool entry, and the count is passed on to the
        // bullet.
        if(everlastingBullets > 0) {
            newBullet = spawnPool.Get("PiercingBullet");
        } else {
            newBullet = spawnPool.Get("Bullet");
        }
        newBullet.transform.position = bulletSpawn.transform.position;
        newBullet.SetActive(true);
        newBullet.gameObject.GetComponent<BulletController>().EverlastingBullets(everlastingBullets);
        newBullet.rigidbody2D.AddForce(direction * bulletForce);
        newBullet.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90, Vector3.forward);
        if(!mainBarrel.animation.isPlaying) {
            mainBarrel.animation.Play();
        }
        PlaySFX();
    }

    private void PlaySFX() {
        randomSFX = UnityEngine.Random.Range(0, 4);
        // The pitch takes a random walk in steps of 0.11 within 1.0 to 2.2, with even odds of
        // going up or down. The exact equality checks rarely match after float steps, so the
        // clamps below keep it in range.
        if(audioSource.pitch >= 1.0f && audioSource.pitch <= 2.2f) {
            if(randomSFX < 2) {
                if(audioSource.pitch == 2.2f) {
                    audioSource.pitch -= 0.11f;
                } else {
                    audioSource.pitch += 0.11f;
                }
            } else {
                if(audioSource.pitch == 1.0f) {
                    audioSource.pitch += 0.11f;
                } else {
                    audioSource.pitch -= 0.11f;
                }
            }
        }
        if(audioSource.pitch < 1.0f) {
            audioSource.pitch = 1.0f;
        }
        if(audioSource.pitch > 2.2f) {
            audioSource.pitch = 2.2f;
        }
        sfxController.Play(sfxTurret);
    }
    

    // Returns this turret and sets the direction to fire in
    public GameObject GetTurret(Vector3 direction) {
        this.direction = direction;
        return gameObject;
    }

    // Returns this turret
    public GameObject GetTurret() {
        return gameObject;
    }

}
