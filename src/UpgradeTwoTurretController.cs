/*
 * Fires a three-bullet fan. The two outer "Bullet" shots leave along the normalised line from the
 * turret centre to their spawn points, and the middle "DoubleBullet" follows the aim stored by
 * GetTurret(direction). Each shot plays the object's animation if it is idle, along with a turret
 * clip whose pitch drifts between 1 and 2.5.
 */
using UnityEngine;

public class UpgradeTwoTurretController : MonoBehaviour 
{
	public GameObject mainBarrel;
	public GameObject bulletSpawnOne;
	public GameObject bulletSpawnTwo;
	public GameObject bulletSpawnThree;
	public GameObject turret;
	private GameObject newBulletOne;
	private GameObject newBulletTwo;
	private GameObject newBulletThree;
	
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
		// Pitch captured once; OnEnable restores it so each activation starts from the inspector
		// value.
		turretPitch = audioSource.pitch;
	}
	void OnEnable()
	{
		audioSource.pitch = turretPitch;
	}
	
	public void Fire()
	{
		// Dropping z before normalising keeps the full push in the 2D plane even when a spawn
		// point sits in front of or behind the centre.
		Vector3 bulletSpawnProperOne = bulletSpawnOne.transform.position - turret.transform.position;
		bulletSpawnProperOne = new Vector3 (bulletSpawnProperOne.x, bulletSpawnProperOne.y,0);
		bulletSpawnProperOne.Normalize(); 
		newBulletOne = spawnPool.Get("Bullet");
		newBulletOne.transform.position = bulletSpawnOne.transform.position;
		newBulletOne.SetActive(true);
		newBulletOne.rigidbody2D.AddForce(new Vector2(bulletSpawnProperOne.x,bulletSpawnProperOne.y) * bulletForce);
		// Rotation is the travel angle from Atan2 minus 90 degrees, so a bullet moving along +x is
		// turned by -90.
		newBulletOne.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(bulletSpawnProperOne.y, bulletSpawnProperOne.x)* Mathf.Rad2Deg - 90, Vector3.forward);
		
		newBulletTwo = spawnPool.Get("DoubleBullet");
		newBulletTwo.transform.position = bulletSpawnTwo.transform.position;
		newBulletTwo.SetActive(true);
		// Uses the aim from the last GetTurret(direction) call; before any such call it is zero
		// and the bullet gets no push.
		newBulletTwo.rigidbody2D.AddForce(new Vector2(direction.x,direction.y) * bulletForce);
		newBulletTwo.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x)* Mathf.Rad2Deg - 90, Vector3.forward);
		
		Vector3 bulletSpawnProperThree= bulletSpawnThree.transform.position - turret.transform.position;
		bulletSpawnProperThree = new Vector3 (bulletSpawnProperThree.x, bulletSpawnProperThree.y,0);
		bulletSpawnProperThree.Normalize(); 
		
		newBulletThree = spawnPool.Get("Bullet");
		newBulletThree.transform.position = bulletSpawnThree.transform.position;
		newBulletThree.SetActive(true);
		newBulletThree.rigidbody2D.AddForce(new Vector2(bulletSpawnProperThree.x,bulletSpawnProperThree.y) * bulletForce);
		newBulletThree.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(bulletSpawnProperThree.y, bulletSpawnProperThree.x)* Mathf.Rad2Deg - 90, Vector3.forward);
				
		if(!animation.isPlaying)
		{
			animation.Play();
		}
		PlaySFX();
	}
	
	private void PlaySFX()
	{
		// Roll 0 to 3: 0 or 1 raise the pitch by 0.11 and 2 or 3 lower it, reversing at exactly
		// 2.5 or 1, before the clamps below.
		randomSFX = Random.Range(0,4);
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
	
	/// <summary>
	/// Stores the aim for the next Fire and returns the turret object.
	/// </summary>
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
