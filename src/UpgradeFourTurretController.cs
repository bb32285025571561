/*
 * Fires a four-bullet fan for the highest DoubleShot stage, and after a run of shots a single slow
 * mega bullet. Fire spawns the bullets and counts shots. When the count reaches bigBerthaBullet,
 * Fire starts a wind-up clip and sets bigBertha. Update then launches the mega bullet once the
 * time in nextTimePlay has passed. The aim direction comes only from GetTurret(direction).
 */
using UnityEngine;

public class UpgradeFourTurretController : MonoBehaviour 
{
	public GameObject mainBarrel;
	public GameObject bulletSpawnOne;
	public GameObject bulletSpawnTwo;
	public GameObject bulletSpawnThree;
	public GameObject bulletSpawnFour;
	public GameObject turret;
	public GameObject megaBulletSpawn;
	private GameObject newBulletOne;
	private GameObject newBulletTwo;
	private GameObject newBulletThree;
	private GameObject newBulletFour;
	private GameObject megaBullet;
	
	public SpawnPool spawnPool;
	public SFXController sfxController;
	/// <summary>
	/// Set only by GetTurret(direction); the inner bullets and the mega bullet move along it, and
	/// it is zero until that call.
	/// </summary>
	private Vector3 direction;
	public float bulletForce;
	
	public float currentVolumeWPercent;
	public float currentVolumeWOPercent;
	public float volumePercent = 1f;  //Percent of total volume for these sfx
	
	public bool playSFX = true;
	public float bigBerthaPercent;
	public float bigBerthaLength;
	public float bigBerthaBullet;
	/// <summary>
	/// Time after which the current clip counts as finished; AudioTimeCount and Update compare it
	/// with Time.time.
	/// </summary>
	private float nextTimePlay;
	private float turretPitch;
	private float bulletCount;
		
	// sfx 
	public AudioClip sfxTurret;		
	public AudioClip sfxBigBertha;	
	public AudioClip sfxBigBerthaWindUp;	
	public bool mute;
	public bool bigBertha;
  	private int randomSFX;
	public AudioSource audioSource; // initialize through inspector
	
	void Awake()
	{
		// Inspector pitch, restored on each enable so the random pitch drift starts over.
		turretPitch = audioSource.pitch;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(bigBertha) //If we are winding up for a bertha attack
		{
			// Waits until the wind-up time is up, then clears the flag and fires a single mega
			// bullet.
			if(nextTimePlay < Time.time) // Duration of spin up is done
			{
				if (playSFX==true)
				{
					audio.clip = sfxBigBertha;
					audio.Play();
				}
				
				bigBertha = false;
				bigBerthaPercent = bulletCount / bigBerthaBullet;
				FireBigBertha();
			}
		}
		else if(bulletCount > 0)
		{	
			// Keeps the charge ratio current between shots; with bigBerthaBullet at 10 and 4 shots
			// counted it is 0.4.
			bigBerthaPercent = bulletCount/bigBerthaBullet;
		}
	}
	
	void OnEnable()
	{
		audioSource.pitch = turretPitch;
		// Lets AudioTimeCount treat any earlier clip as finished.
		nextTimePlay = Time.time;
		MuteEverything(GameSaveManager.instance.GetMute());
		currentVolumeWOPercent = GameSaveManager.instance.GetSFXVolume();	
		// Saved SFX volume scaled by this turret's share, e.g. 0.8 times 0.5 gives 0.4.
		currentVolumeWPercent = currentVolumeWOPercent * volumePercent;	
		audio.volume = currentVolumeWPercent;
		bigBerthaPercent = bulletCount/bigBerthaBullet;
		// Wind-up length scaled by the charge ratio; a ratio of 0.5 with a 2 second clip gives 1
		// second.
		bigBerthaLength = bigBerthaPercent *sfxBigBerthaWindUp.length;
	}
	public void Fire()
	{
		// Outer bullets fly from the turret centre through their spawn point, flattened to the 2D
		// plane and normalised, which fans them out; the inner two use the stored direction.
		Vector3 bulletSpawnProperOne = bulletSpawnOne.transform.position - turret.transform.position;
		bulletSpawnProperOne = new Vector3 (bulletSpawnProperOne.x, bulletSpawnProperOne.y,0);
		bulletSpawnProperOne.Normalize(); 
		newBulletOne = spawnPool.Get("DoubleBullet");
		newBulletOne.transform.position = bulletSpawnOne.transform.position;
		newBulletOne.SetActive(true);
		newBulletOne.rigidbody2D.AddForce(new Vector2(bulletSpawnProperOne.x,bulletSpawnProperOne.y) * bulletForce);
		// Atan2 gives the travel angle from the x axis, and subtracting 90 degrees turns the
		// bullet's up axis onto it, so direction (0,1) gives rotation 0.
		newBulletOne.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(bulletSpawnProperOne.y, bulletSpawnProperOne.x)* Mathf.Rad2Deg - 90, Vector3.forward);
		
		newBulletTwo = spawnPool.Get("DoubleBullet");
		newBulletTwo.transform.position = bulletSpawnTwo.transform.position;
		newBulletTwo.SetActive(true);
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
		
		newBulletFour = spawnPool.Get("DoubleBullet");
		newBulletFour.transform.position = bulletSpawnFour.transform.position;
		newBulletFour.SetActive(true);
		newBulletFour.rigidbody2D.AddForce(new Vector2(bulletSpawnProperFour.x,bulletSpawnProperFour.y) * bulletForce);
		newBulletFour.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(bulletSpawnProperFour.y, bulletSpawnProperFour.x)* Mathf.Rad2Deg - 90, Vector3.forward);
				
		animation.Play("multi4");

		PlaySFX();
			
		// Counts shots up to bigBerthaBullet; the shot that finds the count already there starts
		// the wind-up and resets it, so with 10, every eleventh shot does.
		if (bulletCount < bigBerthaBullet)
		{
			bigBerthaPercent = bulletCount/bigBerthaBullet;
			bulletCount +=1;
			
		}
		else
		{
			PlayBigBerthaSFX();
			bulletCount = 0;
		}
	}
	
	private void FireBigBertha()
	{
		megaBullet = spawnPool.Get("Mega Bullet");
		megaBullet.transform.position = megaBulletSpawn.transform.position;
		megaBullet.SetActive(true);
		// A tenth of the normal force along the stored direction.
		megaBullet.rigidbody2D.AddForce(new Vector2(direction.x,direction.y) * (bulletForce/10));
		megaBullet.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x)* Mathf.Rad2Deg - 90, Vector3.forward);
		megaBullet.GetComponent<MegaBullet>().CountDown();
	}
	
	/// <summary>
	/// Acts only once the previous clip has run out; nextTimePlay moves on by the clip length even
	/// when nothing plays, so the wind-up delay in Update still applies.
	/// </summary>
	private void AudioTimeCount(AudioClip clip, float length)
	{
		if(nextTimePlay < Time.time) // If the noise is done playing
		{
			audio.Stop();
				
			if(playSFX&&MenuController.instance.GamePlaying())
			{
				audio.clip = clip;
				audio.Play();
			}
				nextTimePlay = Time.time+length;
		}
	}
	
	private void PlayBigBerthaSFX()
	{		
		AudioTimeCount(sfxBigBerthaWindUp, sfxBigBerthaWindUp.length);
		bigBertha = true;
		animation.Play("megaBullet");
	}
	
	
	private void PlaySFX()
	{
		// An integer roll from 0 to 3: 0 or 1 raise the pitch by 0.11 and 2 or 3 lower it, except
		// at exactly 2.5 or 1, where the step turns back.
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
		// The clamps catch overshoot, e.g. 2.43 plus 0.11 becomes exactly 2.5, which the checks
		// above then match; a pitch that starts outside 1 to 2.5 skips the step and is pulled into
		// range.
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
	/// Stores the aim direction for the next Fire and mega bullet.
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
	
	public void MuteEverything(bool soManyBools)
	{
		mute = soManyBools;
		playSFX = !soManyBools;
	}
}
