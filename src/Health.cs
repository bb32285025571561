/*
 * Tracks hit points for an enemy, asteroid or enemy piece and reacts to 2D hits according to the
 * other object's tag. Both Enter callbacks feed OnTriggerOrCollider, and both Exit callbacks feed
 * OnTriggerOrColliderExit. Bullets, enemy bullets, mega bullets and bombs subtract damage.
 * Higher-ranked enemies, wrecking objects and asteroid destroyers can destroy this object
 * outright, depending on its own tag. Lethal damage goes through BreathingPiceCollision, which
 * either returns a breathing-enemy piece to its pool or calls DestroyObject for effects, sound,
 * camera shake and removal. OnEnable refills hit points, so pooled objects return at full health.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Health : MonoBehaviour {
	
	private int currentHP;
	public int maxHP;
	public int score;
	public float shipDamage;
	public bool destroyOnPlayerHit = true;
	/// <summary>
	/// When false, both DestroyObject overloads do nothing, so hit points can fall below zero while
	/// the object stays active.
	/// </summary>
	public bool destroyOnZeroHealth = true;
	
	private Stats stats;
	private ObjectTracker objectTracker;
	private PowerUpController powerUpController;
	public ShakeCamera shakeCamera;
	private GameObject gameController;
	private GameObject audioCenter;
	
	/// <summary>
	/// Set by a level-3 wrecking hit on a RareEnemy and cleared when the wrecking object exits,
	/// which limits that hit to once per contact.
	/// </summary>
	private bool alreadyHit;
	private bool destroyedByPlayer;
	/// <summary>
	/// Mega bullet instance ids already applied, so each mega bullet damages this object once;
	/// entries are only ever added.
	/// </summary>
	private Dictionary<int, 
		GameObject> explosions;
	/// <summary>
	/// Bomb ids already applied, so each bomb damages this object once; entries are only ever
	/// added.
	/// </summary>
	private HashSet<int> BombCollisions; 
	private Bomb bomb;
	
	//scripts
	private ParticleController enemyShipParticleController;
	private EnemyExplosion enemyExplosion;
	private BulletController bulletController;
	private AstroidController astroidController;
	private TwinAI twinAI;
	private BreathingPieceAI breathingPieceAI;
	private BreathingAI breathingAI;
	private BreathingGuyHead breathingGuyHead;
	private MegaBullet megaBullet;
	
	void Awake(){
		// Requires scene objects named GameController and AudioCenter; Stats and PowerUpController
		// are read from GameController.
		gameController = GameObject.Find("GameController");
		audioCenter = GameObject.Find("AudioCenter");
		stats = gameController.GetComponent<Stats>();
		objectTracker = GetComponent<ObjectTracker>();
		currentHP = maxHP;
		destroyedByPlayer = false;
		alreadyHit = false;
		BombCollisions = new HashSet<int>();
		explosions = new Dictionary <int, GameObject>();
		powerUpController = gameController.GetComponent<PowerUpController>();
		shakeCamera = gameObject.GetComponent<ShakeCamera>();
		enemyShipParticleController = gameObject.GetComponent<ParticleController>();
		enemyExplosion = gameObject.GetComponent<EnemyExplosion>();
	}
	
	void OnEnable(){
		resetHealth();
	}
	
	/// <summary>
	/// Restores full hit points and clears destroyedByPlayer; alreadyHit and the bomb and mega
	/// bullet id sets keep their contents.
	/// </summary>
	public void resetHealth(){
		currentHP = maxHP;
		destroyedByPlayer = false;
	}
	
	void OnCollisionEnter2D(Collision2D collider){
		if(collider != null && collider.transform != null){
			OnTriggerOrCollider(collider.transform);
		}
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other != null && other.transform != null){
			OnTriggerOrCollider(other.transform);
		}
	}
	
	void OnCollisionExit2D(Collision2D collider){
		if(collider != null && collider.transform != null){
			OnTriggerOrColliderExit(collider.transform);
		}
	}

	void OnTriggerExit2D(Collider2D other){
		if(other != null && other.transform != null){
			OnTriggerOrColliderExit(other.transform);
		}
	}
	
	
	void OnTriggerOrColliderExit(Transform other){
		switch(other.tag){
		case "Wrecking":
			// Only a RareEnemy re-arms alreadyHit, so the next level-3 wrecking contact can deal
			// its 100 damage again.
			if(tag.Equals("RareEnemy")){
				if(alreadyHit){
					alreadyHit = false;
				}
			}
			break;
		}
	}
	
	void OnTriggerOrCollider(Transform other){
		switch(other.tag){
		case "Bullet":
				
			bulletController =(BulletController) other.GetComponent ("BulletController");

			// With the everlasting-bullet power-up one bullet can pass through several targets, so
			// its AlreadyHit check stops it from damaging this object twice. Example: with maxHP 3
			// and bulletDamage 1, the third bullet leaves 0, which is below 1 and triggers the
			// death path.
			if(powerUpController.EverlastingBullet()){
				var hit = false;
				if(bulletController.AlreadyHit(gameObject)){
					hit = true;
				}
				if(!hit){
					currentHP -= bulletController.bulletDamage;
					if(currentHP < 1){
						// Names ending in Head or equal to beam are twin parts, so the parent's
						// TwinAI is told through DestroyTwin before the object itself is handled.
						if(gameObject.name.Substring(gameObject.name.Length - 4).Equals("Head") 
						   || gameObject.name.Equals("beam")){
							
							twinAI = (TwinAI)transform.parent.gameObject.GetComponent("TwinAI");
							twinAI.DestroyTwin(gameObject);
						}
						BreathingPiceCollision();
					}
				}
			}
			else{
				currentHP -= bulletController.bulletDamage;
				if(currentHP < 1){
					if(gameObject.name.Substring(gameObject.name.Length - 4).Equals("Head") 
					   || gameObject.name.Equals("beam")){
						twinAI = (TwinAI)transform.parent.gameObject.GetComponent("TwinAI");
						twinAI.DestroyTwin(gameObject);
					}
					BreathingPiceCollision();
				}
			}
			
			break;
		case "EnemyBullet":
			
			// Enemy bullet kills go straight to DestroyObject and skip the twin and
			// breathing-piece routing used for player bullets.
			bulletController = (BulletController)other.GetComponent("BulletController");
			currentHP -= bulletController.bulletDamage;
			if(currentHP < 1){
				DestroyObject();
			}
			
			break;
		case "AstroidDestroyer":	
			if(tag.Equals("Astroid")){
				DestroyObject(2);
			}
			break;
		// Enemies rank common, uncommon, rare: a colliding uncommon enemy destroys common enemies
		// and asteroids, and a rare one also destroys uncommon enemies.
		case "UncommonEnemy":
			
			if(tag.Equals("CommonEnemy")){
				DestroyObject();
			}
			if(tag.Equals("Astroid")){
				DestroyObject(2);
			}

			break;
		case "RareEnemy":
			
			if(tag.Equals("CommonEnemy")){
				DestroyObject();
			}
			if(tag.Equals("UncommonEnemy")){
				if(gameObject.name.Substring(gameObject.name.Length - 4).Equals("Head") 
				   || gameObject.name.Equals("beam")){
					twinAI = (TwinAI)transform.parent.gameObject.GetComponent("TwinAI");
					twinAI.DestroyTwin(gameObject);
				}
				DestroyObject();
			}
			if(tag.Equals("Astroid")){
				DestroyObject(2);
			}

			break;
		case "Player":
			
			breathingPieceAI = (BreathingPieceAI)transform.GetComponent("BreathingPieceAI");
			if(breathingPieceAI != null){
				breathingAI = breathingPieceAI.parent.GetComponent<BreathingAI>();
			}
			// A Kamakazi(Clone) or an asteroid dies on touching the player; destroyedByPlayer is
			// set so that an asteroid's death also shakes the camera.
			if(transform.name.Equals("Kamakazi(Clone)")){
				destroyedByPlayer = true;
				DestroyObject();
			}
			if(tag.Equals("Astroid")){
				destroyedByPlayer = true;
				DestroyObject(0);
			}
			if(transform.name.Substring(0, 1).Equals("e") && transform.name.Substring(0, 8).Equals("expanded")) {
				
				breathingAI.Reload(true,transform);
				breathingAI.PieceDestroyed();
				breathingPieceAI.PutBackInSpawnPool();
			}
			// Player damage applies for any tag whenever shipDamage is non-zero, whether or not
			// this object was destroyed above.
			if( stats != null && shipDamage != 0) {
                stats.DecreasePlayerHealth(shipDamage);
			}

			break;
			
		case "Wrecking":
			// The upgrade stage decides what a wrecking hit destroys. If both power-ups are
			// active, the Rammer stage wins because it is read last. A stage above 3 matches no
			// case and does nothing.
			var powerUpLvl = 0;
			if(powerUpController.WreckingBall()){
				powerUpLvl = GameSaveManager.instance.GetUpgradeStage(Upgrades.WreakingBall);
			}
			if(powerUpController.Rammer()){
				powerUpLvl = GameSaveManager.instance.GetUpgradeStage(Upgrades.Rammer);
			}
			switch(powerUpLvl){
			case 0:
				if(tag.Equals("Astroid")){
					DestroyObject(1);
				}
				break;
			case 1:
				if(tag.Equals("CommonEnemy")){
					DestroyObject();
				}
				if(tag.Equals("Astroid")){
					DestroyObject(1);
				}
				break;
			case 2:
				if(tag.Equals("CommonEnemy")){
					DestroyObject();
				}
				if(tag.Equals("Astroid")){
					DestroyObject(1);
				}
				if(tag.Equals("UncommonEnemy")){
					if(gameObject.name.Substring(gameObject.name.Length - 4).Equals("Head") 
					   || gameObject.name.Equals("beam")){
						
						twinAI = (TwinAI)transform.parent.gameObject.GetComponent("TwinAI");
						twinAI.DestroyTwin(gameObject);
					}
					DestroyObject();
				}
				break;
			case 3:
				if(tag.Equals("CommonEnemy")){
					DestroyObject();
				}
				if(tag.Equals("UncommonEnemy")){
					if(gameObject.name.Substring(gameObject.name.Length - 4).Equals("Head") 
					   || gameObject.name.Equals("beam")){
						
						twinAI = (TwinAI)transform.parent.gameObject.GetComponent("TwinAI");
						twinAI.DestroyTwin(gameObject);
					}
					DestroyObject();
				}
				if(tag.Equals("Astroid")){
					DestroyObject(1);
				}
				// A RareEnemy is only damaged, by 100 once per contact. With maxHP 250 it takes
				// three separate contacts and reaches -50 on the third.
				if(tag.Equals("RareEnemy")){
					if(!alreadyHit){
						currentHP -= 100;
						alreadyHit = true;
						if(currentHP < 1){
							BreathingPiceCollision();
						}
					}
				}
				break;
			}
			break;
		case "MegaBullet":
			megaBullet = (MegaBullet)other.GetComponent("MegaBullet");

			// Explode runs on every contact, but damage is applied only the first time this mega
			// bullet's instance id is seen.
			megaBullet.Explode ();
			var alreadyDamaged = false;
			if(explosions.ContainsKey(other.gameObject.GetInstanceID())){
				alreadyDamaged = true;

			}else{
				explosions.Add(other.gameObject.GetInstanceID(),other.gameObject);
			}
			if(!alreadyDamaged){
				currentHP -= megaBullet.bulletDamage;
				if(currentHP < 1){
					if(gameObject.name.Substring(gameObject.name.Length - 4).Equals("Head") 
					   || gameObject.name.Equals("beam")){
						
						twinAI = (TwinAI)transform.parent.gameObject.GetComponent("TwinAI");
						twinAI.DestroyTwin(gameObject);
					}
					BreathingPiceCollision();
				}
			}

			break;
            case "Bomb":
                bomb = other.GetComponent<Bomb>();
                // The death check runs on every bomb contact, even a repeated one, and kills go
                // straight to DestroyObject without twin or breathing routing.
                if (bomb != null && !BombCollisions.Contains(bomb.GetId()))
                {
                    BombCollisions.Add(bomb.GetId());
                    currentHP -= bomb.Damage;
                }
                if (currentHP <= 0)
                {
                    DestroyObject();
                }
                break;
		}
	}
	
	/// <summary>
	/// Routes a lethal hit by object name. Expanded breathing pieces reload their BreathingAI with
	/// this transform and return to the pool. Objects starting with Breathin reload without a
	/// transform and return through BreathingGuyHead. Everything else goes to DestroyObject.
	/// </summary>
	private void BreathingPiceCollision(){
		if(transform.name.Substring(0, 1).Equals("e") && transform.name.Substring(0, 8).Equals("expanded")) {
			breathingPieceAI = (BreathingPieceAI)transform.GetComponent("BreathingPieceAI");
			if(breathingPieceAI != null){
				breathingAI = breathingPieceAI.parent.GetComponent<BreathingAI>();
			}
			
			breathingAI.Reload(true,transform);
			breathingAI.PieceDestroyed();
			breathingPieceAI.PutBackInSpawnPool();
		}
		else if(transform.name.Substring(0, 1).Equals("B")){
			if(transform.name.Substring(0, 8).Equals("Breathin")){
				breathingPieceAI = (BreathingPieceAI)transform.GetComponent("BreathingPieceAI");
				if(breathingPieceAI != null){
					breathingAI = breathingPieceAI.parent.GetComponent<BreathingAI>();
				}
				breathingGuyHead = (BreathingGuyHead)transform.GetComponent("BreathingGuyHead");
				
				breathingAI.Reload(true);
				breathingAI.PieceDestroyed();
				breathingGuyHead.PutBackInSpawnPool();
			}
		}
		else{
			DestroyObject();
		}
	}
	
	/// <summary>
	/// Plays death effects, then removes the object. Asteroids call OnDead with sound 2 and shake
	/// the camera only when destroyedByPlayer is set; other objects shake whenever a ShakeCamera
	/// exists. ObjectTracker takes over removal when present; otherwise the object is deactivated,
	/// and OnEnable resets it on reuse.
	/// </summary>
	public void DestroyObject(){
		if(destroyOnZeroHealth){
			astroidController = (AstroidController)gameObject.GetComponent("AstroidController");
			if(astroidController != null){
				astroidController.OnDead(gameObject.transform.localScale, 2);
				if(destroyedByPlayer){
					shakeCamera.CameraShake();
				}
			}
			if (enemyShipParticleController != null) {
				enemyShipParticleController.OnDead();
			}
			if (enemyExplosion != null) {
				enemyExplosion.ExplosionSFX();
			}
			if(shakeCamera != null && astroidController == null){
				shakeCamera.CameraShake();
			}
			if(objectTracker != null){
				objectTracker.DestroyObject();
			}else{
				gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Same steps as DestroyObject(), but forwards the caller's sound effect index to
	/// AstroidController.OnDead; callers here pass 0, 1 or 2.
	/// </summary>
	public void DestroyObject(int soundEffect){
		
		if(destroyOnZeroHealth){
			AstroidController astroidController = (AstroidController)gameObject.GetComponent("AstroidController");
			if(astroidController != null){
				astroidController.OnDead(gameObject.transform.localScale, soundEffect);
				if(destroyedByPlayer){
					shakeCamera.CameraShake();
				}
			}
			if (enemyShipParticleController != null) {
				enemyShipParticleController.OnDead();
			}
			if (enemyExplosion != null) {
				enemyExplosion.ExplosionSFX();
			}
			if(shakeCamera != null && astroidController == null){
				shakeCamera.CameraShake();
			}
			if(objectTracker != null){
				objectTracker.DestroyObject();
			}else{
				gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Example: 1 of 4 HP gives 0.25. Overkill makes the result negative, and a maxHP of 0 gives a
	/// float infinity or NaN rather than an exception.
	/// </summary>
	public float GetHealthPercent(){
		return ((float)currentHP/(float)maxHP);
	}

    public int GetCurrentHealth()
    {
        return currentHP;
    }
}
