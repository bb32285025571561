/*
 * Fires two bullets side by side along the aim set by GetTurret(direction), then plays the barrel
 * animation and a turret clip whose pitch drifts randomly between 1 and 2.5.
 */
using UnityEngine;

public class UpgradeOneTurretController : MonoBehaviour 
{
	public GameObject mainBarrel;
	public GameObject bulletSpawnOne;
	public GameObject bulletSpawnTwo;
	public GameObject turret;
	private GameObject newBulletOne;
	private GameObject newBulletTwo;
	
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
		// Inspector pitch, restored on every enable so the drift restarts from it.
		turretPitch = audioSource.pitch;
	}

	void OnEnable()
	{
		audioSource.pitch = turretPitch;
	}
	
	public void Fire()
	{
		newBulletOne = spawnPool.Get("Bullet");
		newBulletOne.transform.position = bulletSpawnOne.transform.position;
		newBulletOne.SetActive(true);
		newBulletOne.rigidbody2D.AddForce(new Vector2(direction.x,direction.y) * bulletForce);
		newBulletOne.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x)* Mathf.Rad2Deg - 90, Vector3.forward);
		
		newBulletTwo = spawnPool.Get("Bullet");;
		newBulletTwo.transform.position = bulletSpawnTwo.transform.position;
		newBulletTwo.SetActive(true);
		newBulletTwo.rigidbody2D.AddForce(new Vector2(direction.x,direction.y) * bulletForce);
		newBulletTwo.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x)* Mathf.Rad2Deg - 90, Vector3.forward);
		
		// Starts the barrel animation only when it is idle, so rapid shots do not restart it.
		if (!mainBarrel.animation.isPlaying)
		{
			mainBarrel.animation.Play();
		}
		PlaySFX();
	}
	
	
	private void PlaySFX()
	{
		// Roll 0 to 3: 0 or 1 step the pitch up by 0.11 and 2 or 3 step it down, turning back at
		// exactly 2.5 or 1; the clamps below keep it within 1 to 2.5.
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
	/// Stores the direction for the next Fire and returns the object this component is on.
	/// </summary>
	public GameObject GetTurret(Vector3 direction)
	{
		this.direction = direction;
		return gameObject;
	}
	public GameObject GetTurret()
	{
		return gameObject;
	}
}
