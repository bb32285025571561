using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game scene: the camera, the GameController with its managers, the player's ship, the audio
/// centre, the HUD and its panels (GamePlayHud), the main menu panels (MenuPanels) and the pool
/// prefabs (PoolPrefabs). The ship starts at (7.5, 7.5), the centre of the first grid cell.
/// </summary>
public static class GamePlayScene
{
	public static void Build()
	{
		// ---- camera ----
		GameObject cameraObject = GameScenes.Make("Main Camera", null, 0, 0);
		cameraObject.transform.position = new Vector3(7.5f, 7.5f, -10);
		cameraObject.tag = "MainCamera";
		cameraObject.layer = LayerMask.NameToLayer("MainCamera");
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographicSize = 10;
		Rigidbody2D cameraBody = cameraObject.AddComponent<Rigidbody2D>();
		cameraBody.gravityScale = 0;
		// The view's edge: the off-screen arrows cast toward the player onto this box.
		BoxCollider2D view = cameraObject.AddComponent<BoxCollider2D>();
		view.isTrigger = true;
		view.size = new Vector2(2 * camera.orthographicSize * Screen.width / Screen.height, 2 * camera.orthographicSize);
		cameraObject.AddComponent<PauseRigidBody>();
		cameraObject.AddComponent<PerlinShake>();
		CameraController cameraController = cameraObject.AddComponent<CameraController>();
		// Long enough that the camera leads a moving ship: it runs half the smoothed lag ahead.
		cameraController.smoothTime = 0.5f;
		cameraController.farBackground = GameScenes.Picture("FarBackground", null, 7.5f, 7.5f).gameObject;
		cameraController.closeBackground = GameScenes.Picture("CloseBackground", null, 7.5f, 7.5f).gameObject;
		for (int i = 0; i < 3; i++)
		{
			cameraController.otherBackground[i] = GameScenes.Picture("FarBackground" + (i + 1), null, 7.5f, 7.5f).gameObject;
			cameraController.otherCloseBackground[i] = GameScenes.Picture("CloseBackground" + (i + 1), null, 7.5f, 7.5f).gameObject;
		}

		// ---- audio ----
		GameObject audioCenter = GameScenes.Make("AudioCenter", null, 7.5f, 7.5f);
		audioCenter.AddComponent<AudioSource>();
		audioCenter.AddComponent<SFXHUDController>();
		// Each controller writes its own volume to its source every frame, so each has its own.
		GameObject playerSound = GameScenes.Make("PlayerSFX", null, 7.5f, 7.5f);
		playerSound.AddComponent<AudioSource>();
		playerSound.AddComponent<PlayerSFXController>();

		// ---- GameController, at the ship's start: Stats measures the distance and SectorBoarders
		// the sector rings from here. Its MenuController comes with the HUD, after it. ----
		GameObject gameController = GameScenes.Make("GameController", null, 7.5f, 7.5f);
		GameObject player = GameScenes.Make("Player", null, 7.5f, 7.5f);
		cameraController.cameraTarget = player;
		gameController.AddComponent<PauseController>();
		Stats stats = gameController.AddComponent<Stats>();
		gameController.AddComponent<GridController>();
		SpawnPool spawnPool = gameController.AddComponent<SpawnPool>();
		spawnPool.player = player;
		gameController.AddComponent<NormalSpawnScript>();
		SectorBoarders sectorBoarders = gameController.AddComponent<SectorBoarders>();
		sectorBoarders.sectorSize = 100;
		sectorBoarders.player = player;
		PowerUpController powerUpController = gameController.AddComponent<PowerUpController>();
		gameController.AddComponent<MissionController>();
		gameController.AddComponent<TutorialController>();
		BossSpawner bossSpawner = gameController.AddComponent<BossSpawner>();
		bossSpawner.bossNames = new string[] { "DragonSnake", "BreathingGuy" };
		// Sectors 3 and 6 are the ones whose spawn tables hold no enemies.
		bossSpawner.bossSectors = new int[] { 3, 6 };
		gameController.AddComponent<MenuMouseController>();
		DaBomb daBomb = gameController.AddComponent<DaBomb>();
		daBomb.spawnPool = spawnPool;

		// ---- Player ----
		BuildPlayer(player, spawnPool, powerUpController);

		powerUpController.player = player;
		powerUpController.shipControllerScript = player.GetComponent<ShipController>();
		powerUpController.bombscript = daBomb;
		powerUpController.stats = stats;
		powerUpController.powerUpTimer = 20;
		powerUpController.maxUtilityTIme = 6;
		powerUpController.radarSFX = Host.NewClip("Radar", 1f);
		powerUpController.thrustLoopSFX = Host.NewClip("ThrustLoop", 1f);
		powerUpController.magSFX = Host.NewClip("Magnet", 1f);

		// ---- HUD, pause, death and mission panels, notifiers, fade; then the MenuController ----
		MenuController menuController = GamePlayHud.Build(camera, gameController, player);
		menuController.bossSpawner = bossSpawner;
		powerUpController.menuController = menuController;

		// ---- main menu panels and pool prefabs ----
		GameObject mainMenu = MenuPanels.Build();
		menuController.MainMenu = mainMenu;
		menuController.FadeToBlack.GetComponent<FadeToBlack>().MainMenu = mainMenu;

		PoolPrefabs.Build(spawnPool);
	}

	/// <summary>
	/// The ship: hull layers for each armor stage and skin, armor plates, the turret with one model
	/// per upgrade stage, the wrecking balls, the rammer and the pieces that fly off when damaged.
	/// </summary>
	static void BuildPlayer(GameObject player, SpawnPool spawnPool, PowerUpController powerUpController)
	{
		player.tag = "Player";
		player.layer = LayerMask.NameToLayer("Player");
		Rigidbody2D body = player.AddComponent<Rigidbody2D>();
		body.gravityScale = 0;
		body.mass = 1.5f;
		body.drag = 0.3f;
		body.angularDrag = 5;
		player.AddComponent<CircleCollider2D>().radius = 0.6f;
		player.AddComponent<PauseRigidBody>();

		ShipController ship = player.AddComponent<ShipController>();
		ArmorUpgradeController armor = player.AddComponent<ArmorUpgradeController>();
		ShipTextureController texture = player.AddComponent<ShipTextureController>();

		ship.powerUpController = powerUpController;
		ship.armorController = armor;
		ship.shipFront = GameScenes.Make("ShipFront", player, 0, 1);
		ship.thruster = GameScenes.Make("Thruster", player, 0, -1);
		ship.turrentCenter = GameScenes.Make("TurretCenter", player, 0, 0);
		ship.maxSpeed = 12;
		ship.acceleration = 75;
		ship.thrustAccleration = 20;
		ship.lighterStartSFX = Host.NewClip("LighterStart", 0.5f);
		ship.lighterEndSFX = Host.NewClip("LighterEnd", 0.5f);

		// Hull: four layers, each with a part per armor stage step and skin (0-1 regular, 2-3
		// starWars); an armor stage shows the next part of one more layer. At the ship's end each
		// shown part flies off as the pool's particle of its name.
		texture.powerUpController = powerUpController;
		texture.totalHealthIncrease = new int[] { 100, 125, 150, 175, 200 };
		texture.bottomParts = new GameObject[4];
		texture.middleBottomParts = new GameObject[4];
		texture.middleTopParts = new GameObject[4];
		texture.topShipParts = new GameObject[4];
		texture.bottomSprites = new SpriteRenderer[4];
		texture.middleBottomSprites = new SpriteRenderer[4];
		texture.middleTopSprites = new SpriteRenderer[4];
		texture.topShipSprites = new SpriteRenderer[4];
		for (int i = 0; i < 4; i++)
		{
			texture.bottomSprites[i] = GameScenes.Picture("HullBottom" + i, player, 0, -0.6f);
			texture.middleBottomSprites[i] = GameScenes.Picture("HullMiddleBottom" + i, player, 0, -0.2f);
			texture.middleTopSprites[i] = GameScenes.Picture("HullMiddleTop" + i, player, 0, 0.2f);
			texture.topShipSprites[i] = GameScenes.Picture("HullTop" + i, player, 0, 0.6f);
			texture.bottomParts[i] = texture.bottomSprites[i].gameObject;
			texture.middleBottomParts[i] = texture.middleBottomSprites[i].gameObject;
			texture.middleTopParts[i] = texture.middleTopSprites[i].gameObject;
			texture.topShipParts[i] = texture.topShipSprites[i].gameObject;
			foreach (SpriteRenderer part in new SpriteRenderer[] { texture.bottomSprites[i], texture.middleBottomSprites[i], texture.middleTopSprites[i], texture.topShipSprites[i] })
				part.gameObject.AddComponent<OnDisableParticle>();
		}

		armor.totalHealthIncrease = new int[] { 100, 125, 150, 175, 200 };
		armor.armorOne = GameScenes.Picture("ArmorOne", player, 0, -0.6f).gameObject;
		armor.armorTwo = GameScenes.Picture("ArmorTwo", player, 0, -0.2f).gameObject;
		armor.armorThree = GameScenes.Picture("ArmorThree", player, 0, 0.2f).gameObject;
		armor.armorFour = GameScenes.Picture("ArmorFour", player, 0, 0.6f).gameObject;
		armor.armorOne.SetActive(false);
		armor.armorTwo.SetActive(false);
		armor.armorThree.SetActive(false);
		armor.armorFour.SetActive(false);

		// Pieces that break off at 75, 50 and 25 percent health; the pool holds particles of the
		// same names, and one named ShipExplosion for the ship's end.
		GameObject explosionObject = GameScenes.Make("ShipExplosion", player, 0, 0);
		ShipExplosions explosions = explosionObject.AddComponent<ShipExplosions>();
		explosions.shipCenter = ship.turrentCenter;
		explosions.parent = player;
		explosions._75PercentObjects = new GameObject[] { GameScenes.Picture("ShipPiece75", explosionObject, 0.4f, 0.4f).gameObject };
		explosions._50PercentObjects = new GameObject[] { GameScenes.Picture("ShipPiece50", explosionObject, -0.4f, 0.2f).gameObject };
		explosions._25PercentObjects = new GameObject[] { GameScenes.Picture("ShipPiece25", explosionObject, 0.3f, -0.5f).gameObject };
		texture.shipExplosions = new List<ShipExplosions> { explosions };

		BuildTurrets(player, ship, texture, spawnPool, powerUpController);
		BuildPowerUpParts(player, powerUpController);
	}

	/// <summary>
	/// The turret the ship aims: the default model, four Double Shot models (upgrade stages 0-3)
	/// and four Piercing (everlasting bullet) models; only the default one starts shown.
	/// </summary>
	static void BuildTurrets(GameObject player, ShipController ship, ShipTextureController texture, SpawnPool spawnPool, PowerUpController powerUpController)
	{
		GameObject turret = GameScenes.Make("Turret", player, 0, 0);
		ship.turret = turret;
		TurretController turretController = turret.AddComponent<TurretController>();
		ship.turretController = turretController;
		turretController.powerUpController = powerUpController;
		texture.turretBarrelSprites = new List<SpriteRenderer>();
		AudioClip fire = Host.NewClip("TurretFire", 0.2f);

		// Default turret.
		GameObject defaultTurret = TurretModel("DefaultTurret", turret, fire);
		DefaultTurretController defaultController = defaultTurret.AddComponent<DefaultTurretController>();
		defaultController.mainBarrel = Barrel("DefaultBarrel", defaultTurret, texture);
		defaultController.bulletSpawn = GameScenes.Make("DefaultBulletSpawn", defaultTurret, 0, 1);
		defaultController.spawnPool = spawnPool;
		defaultController.powerUpController = powerUpController;
		defaultController.sfxController = defaultTurret.GetComponent<SFXController>();
		defaultController.audioSource = defaultTurret.GetComponent<AudioSource>();
		defaultController.sfxTurret = fire;
		defaultController.bulletForce = 1000;
		turretController.defaultTurret = defaultTurret;
		turretController.defaultTurretController = defaultController;
		texture.turretRendererDefault = defaultTurret.GetComponent<SpriteRenderer>();
		SpriteController skin = defaultTurret.AddComponent<SpriteController>();
		skin.regular = new Sprite();
		skin.starWars = new Sprite();
		skin.currentSprite = texture.turretRendererDefault;
		skin.currentBarrels = new SpriteRenderer[] { defaultController.mainBarrel.GetComponent<SpriteRenderer>() };
		skin.regularTurretBarrels = GameScenes.Sprites(1);
		skin.starWarsTurretBarrels = GameScenes.Sprites(1);
		skin.currentVerticalChains = new SpriteRenderer[0];
		skin.currentHorizontalChains = new SpriteRenderer[0];

		// Double Shot stage 0: two parallel bullets.
		GameObject doubleTurret0 = TurretModel("DoubleTurret0", turret, fire);
		UpgradeOneTurretController one = doubleTurret0.AddComponent<UpgradeOneTurretController>();
		one.mainBarrel = Barrel("DoubleBarrel0", doubleTurret0, texture);
		one.bulletSpawnOne = GameScenes.Make("BulletSpawnOne", doubleTurret0, -0.25f, 1);
		one.bulletSpawnTwo = GameScenes.Make("BulletSpawnTwo", doubleTurret0, 0.25f, 1);
		one.turret = doubleTurret0;
		one.spawnPool = spawnPool;
		one.sfxController = doubleTurret0.GetComponent<SFXController>();
		one.audioSource = doubleTurret0.GetComponent<AudioSource>();
		one.sfxTurret = fire;
		one.bulletForce = 1000;

		// Stage 1: a centre DoubleBullet and two spread bullets.
		GameObject doubleTurret1 = TurretModel("DoubleTurret1", turret, fire);
		UpgradeTwoTurretController two = doubleTurret1.AddComponent<UpgradeTwoTurretController>();
		two.mainBarrel = Barrel("DoubleBarrel1", doubleTurret1, texture);
		two.bulletSpawnOne = GameScenes.Make("BulletSpawnOne", doubleTurret1, -0.4f, 0.9f);
		two.bulletSpawnTwo = GameScenes.Make("BulletSpawnTwo", doubleTurret1, 0, 1);
		two.bulletSpawnThree = GameScenes.Make("BulletSpawnThree", doubleTurret1, 0.4f, 0.9f);
		two.turret = doubleTurret1;
		two.spawnPool = spawnPool;
		two.sfxController = doubleTurret1.GetComponent<SFXController>();
		two.audioSource = doubleTurret1.GetComponent<AudioSource>();
		two.sfxTurret = fire;
		two.bulletForce = 1000;

		// Stage 2: two DoubleBullets and two spread bullets.
		GameObject doubleTurret2 = TurretModel("DoubleTurret2", turret, fire);
		UpgradeThreeTurretController three = doubleTurret2.AddComponent<UpgradeThreeTurretController>();
		three.mainBarrel = Barrel("DoubleBarrel2", doubleTurret2, texture);
		three.bulletSpawnOne = GameScenes.Make("BulletSpawnOne", doubleTurret2, -0.5f, 0.85f);
		three.bulletSpawnTwo = GameScenes.Make("BulletSpawnTwo", doubleTurret2, -0.15f, 1);
		three.bulletSpawnThree = GameScenes.Make("BulletSpawnThree", doubleTurret2, 0.15f, 1);
		three.bulletSpawnFour = GameScenes.Make("BulletSpawnFour", doubleTurret2, 0.5f, 0.85f);
		three.turret = doubleTurret2;
		three.spawnPool = spawnPool;
		three.sfxController = doubleTurret2.GetComponent<SFXController>();
		three.audioSource = doubleTurret2.GetComponent<AudioSource>();
		three.sfxTurret = fire;
		three.bulletForce = 1000;

		// Stage 3: four DoubleBullets and, every twelfth shot, a Mega Bullet.
		GameObject doubleTurret3 = TurretModel("DoubleTurret3", turret, fire);
		UpgradeFourTurretController four = doubleTurret3.AddComponent<UpgradeFourTurretController>();
		four.mainBarrel = Barrel("DoubleBarrel3", doubleTurret3, texture);
		four.bulletSpawnOne = GameScenes.Make("BulletSpawnOne", doubleTurret3, -0.5f, 0.85f);
		four.bulletSpawnTwo = GameScenes.Make("BulletSpawnTwo", doubleTurret3, -0.15f, 1);
		four.bulletSpawnThree = GameScenes.Make("BulletSpawnThree", doubleTurret3, 0.15f, 1);
		four.bulletSpawnFour = GameScenes.Make("BulletSpawnFour", doubleTurret3, 0.5f, 0.85f);
		four.megaBulletSpawn = GameScenes.Make("MegaBulletSpawn", doubleTurret3, 0, 1.2f);
		four.turret = doubleTurret3;
		four.spawnPool = spawnPool;
		four.sfxController = doubleTurret3.GetComponent<SFXController>();
		four.audioSource = doubleTurret3.GetComponent<AudioSource>();
		four.sfxTurret = fire;
		four.sfxBigBertha = Host.NewClip("BigBertha", 1f);
		four.sfxBigBerthaWindUp = Host.NewClip("BigBerthaWindUp", 1.5f);
		four.bigBerthaBullet = 12;
		four.bulletForce = 1000;

		turretController.upgradeTurret = doubleTurret0;
		turretController.upgradeOneTurret = doubleTurret1;
		turretController.upgradeTwoTurret = doubleTurret2;
		turretController.upgradeThreeTurret = doubleTurret3;
		turretController.upgradeOneController = one;
		turretController.upgradeTwoController = two;
		turretController.upgradeThreeController = three;
		turretController.upgradeFourController = four;

		// Piercing stages 0-3: the default turret's controller firing PiercingBullets.
		GameObject[] piercing = new GameObject[4];
		DefaultTurretController[] piercingControllers = new DefaultTurretController[4];
		for (int i = 0; i < 4; i++)
		{
			piercing[i] = TurretModel("PiercingTurret" + i, turret, fire);
			DefaultTurretController controller = piercing[i].AddComponent<DefaultTurretController>();
			controller.mainBarrel = Barrel("PiercingBarrel" + i, piercing[i], texture);
			controller.bulletSpawn = GameScenes.Make("PiercingBulletSpawn", piercing[i], 0, 1);
			controller.spawnPool = spawnPool;
			controller.powerUpController = powerUpController;
			controller.sfxController = piercing[i].GetComponent<SFXController>();
			controller.audioSource = piercing[i].GetComponent<AudioSource>();
			controller.sfxTurret = fire;
			controller.bulletForce = 1000;
			piercingControllers[i] = controller;
		}
		turretController.upgradeTurretP = piercing[0];
		turretController.upgradeOneTurretP = piercing[1];
		turretController.upgradeTwoTurretP = piercing[2];
		turretController.upgradeThreeTurretP = piercing[3];
		turretController.upgradeOneControllerP = piercingControllers[0];
		turretController.upgradeTwoControllerP = piercingControllers[1];
		turretController.upgradeThreeControllerP = piercingControllers[2];
		turretController.upgradeFourControllerP = piercingControllers[3];

		foreach (GameObject model in new GameObject[] { doubleTurret0, doubleTurret1, doubleTurret2, doubleTurret3, piercing[0], piercing[1], piercing[2], piercing[3] })
			model.SetActive(false);
	}

	/// <summary>
	/// A turret model: its sprite, its own sound source (pitch walked on each shot) and animation.
	/// </summary>
	static GameObject TurretModel(string name, GameObject turret, AudioClip fire)
	{
		GameObject model = GameScenes.Picture(name, turret, 0, 0).gameObject;
		model.AddComponent<AudioSource>().clip = fire;
		model.AddComponent<SFXController>();
		model.AddComponent<Animation>();
		return model;
	}

	static GameObject Barrel(string name, GameObject model, ShipTextureController texture)
	{
		SpriteRenderer barrel = GameScenes.Picture(name, model, 0, 0.5f);
		barrel.gameObject.AddComponent<Animation>();
		texture.turretBarrelSprites.Add(barrel);
		return barrel.gameObject;
	}

	/// <summary>
	/// The wrecking ball (one per upgrade stage, each a chain and a ball), its connector and the
	/// rammer; all hidden until the power-up attaches them. Their tag makes Health treat them as
	/// wrecking.
	/// </summary>
	static void BuildPowerUpParts(GameObject player, PowerUpController powerUpController)
	{
		powerUpController.topOfShip = GameScenes.Make("TopOfShip", player, 0, -0.9f);

		GameObject[] balls = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			balls[i] = GameScenes.Make(i == 0 ? "WreckingBall" : "WreckingBall" + i, player, 0, -0.9f);
			balls[i].tag = "Wrecking";
			balls[i].layer = player.layer;
			GameScenes.Picture("Chain", balls[i], 0, 1.2f);
			SpriteRenderer ball = GameScenes.Picture("Ball", balls[i], 0, 2.5f);
			ball.gameObject.tag = "Wrecking";
			ball.gameObject.layer = player.layer;
			ball.gameObject.AddComponent<CircleCollider2D>().radius = 0.5f + 0.15f * i;
			balls[i].SetActive(false);
		}
		powerUpController.wreckingBall = balls[0];
		powerUpController.wreckingBall1 = balls[1];
		powerUpController.wreckingBall2 = balls[2];
		powerUpController.wreckingBall3 = balls[3];

		SpriteRenderer connector = GameScenes.Picture("WreckingBallConnector", player, 0, -0.9f);
		SpriteController chains = connector.gameObject.AddComponent<SpriteController>();
		chains.regular = new Sprite();
		chains.starWars = new Sprite();
		chains.currentSprite = connector;
		chains.currentBarrels = new SpriteRenderer[0];
		chains.regularTurretBarrels = new Sprite[0];
		chains.starWarsTurretBarrels = new Sprite[0];
		chains.currentVerticalChains = new SpriteRenderer[] { balls[0].transform.GetChild(0).GetComponent<SpriteRenderer>() };
		chains.currentHorizontalChains = new SpriteRenderer[0];
		chains.regularVertialChain = new Sprite();
		chains.starWarsVertialChain = new Sprite();
		chains.regularHorizonalChain = new Sprite();
		chains.starWarsHorizonalChain = new Sprite();
		connector.gameObject.SetActive(false);
		powerUpController.wreckingBallConnector = connector.gameObject;

		SpriteRenderer rammer = GameScenes.Picture("Rammer", player, 0, 1.1f);
		rammer.gameObject.tag = "Wrecking";
		rammer.gameObject.layer = player.layer;
		rammer.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1.6f, 0.6f);
		rammer.gameObject.SetActive(false);
		powerUpController.rammer = rammer.gameObject;
	}
}
