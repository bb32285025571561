/*
 * Fires a four-bullet fan. The outer two "Bullet" shots leave along the line from the turret
 * centre to their spawn points, and the inner two "DoubleBullet" shots follow the aim stored by
 * GetTurret(direction). Each shot also plays the object's animation if it is idle, along with a
 * turret clip whose pitch drifts randomly.
 */
using UnityEngine;

public class UpgradeThreeTurretController : MonoBehaviour 
{
	public GameObject mainBarrel;
	public GameObject bulletSpawnOne;
	public GameObject bulletSpawnTwo;
	public GameObject bulletSpawnThree;
	public GameObject bulletSpawnFour;
	public GameObject turret;
	private GameObject newBulletOne;
	private GameObject newBulletTwo;
	private GameObject newBulletThree;
	private GameObject newBulletFour;
	
	public SpawnPool spawnPool;
	public SFXController sfxController;
	private Vector3 direction;
	public float bulletForce;
	
	private float turretPitch;
	// sfx 
	public AudioClip sfxTurret;
  	private int randomSFX;
	public AudioSource audioSource; // initialize through inspector
	
	void Awake()
	{
		// Pitch captured once and reset on each enable so the drift starts over.
		turretPitch = audioSource.pitch;
	}
	void OnEnable()
	{
		audioSource.pitch = turretPitch;
	}
	public void Fire()
	{
		// The offset from the turret centre, with z dropped and then normalised, is an outward
		// unit vector; a spawn point offset by (1,1) gives about (0.71,0.71).
		Vector3 bulletSpawnProperOne = bulletSpawnOne.transform.position - turret.transform.position;
		bulletSpawnProperOne = new Vector3 (bulletSpawnProperOne.x, bulletSpawnProperOne.y,0);
		bulletSpawnProperOne.Normalize(); 
		newBulletOne = spawnPool.Get("Bullet");
		newBulletOne.transform.position = bulletSpawnOne.transform.position;
		newBulletOne.SetActive(true);
		newBulletOne.rigidbody2D.AddForce(new Vector2(bulletSpawnProperOne.x,bulletSpawnProperOne.y) * bulletForce);
		// Atan2 yields the travel angle, and minus 90 degrees points the bullet's up axis along
		// it.
		newBulletOne.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(bulletSpawnProperOne.y, bulletSpawnProperOne.x)* Mathf.Rad2Deg - 90, Vector3.forward);
		
		newBulletTwo = spawnPool.Get("DoubleBullet");
		newBulletTwo.transform.position = bulletSpawnTwo.transform.position;
		newBulletTwo.SetActive(true);
		// Uses the aim from the last GetTurret(direction) call; before any such call it is the
		// zero vector and the bullet gets no push.
		newBulletTwo.rigidbody2D.AddForce(new Vector2(direction.x,direction.y) * bulletForce);
		newBulletTwo.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x)* Mathf.Rad2Deg - 90, Vector3.forward);
		
		newBulletThree = spawnPool.Get("DoubleBullet");
		newBulletThree.transform.position = bulletSpawnThree.transform.position;
		newBulletThree.SetActive(true);
		newBulletThree.rigidbody2D.AddForce(new Vector2(direction.x,direction.y) * bulletForce);
		newBulletThree.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x)* Mathf.Rad2Deg - 90, Vector3.forward);
		
		Vector3 bulletSpawnProperFour= bulletSpawnFour.transform.position - turret.transform.position;
		bulletSpawnProperFour = new Vector3 (bulletSpawnProperFour.x, bulletSpawnProperFour.y,0);
		bulletSpawnProperFour.Normalize(); 
		
		newBulletFour = spawnPool.Get("Bullet");
		newBulletFour.transform.position = bulletSpawnFour.transform.position;
		newBulletFour.SetActive(true);
		newBulletFour.rigidbody2D.AddForce(new Vector2(bulletSpawnProperFour.x,bulletSpawnProperFour.y) * bulletForce);
		newBulletFour.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(bulletSpawnProperFour.y, bulletSpawnProperFour.x)* Mathf.Rad2Deg - 90, Vector3.forward);
				
		if(!animation.isPlaying)
		{
			animation.Play();
		}
		PlaySFX();
	}
	
	private void PlaySFX()
	{
		randomSFX = Random.Range(0,4);
		// Pitch random walk in 0.11 steps: upward on rolls 0 or 1, downward on 2 or 3, turning
		// back at exactly 2.5 or 1.
		if (audioSource.pitch >=1 && audioSource.pitch <= 2.5) // If pitch is 2.5 we can go down, 1 we can go up
		{
			if(randomSFX<2)
			{	
				if (audioSource.pitch == 2.5f)
				{
					audioSource.pitch-= 0.11f;
				}
				else
				{
					audioSource.pitch+= 0.11f;
				}
			}
			else if(audioSource.pitch == 1f)
			{
					audioSource.pitch+= 0.11f;
			}
			else
			{
				audioSource.pitch-= 0.11f;
			}
		}
		// Pulls overshoot back into 1 to 2.5; e.g. 1.04 minus 0.11 becomes 1.
		if(audioSource.pitch < 1)
		{
			audioSource.pitch = 1;
		}
		if(audioSource.pitch > 2.5)
		{
			audioSource.pitch = 2.5f;
		}
		sfxController.Play(sfxTurret);	
	}
	
	public GameObject GetTurret(Vector3 direction)
	{
		this.direction = direction;
		return turret;
	}
	public GameObject GetTurret()
	{
		return turret;
	}
}
