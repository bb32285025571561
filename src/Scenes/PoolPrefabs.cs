using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The pool's prefab templates, named as the scripts ask SpawnPool for them (Get and GetParticle
/// lower-case the names): asteroids and wall rocks, pickups and power-ups, bullets and bombs, the
/// effects, and (PoolEnemies) the enemies and bosses. Also gives the spawners on the GameController
/// the prefabs whose names they pass on. Templates sit far off screen, because a pooled copy starts
/// where its template is and SpawnableGameObject.MakeAwake skips a copy that is on screen.
/// </summary>
public static class PoolPrefabs
{
	static List<ObjectToPool> spawnables;
	static List<ObjectToPool> particles;

	public static void Build(SpawnPool spawnPool)
	{
		spawnables = new List<ObjectToPool>();
		particles = new List<ObjectToPool>();

		// ---- effects ----
		GameObject explosion = Explosion("Explosion", 24);
		GameObject debris = AstroidDebris();
		GameObject pickupEffect = PickupEffect();
		GameObject bulletHit = BulletHit();
		GameObject coin = Particle(Picture("Coin", null), 40);
		// The ship's pieces (ShipExplosions: piece names, its own name at the end) and its hull
		// layers (OnDisableParticle, by layer name).
		foreach (string piece in new string[] { "ShipPiece75", "ShipPiece50", "ShipPiece25" })
			Particle(ShipPiece(piece), 2);
		Explosion("ShipExplosion", 1);
		foreach (string layer in new string[] { "HullBottom", "HullMiddleBottom", "HullMiddleTop", "HullTop" })
			for (int i = 0; i < 4; i++)
				Particle(ShipPiece(layer + i), 2);

		// ---- asteroids (tutorial: Astroid_0) and wall rocks ----
		// Amounts cover the cells GridController keeps awake (a 40 unit reach) at full speed.
		GameObject[] small = { Pool(Astroid("Astroid_0", 0.6f, 1, 2, debris), 200), Pool(Astroid("Astroid_1", 0.7f, 1, 2, debris), 200), Pool(Astroid("Astroid_2", 0.5f, 1, 2, debris), 200) };
		GameObject[] medium = { Pool(Astroid("Astroid_3", 1.2f, 3, 5, debris), 100) };
		GameObject[] big = { Pool(Astroid("Astroid_4", 2, 6, 10, debris), 20) };
		GameObject[] walls = { Pool(Astroid("WallAstroid", 1, 8, 5, debris), 200) };

		// The turret's death effect blows up the rock it stood on.
		GameObject turretExplosion = Explosion("TurretExplosion", 6);
		TurretParticleEffect rock = turretExplosion.AddComponent<TurretParticleEffect>();
		rock.astroid = medium[0];
		rock.spawnPosition = GameScenes.Make("RockPosition", turretExplosion, 0, 0).transform;

		// ---- pickups ----
		GameObject arrow = Picture("Arrow", null);
		AudioClip pickUp = Host.NewClip("PickUp", 0.3f);

		GameObject junkMoney = Pickup("JunkMoney", arrow, true);
		MoneyPickUp money = junkMoney.AddComponent<MoneyPickUp>();
		money.amount = 1;
		money.moneyPices = new GameObject[] { coin };
		money.pickUpSfx = pickUp;
		money.objectTracker = junkMoney.GetComponent<ObjectTracker>();
		Pool(junkMoney, 60);

		GameObject increaseHealth = Pickup("IncreaseHealth", arrow, false);
		increaseHealth.AddComponent<ParticleController>().particles = pickupEffect;
		HealthIncrease health = increaseHealth.AddComponent<HealthIncrease>();
		// Above 10, so PowerUpController takes it as health, not as a power-up number.
		health.healthIncrease = 20;
		health.pickUpSfx = pickUp;
		health.objectTracker = increaseHealth.GetComponent<ObjectTracker>();
		Pool(increaseHealth, 60);

		// PowerUpController's numbers: 0 piercing, 2 stealth, 3 wrecking ball, 4 rammer, 5 double shot.
		string[] powerUps = { "everlastpowerup", "stealthpowerup", "ballnchainepowerup", "RammerPowerup", "doubleshotpowerup" };
		int[] powerUpInts = { 0, 2, 3, 4, 5 };
		for (int i = 0; i < powerUps.Length; i++)
		{
			GameObject prefab = Prefab(powerUps[i], "Untagged", null);
			Circle(prefab, 0.4f, false);
			Tracked(prefab);
			prefab.AddComponent<ParticleController>().particles = pickupEffect;
			PowerUp powerUp = prefab.AddComponent<PowerUp>();
			powerUp.powerUpInt = powerUpInts[i];
			powerUp.pickUpSfx = pickUp;
			powerUp.objectTracker = prefab.GetComponent<ObjectTracker>();
			Pool(prefab, 18);
		}

		GameObject hintPrefab = Prefab("Hint", "Untagged", null);
		Hint hint = hintPrefab.AddComponent<Hint>();
		hint.text = GameScenes.Text("HintText", hintPrefab, 0, -0.8f, "");
		hint.mobileString = "Hold the mouse button to shoot where you point";
		Pool(hintPrefab, 1);

		// ---- bullets and bombs ----
		Pool(Bullet("Bullet"), 80);
		Pool(Bullet("DoubleBullet"), 80);
		Pool(Bullet("PiercingBullet"), 40);
		// On the Default layer: the ship ignores the Bullet layer. Its Health (before the
		// BulletController, which ends the shot) hurts the ship and lets the player shoot it down.
		GameObject enemyBullet = Prefab("EnemyBullet", "EnemyBullet", null);
		Health bulletHealth = enemyBullet.AddComponent<Health>();
		bulletHealth.maxHP = 1;
		bulletHealth.shipDamage = 5;
		enemyBullet.AddComponent<ParticleController>().particles = bulletHit;
		Shot(enemyBullet);
		Pool(enemyBullet, 40);

		GameObject megaBulletPrefab = Prefab("Mega Bullet", "MegaBullet", "Bullet");
		Circle(megaBulletPrefab, 0.5f, true);
		Body(megaBulletPrefab);
		MegaBullet megaBullet = megaBulletPrefab.AddComponent<MegaBullet>();
		megaBullet.megaBulletSize = 1.5f;
		megaBullet.bombSize = 4;
		megaBullet.timerLength = 1;
		megaBullet.m_ScaleFactor = 1.2f;
		megaBullet.bulletDamage = 5;
		megaBullet.doughnut = new Sprite();
		megaBullet.rego = new Sprite();
		megaBullet.doughnutBomb = new Sprite();
		megaBullet.regoBomb = new Sprite();
		megaBullet.sfxController = Sound(megaBulletPrefab);
		megaBullet.atomicBomb = Host.NewClip("AtomicBomb", 1);
		megaBulletPrefab.AddComponent<PauseRigidBody>();
		Pool(megaBulletPrefab, 6);

		GameObject atomicBomb = Prefab("Atomic Bomb", "Bomb", "Bullet");
		Circle(atomicBomb, 0.5f, true);
		Body(atomicBomb);
		EmpExplosion emp = atomicBomb.AddComponent<EmpExplosion>();
		emp.m_ScaleFactor = 20;
		emp.acceleration = 1;
		atomicBomb.AddComponent<Bomb>().Damage = 10;
		Pool(atomicBomb, 2);

		// ---- enemies and bosses ----
		GameObject breathingGuyExplosion = Explosion("BreathingGuyExplosion", 1);
		breathingGuyExplosion.AddComponent<BreathingGuyBomb>();
		PoolEnemies.Build(explosion, turretExplosion, breathingGuyExplosion, arrow);

		spawnPool.spawnableGameObject = spawnables.ToArray();
		spawnPool.particleEffects = particles.ToArray();

		NormalSpawnScript normalSpawnScript = spawnPool.GetComponent<NormalSpawnScript>();
		normalSpawnScript.SmallAstroids = small;
		normalSpawnScript.MedAstroids = medium;
		normalSpawnScript.BigAstroids = big;
		normalSpawnScript.junk = new GameObject[] { increaseHealth };
		normalSpawnScript.junkMoney = new GameObject[] { junkMoney };
		spawnPool.GetComponent<SectorBoarders>().boarder = walls;
	}

	// ---- the pool ----

	public static GameObject Pool(GameObject prefab, int amount)
	{
		spawnables.Add(new ObjectToPool { gameObject = prefab, amount = amount });
		return prefab;
	}

	static GameObject Particle(GameObject prefab, int amount)
	{
		particles.Add(new ObjectToPool { gameObject = prefab, amount = amount });
		return prefab;
	}

	// ---- parts ----

	/// <summary>
	/// A template showing a blank sprite, far off screen.
	/// </summary>
	public static GameObject Prefab(string name, string tag, string layer)
	{
		GameObject prefab = Picture(name, null);
		prefab.tag = tag;
		if (layer != null)
			prefab.layer = LayerMask.NameToLayer(layer);
		return prefab;
	}

	/// <summary>
	/// A blank sprite: a template of its own when parent is null, else a part of one.
	/// </summary>
	public static GameObject Picture(string name, GameObject parent, float x = 0, float y = 0)
	{
		if (parent != null)
			return GameScenes.Picture(name, parent, x, y).gameObject;
		GameObject prefab = Template(name);
		prefab.AddComponent<SpriteRenderer>().sprite = new Sprite();
		return prefab;
	}

	/// <summary>
	/// An empty template, far off screen.
	/// </summary>
	static GameObject Template(string name)
	{
		GameObject prefab = Host.NewPrefab(name);
		prefab.transform.position = new Vector3(-10000, -10000, 0);
		return prefab;
	}

	public static Rigidbody2D Body(GameObject go)
	{
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		body.gravityScale = 0;
		return body;
	}

	public static CircleCollider2D Circle(GameObject go, float radius, bool trigger)
	{
		CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
		circle.radius = radius;
		circle.isTrigger = trigger;
		return circle;
	}

	/// <summary>
	/// An AudioSource with the SFXController that keeps it at the saved effects volume.
	/// </summary>
	public static SFXController Sound(GameObject go)
	{
		go.AddComponent<AudioSource>();
		return go.AddComponent<SFXController>();
	}

	/// <summary>
	/// What a grid record needs: the tracker it is pointed at and the on-screen check.
	/// </summary>
	public static void Tracked(GameObject go)
	{
		go.AddComponent<ObjectTracker>();
		go.AddComponent<OnEnableScript>();
	}

	static GameObject Astroid(string name, float scale, int hp, float shipDamage, GameObject debris)
	{
		GameObject astroid = Prefab(name, "Astroid", "Astroid");
		astroid.transform.localScale = new Vector3(scale, scale, 1);
		Circle(astroid, 0.5f, false);
		Health health = astroid.AddComponent<Health>();
		health.maxHP = hp;
		health.shipDamage = shipDamage;
		astroid.AddComponent<AstroidController>().particles = debris;
		astroid.AddComponent<ShakeCamera>();
		Tracked(astroid);
		return astroid;
	}

	/// <summary>
	/// Money and health junk: pulled in by their magnet, pointed at by the junk radar.
	/// </summary>
	static GameObject Pickup(string name, GameObject arrow, bool money)
	{
		GameObject pickup = Prefab(name, "Untagged", null);
		Circle(pickup, 0.4f, false);
		Body(pickup);
		Tracked(pickup);
		pickup.AddComponent<PauseRigidBody>();
		Magnet magnet = pickup.AddComponent<Magnet>();
		magnet.money = money;
		magnet.distanceNeeded = 10;
		magnet.forwardSpeed = 20;
		magnet.maxSpeed = 10;
		JunkRadarNotification radar = pickup.AddComponent<JunkRadarNotification>();
		radar.target = arrow;
		radar.distance = 60;
		return pickup;
	}

	static GameObject Bullet(string name)
	{
		GameObject bullet = Prefab(name, "Bullet", "Bullet");
		Shot(bullet);
		return bullet;
	}

	static void Shot(GameObject bullet)
	{
		BoxCollider2D box = bullet.AddComponent<BoxCollider2D>();
		box.size = new Vector2(0.2f, 0.4f);
		box.isTrigger = true;
		Body(bullet);
		bullet.AddComponent<BulletController>().bulletDamage = 1;
		bullet.AddComponent<PauseRigidBody>();
	}

	// ---- effects ----

	/// <summary>
	/// Pieces pushed along the dying object's motion and a centre light, fading out.
	/// </summary>
	static GameObject Explosion(string name, int amount)
	{
		GameObject prefab = Template(name);
		ExplosionParticleEffect effect = prefab.AddComponent<ExplosionParticleEffect>();
		effect.fadeScalar = 1;
		effect.particles = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			effect.particles[i] = Picture("Piece" + i, prefab, i % 2 == 0 ? -0.2f : 0.2f, i < 2 ? -0.2f : 0.2f);
			Body(effect.particles[i]);
		}
		GameObject centerLight = Picture("CenterLight", prefab);
		Body(centerLight);
		effect.centerLight = new GameObject[] { centerLight };
		return Particle(prefab, amount);
	}

	static GameObject AstroidDebris()
	{
		GameObject prefab = Template("AstroidDebris");
		prefab.AddComponent<ParticleSystem>();
		prefab.AddComponent<AudioSource>();
		GameScenes.Make("Dust", prefab, 0, 0).AddComponent<ParticleSystem>();
		AstroidParticleController sounds = prefab.AddComponent<AstroidParticleController>();
		sounds.wbAstroid1 = Host.NewClip("WreckingAstroid1", 0.5f);
		sounds.wbAstroid2 = Host.NewClip("WreckingAstroid2", 0.5f);
		sounds.wbAstroid3 = Host.NewClip("WreckingAstroid3", 0.5f);
		sounds.wbAstroid4 = Host.NewClip("WreckingAstroid4", 0.5f);
		sounds.wbAstroid5 = Host.NewClip("WreckingAstroid5", 0.5f);
		sounds.shipAstroid1 = Host.NewClip("ShipAstroid1", 0.5f);
		sounds.shipAstroid2 = Host.NewClip("ShipAstroid2", 0.5f);
		sounds.explosionAstroid1 = Host.NewClip("ExplosionAstroid1", 0.5f);
		sounds.explosionAstroid2 = Host.NewClip("ExplosionAstroid2", 0.5f);
		sounds.explosionAstroid3 = Host.NewClip("ExplosionAstroid3", 0.5f);
		sounds.explosionAstroid4 = Host.NewClip("ExplosionAstroid4", 0.5f);
		return Particle(prefab, 150);
	}

	/// <summary>
	/// Sparks that burst out and gather at the ship, with the pickup sound.
	/// </summary>
	static GameObject PickupEffect()
	{
		GameObject prefab = Template("PickupEffect");
		prefab.AddComponent<AudioSource>().clip = Host.NewClip("PickupSparkle", 0.5f);
		ParticleEffect effect = prefab.AddComponent<ParticleEffect>();
		prefab.AddComponent<ParticleEffectSFX>();
		effect.particles = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			effect.particles[i] = Picture("Spark" + i, prefab);
			Body(effect.particles[i]);
			effect.particles[i].AddComponent<ParticleSystem>();
		}
		return Particle(prefab, 10);
	}

	static GameObject BulletHit()
	{
		GameObject prefab = Template("BulletHit");
		BulletParticle effect = prefab.AddComponent<BulletParticle>();
		effect.particles = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			effect.particles[i] = Picture("Spark" + i, prefab);
			Body(effect.particles[i]);
		}
		return Particle(prefab, 10);
	}

	static GameObject ShipPiece(string name)
	{
		GameObject piece = Picture(name, null);
		Body(piece);
		piece.AddComponent<ShipPiece>();
		return piece;
	}
}
