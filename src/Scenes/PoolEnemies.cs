using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The pool's enemies (the names of the sector tables and the tutorial) and the two bosses of
/// BossSpawner, with the parts and inspector values their scripts read. Part order matters:
/// Instantiate runs Awake and OnEnable part by part in creation order.
/// </summary>
public static class PoolEnemies
{
	static GameObject explosion;
	static GameObject arrow;
	static AudioClip explosionSound;

	public static void Build(GameObject explosionEffect, GameObject turretExplosion, GameObject breathingGuyExplosion, GameObject enemyArrow)
	{
		explosion = explosionEffect;
		arrow = enemyArrow;
		explosionSound = Host.NewClip("EnemyExplosion", 1);

		// ---- Kamakazi: rams the ship (Health destroys "Kamakazi(Clone)" on contact) ----
		GameObject kamakazi = Hostile("Kamakazi", "CommonEnemy", Enemy.Kamakazi, 2, 10, explosion);
		PoolPrefabs.Circle(kamakazi, 0.4f, false);
		PoolPrefabs.Body(kamakazi);
		kamakazi.AddComponent<PauseRigidBody>();
		KamakaziAI kamakaziAI = kamakazi.AddComponent<KamakaziAI>();
		kamakaziAI.frontOfShip = GameScenes.Make("FrontOfShip", kamakazi, 0, 0.5f);
		kamakaziAI.middleStart = GameScenes.Make("MiddleStart", kamakazi, 0, 0).transform;
		kamakaziAI.shipRange = 10;
		kamakaziAI.speed = 10;
		kamakaziAI.maxSpeed = 6;
		PoolPrefabs.Pool(kamakazi, 40);

		// ---- Turret: its head aims and shoots from the muzzle; the muzzle sits 120 degrees round
		// from the head's x axis, the offset Turret turns the head by ----
		GameObject turret = Hostile("Turret", "CommonEnemy", Enemy.Turret, 5, 5, turretExplosion);
		PoolPrefabs.Circle(turret, 0.6f, false);
		Turret turretAI = turret.AddComponent<Turret>();
		turretAI.body = PoolPrefabs.Picture("Body", turret);
		turretAI.mid = PoolPrefabs.Picture("Mid", turret, 0, 0.1f);
		turretAI.head = PoolPrefabs.Picture("Head", turretAI.mid, 0, 0.1f);
		turretAI.bulletSpawnPoint = GameScenes.Make("BulletSpawnPoint", turretAI.head, -0.6f, 1.04f).transform;
		turretAI.shipRange = 10;
		turretAI.bulletForce = 300;
		turretAI.bulletRate = 1.5f;
		turretAI.turretSfx = Host.NewClip("TurretShot", 0.3f);
		turret.AddComponent<HealthExplosion>().healthExplosion = PoolPrefabs.Picture("HealthExplosion", turret);
		PoolPrefabs.Pool(turret, 40);

		// ---- FlyTrap: the jaw parts take the hits; the trap is gone once all four are ----
		GameObject flyTrap = Hostile("FlyTrap", "CommonEnemy", Enemy.FlyTrap, 0, 0, null);
		FlyTrapController flyTrapController = flyTrap.AddComponent<FlyTrapController>();
		flyTrapController.rightClap = Jaw("RightClap", flyTrap, 0.4f, 0.3f);
		flyTrapController.leftClap = Jaw("LeftClap", flyTrap, -0.4f, 0.3f);
		flyTrapController.rightTeeth = Jaw("RightTeeth", flyTrap, 0.3f, 0.6f);
		flyTrapController.leftTeeth = Jaw("LeftTeeth", flyTrap, -0.3f, 0.6f);
		flyTrapController.toung = PoolPrefabs.Picture("Toung", flyTrap);
		flyTrapController.lightToung = PoolPrefabs.Picture("LightToung", flyTrap, 0, 1);
		flyTrapController.topToung = GameScenes.Make("TopToung", flyTrap, 0, 1).transform;
		flyTrapController.bottomToung = GameScenes.Make("BottomToung", flyTrap, 0, 0).transform;
		flyTrapController.shipRange = 5;
		flyTrapController.reelIn = Host.NewClip("ReelIn", 1);
		PoolPrefabs.Pool(flyTrap, 30);

		// ---- Arbalest: steers at the ship and shoots from its nose ----
		GameObject arbalest = Hostile("Arbalest", "CommonEnemy", Enemy.Arbalest, 4, 10, explosion);
		PoolPrefabs.Circle(arbalest, 0.5f, false);
		PoolPrefabs.Body(arbalest);
		arbalest.AddComponent<PauseRigidBody>();
		arbalest.AddComponent<Animator>();
		ArbalestAI arbalestAI = arbalest.AddComponent<ArbalestAI>();
		arbalestAI.frontOfShip = GameScenes.Make("FrontOfShip", arbalest, 0, 0.6f);
		arbalestAI.middleStart = GameScenes.Make("MiddleStart", arbalest, 0, 0).transform;
		arbalestAI.bulletDirection = GameScenes.Make("BulletDirection", arbalest, 0, 1.2f).transform;
		arbalestAI.shipRange = 14;
		arbalestAI.shootRange = 10;
		arbalestAI.bulletForce = 300;
		arbalestAI.bulletRate = 1.5f;
		arbalestAI.acceleration = 200;
		arbalestAI.maxSpeed = 3;
		arbalestAI.shootingSfx = Host.NewClip("ArbalestShot", 0.3f);
		PoolPrefabs.Pool(arbalest, 20);

		// ---- Gyre: a spinning trigger that rushes the ship ----
		GameObject gyre = Hostile("Gyre", "UncommonEnemy", Enemy.Gyre, 6, 15, explosion);
		PoolPrefabs.Circle(gyre, 0.6f, true);
		PoolPrefabs.Body(gyre);
		gyre.AddComponent<PauseRigidBody>();
		GyreAI gyreAI = gyre.AddComponent<GyreAI>();
		gyreAI.gyreSprite = gyre.GetComponent<SpriteRenderer>();
		gyreAI.gyreSound1 = Host.NewClip("Gyre1", 1);
		gyreAI.gyreSound2 = Host.NewClip("Gyre2", 1);
		gyreAI.shipRange = 12;
		gyreAI.forwardSpeed = 10;
		gyreAI.shipToClamp = 2;
		gyreAI.shipAwayClamp = 6;
		PoolPrefabs.Pool(gyre, 30);

		TwinHead();
		DragonSnake();
		BreathingGuy(breathingGuyExplosion);
	}

	/// <summary>
	/// A tracked enemy with its off-screen arrow and first-sighting check; with hp above 0 it also
	/// takes hits itself (Health, death effect, explosion sound, camera shake).
	/// </summary>
	static GameObject Hostile(string name, string tag, Enemy kind, int hp, float shipDamage, GameObject deathEffect)
	{
		GameObject enemy = PoolPrefabs.Prefab(name, tag, null);
		if (hp > 0)
			Damage(enemy, hp, shipDamage, deathEffect);
		PoolPrefabs.Tracked(enemy);
		Notices(enemy, kind);
		return enemy;
	}

	static void Notices(GameObject enemy, Enemy kind)
	{
		EnemyNotification notification = enemy.AddComponent<EnemyNotification>();
		notification.target = arrow;
		notification.distance = 60;
		enemy.AddComponent<NewEmenyFound>().enemyNumber = (int)kind;
	}

	static Health Damage(GameObject part, int hp, float shipDamage, GameObject deathEffect)
	{
		Health health = part.AddComponent<Health>();
		health.maxHP = hp;
		health.shipDamage = shipDamage;
		part.AddComponent<ParticleController>().particles = deathEffect;
		part.AddComponent<ShakeCamera>();
		if (part.GetComponent<SFXController>() == null)
			PoolPrefabs.Sound(part);
		part.AddComponent<EnemyExplosion>().enemyExplosion = explosionSound;
		return health;
	}

	static GameObject Jaw(string name, GameObject flyTrap, float x, float y)
	{
		GameObject jaw = PoolPrefabs.Picture(name, flyTrap, x, y);
		jaw.tag = "CommonEnemy";
		PoolPrefabs.Circle(jaw, 0.3f, false);
		Damage(jaw, 2, 5, explosion);
		return jaw;
	}

	/// <summary>
	/// Two heads that split, turn to face each other and join with a beam, then charge. Part names
	/// matter to Health and TwinCollision: "...Head" and "beam" belong to the TwinAI above them.
	/// </summary>
	static void TwinHead()
	{
		GameObject twin = PoolPrefabs.Prefab("TwinHead", "UncommonEnemy", null);
		PoolPrefabs.Body(twin);
		twin.AddComponent<AudioSource>();
		PoolPrefabs.Tracked(twin);
		Notices(twin, Enemy.TwinHead);
		twin.AddComponent<PauseRigidBody>();

		TwinAI twinAI = twin.AddComponent<TwinAI>();
		twinAI.objectTracker = twin.GetComponent<ObjectTracker>();
		twinAI.center = GameScenes.Make("Center", twin, 0, 0);
		twinAI.right = GameScenes.Make("Right", twin, 0.7f, 0);
		twinAI.left = GameScenes.Make("Left", twin, -0.7f, 0);
		twinAI.topHead = TwinPart("TopHead", twin, 0.6f, 4, 10);
		twinAI.bottomHead = TwinPart("BottomHead", twin, -0.6f, 4, 10);
		twinAI.twinBeam = TwinPart("beam", twin, 0, 6, 15);
		twinAI.twinBeam.GetComponent<CircleCollider2D>().radius = 0.2f;
		twinAI.topOfBeam = GameScenes.Make("TopOfBeam", twinAI.twinBeam, 0, 0.5f);
		twinAI.bottomOfBeam = GameScenes.Make("BottomOfBeam", twinAI.twinBeam, 0, -0.5f);
		twinAI.twinBeam.SetActive(false);
		twinAI.shipRange = 12;
		twinAI.turningDistance = 4;
		twinAI.shipTorqueClamp = 3;
		twinAI.shipHeadTorqueClamp = 3;
		twinAI.shipSpeedClamp = 4;
		twinAI.doubleSpeedClamp = 3;
		twinAI.shipHeadTorque = 100;
		twinAI.forwardSpeed = 5;
		twinAI.forwardHeadSpeed = 10;
		twinAI.beamSound = Host.NewClip("Beam", 1);

		TwinHeadAI top = twinAI.topHead.GetComponent<TwinHeadAI>();
		TwinHeadAI bottom = twinAI.bottomHead.GetComponent<TwinHeadAI>();
		top.head = TwinHeadAI.Head.topHead;
		bottom.head = TwinHeadAI.Head.bottomHead;
		// At rest the top head looks up (0 degrees) and the bottom one down (180 degrees); facing,
		// each looks at the other. TwinAI's OnEnable resets the heads before their own Awake runs,
		// so these are the values it finds.
		top.beginningAngle = Quaternion.identity;
		top.facingAngle = Quaternion.Euler(0, 0, 180);
		bottom.beginningAngle = Quaternion.Euler(0, 0, 180);
		bottom.facingAngle = Quaternion.identity;
		twinAI.bottomHead.transform.localRotation = bottom.beginningAngle;
		top.oppositeHead = twinAI.bottomHead;
		bottom.oppositeHead = twinAI.topHead;
		top.oppositeHeadScript = bottom;
		bottom.oppositeHeadScript = top;
		twinAI.BeamTop = top.front.transform;
		twinAI.BeamBottom = bottom.front.transform;

		Collider2D topCollider = twinAI.topHead.GetComponent<Collider2D>();
		Collider2D bottomCollider = twinAI.bottomHead.GetComponent<Collider2D>();
		Collider2D beamCollider = twinAI.twinBeam.GetComponent<Collider2D>();
		twinAI.topCollision = Collision(twinAI.topHead, twinAI, bottomCollider, beamCollider);
		twinAI.bottomCollision = Collision(twinAI.bottomHead, twinAI, topCollider, beamCollider);
		twinAI.beamCollision = Collision(twinAI.twinBeam, twinAI, topCollider, bottomCollider);
		PoolPrefabs.Pool(twin, 20);
	}

	static GameObject TwinPart(string name, GameObject twin, float y, int hp, float shipDamage)
	{
		GameObject part = PoolPrefabs.Picture(name, twin, 0, y);
		part.tag = "UncommonEnemy";
		PoolPrefabs.Circle(part, 0.4f, true);
		Damage(part, hp, shipDamage, explosion);
		if (name != "beam")
		{
			PoolPrefabs.Body(part);
			TwinHeadAI headAI = part.AddComponent<TwinHeadAI>();
			headAI.front = GameScenes.Make("Front", part, 0, 0.5f);
			headAI.back = GameScenes.Make("Back", part, 0, -0.5f);
			headAI.defaultTimeToMove = 6;
			headAI.timeToMove = 5;
			headAI.tooFar = 8;
		}
		return part;
	}

	static TwinCollision Collision(GameObject part, TwinAI twinAI, Collider2D otherHead, Collider2D beam)
	{
		TwinCollision collision = part.AddComponent<TwinCollision>();
		collision.twinScript = twinAI;
		collision.otherHead = otherHead;
		collision.beam = beam;
		return collision;
	}

	/// <summary>
	/// The snake: a head (parts[0]) pushed at the player and body parts dragged after it, all under
	/// a root that BossSpawner moves. Each part carries an armour plate that takes the hits; three
	/// PartDamageManagers (head, mid, tail) pool the plates' damage and knock plates off, and the
	/// snake dies once all three have lost theirs.
	/// </summary>
	static void DragonSnake()
	{
		GameObject snake = Boss("DragonSnake", Enemy.DragonSnake);
		GameObject[] parts = new GameObject[8];
		List<GameObject> plates = new List<GameObject>();
		for (int i = 0; i < parts.Length; i++)
		{
			parts[i] = PoolPrefabs.Picture(i == 0 ? "SnakeFront" : i == parts.Length - 1 ? "SnakeTail" : "SnakeBody" + i, snake, 0, -0.8f * i);
			parts[i].tag = "RareEnemy";
			PoolPrefabs.Body(parts[i]);
			parts[i].AddComponent<ParticleController>().particles = explosion;
			GameObject plate = PoolPrefabs.Picture("Plate", parts[i]);
			plate.tag = "RareEnemy";
			PoolPrefabs.Circle(plate, 0.45f, true);
			Health health = plate.AddComponent<Health>();
			health.maxHP = 10;
			health.shipDamage = 10;
			health.destroyOnZeroHealth = false;
			plate.AddComponent<ParticleController>().particles = explosion;
			plates.Add(plate);
			if (i > 0)
			{
				SnakeBodyController body = parts[i].AddComponent<SnakeBodyController>();
				body.follow = parts[i - 1].transform;
				body.distance = 1.5f;
			}
		}
		GameObject head = parts[0];
		head.AddComponent<PauseRigidBody>();
		DragonSnakeController controller = head.AddComponent<DragonSnakeController>();
		controller.parent = snake;
		controller.allParts = parts;
		controller.healthParts = plates;
		controller.parts = new Transform[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			controller.parts[i] = parts[i].transform;
		controller.headTop = GameScenes.Make("HeadTop", head, 0, 0.5f).transform;
		controller.maxSpeed = 5;
		controller.head = Manager(head, plates.GetRange(0, 3));
		controller.mid = Manager(parts[3], plates.GetRange(3, 3));
		controller.tail = Manager(parts[7], plates.GetRange(6, 2));
		DragonSnakeSFX sfx = head.AddComponent<DragonSnakeSFX>();
		PoolPrefabs.Sound(head);
		sfx.spriteRenderer = head.GetComponent<SpriteRenderer>();
		sfx.dragonSFX = new AudioClip[] { Host.NewClip("Dragon1", 1), Host.NewClip("Dragon2", 1) };
		Notices(head, Enemy.DragonSnake);
		PoolPrefabs.Pool(snake, 1);
	}

	static PartDamageManager Manager(GameObject part, List<GameObject> plates)
	{
		PartDamageManager manager = part.AddComponent<PartDamageManager>();
		manager.maxHealth = 12;
		manager.deadPart = PoolPrefabs.Picture("DeadPart", part);
		manager.explosion = PoolPrefabs.Picture("Damage", part).transform;
		manager.healthPart = plates.ConvertAll(plate => plate.GetComponent<Health>());
		return manager;
	}

	/// <summary>
	/// The breathing boss: 20 pieces in a ring that pulse round the centre and are fired one at a
	/// time through the side and front cannons (a pooled "expanded" copy then chases the ship), and
	/// the core last, which carries the BreathingGuyHead. The boss goes when 20 pieces are
	/// destroyed, in the core's death effect, whose BreathingGuyBomb sets off a Mega Bullet bomb
	/// (from its second enable on: the first is the pool's); the kill counts when the core is one
	/// of the 20.
	/// </summary>
	static void BreathingGuy(GameObject deathEffect)
	{
		GameObject boss = Boss("BreathingGuy", Enemy.BreathingGuy);
		PoolPrefabs.Body(boss);
		boss.AddComponent<PauseRigidBody>();
		Notices(boss, Enemy.BreathingGuy);
		BreathingAI breathingAI = boss.AddComponent<BreathingAI>();
		breathingAI.center = GameScenes.Make("Center", boss, 0, 0);
		breathingAI.front = GameScenes.Make("Front", boss, 0, 2.5f);
		breathingAI.rotateAround = GameScenes.Make("RotateAround", boss, 0, 0);
		breathingAI.leftCannon = GameScenes.Make("LeftCannon", boss, -1.5f, 1);
		breathingAI.rightCannon = GameScenes.Make("RightCannon", boss, 1.5f, 1);
		breathingAI.frontLeftCannon = GameScenes.Make("FrontLeftCannon", boss, -1, 2.5f);
		breathingAI.frontRightCannon = GameScenes.Make("FrontRightCannon", boss, 1, 2.5f);
		breathingAI.raycastObjects = new GameObject[] { GameScenes.Make("RayLeft", boss, -0.8f, 2.2f), GameScenes.Make("RayRight", boss, 0.8f, 2.2f) };
		breathingAI.breathingSpeed = 1;
		breathingAI.breathingSpeedClamp = 1;
		breathingAI.distanceOfBreath = 1.5f;
		breathingAI.pieceFowardClamp = 5;
		breathingAI.pieceFowardSpeed = 10;
		breathingAI.shipRange = 20;
		breathingAI.forwardSpeed = 5;
		breathingAI.shipSpeedForwardClamp = 3;
		breathingAI.turnSpeed = 45;
		breathingAI.shipTorqueClamp = 2;
		breathingAI.shootingRange = 15;
		breathingAI.stoppingRange = 6;

		breathingAI.pieces = new GameObject[21];
		for (int i = 0; i < 20; i++)
		{
			float angle = i * 18 * Mathf.Deg2Rad;
			breathingAI.pieces[i] = PoolPrefabs.Picture("expanded", boss, 1.5f * Mathf.Cos(angle), 1.5f * Mathf.Sin(angle));
			Piece(breathingAI.pieces[i], 0.3f, 3, 10, breathingAI.center, boss);
		}
		GameObject core = PoolPrefabs.Picture("BreathingGuyCore", boss, 0, 0.3f);
		BreathingPieceAI coreAI = Piece(core, 0.6f, 20, 20, breathingAI.center, boss);
		coreAI.particleController.particles = deathEffect;
		coreAI.followingPlayer = false;
		coreAI.distanceOfBreath = 1.5f;
		BreathingGuyHead guyHead = core.AddComponent<BreathingGuyHead>();
		guyHead.parent = boss;
		guyHead.front = GameScenes.Make("Front", core, 0, 0.6f).transform;
		guyHead.forwardSpeed = 10;
		guyHead.forwardClamp = 5;
		breathingAI.pieces[20] = core;
		breathingAI.healthParts = new List<GameObject>(breathingAI.pieces);
		PoolPrefabs.Pool(boss, 1);

		// A fired piece: CreateDuplicate takes a copy by the piece's name and sets its centre,
		// parent and player (the centre here only serves the copy's first OnEnable in the pool).
		GameObject fired = PoolPrefabs.Prefab("expanded", "RareEnemy", null);
		Piece(fired, 0.3f, 3, 10, fired, null);
		PoolPrefabs.Pool(fired, 4);

		// Taken only by BreathingGuyHead.CreateDuplicate, which sets its parent and player.
		GameObject loneHead = PoolPrefabs.Prefab("BreathingGuyHead", "RareEnemy", null);
		PoolPrefabs.Circle(loneHead, 0.6f, true);
		Health loneHealth = loneHead.AddComponent<Health>();
		loneHealth.maxHP = 20;
		loneHealth.shipDamage = 20;
		BreathingGuyHead lone = loneHead.AddComponent<BreathingGuyHead>();
		lone.front = GameScenes.Make("Front", loneHead, 0, 0.6f).transform;
		lone.forwardSpeed = 10;
		lone.forwardClamp = 5;
		PoolPrefabs.Pool(loneHead, 1);
	}

	static BreathingPieceAI Piece(GameObject piece, float radius, int hp, float shipDamage, GameObject center, GameObject parent)
	{
		piece.tag = "RareEnemy";
		PoolPrefabs.Circle(piece, radius, false);
		Health health = piece.AddComponent<Health>();
		health.maxHP = hp;
		health.shipDamage = shipDamage;
		BreathingPieceAI pieceAI = piece.AddComponent<BreathingPieceAI>();
		pieceAI.particleController = piece.AddComponent<ParticleController>();
		pieceAI.particleController.particles = explosion;
		pieceAI.center = center;
		pieceAI.parent = parent;
		return pieceAI;
	}

	/// <summary>
	/// A boss root: RareEnemy, so the pool never culls it by distance; records the fight.
	/// </summary>
	static GameObject Boss(string name, Enemy enemy)
	{
		GameObject boss = PoolPrefabs.Prefab(name, "RareEnemy", null);
		boss.AddComponent<BossFightStart>().enemy = enemy;
		boss.AddComponent<BossFightEnd>().enemy = enemy;
		boss.AddComponent<ShakeCamera>().boss = true;
		return boss;
	}
}
