/*
 * Plays short moments of a run and checks one behaviour in each. Every test boots the game or
 * starts a run first, so the singletons it reads exist. It then places pool copies beside the ship
 * with Place or SpawnPool, advances time with Host frames or seconds, and reads health, counts,
 * the save, the grid and text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Faults fixed in the scripts, each shown through the play that meets it: every test fails on the
/// code before its fix.
/// </summary>
public partial class PlayTests
{
	/// <summary>
	/// The save is written after boot and before Begin, so stage 2 is in place when the run starts.
	/// It must put on ArmorTwo only and give 150 as both the maximum and the current health.
	/// </summary>
	[Fact]
	public void BoughtArmorIsWornAndSetsTheShipsHealthWhenTheRunStarts()
	{
		TestGame.Boot();
		Save.SetUpgradeStage(Upgrades.Armor, 2);
		Begin();

		Assert.NotNull(TestGame.Find("ArmorTwo"));
		Assert.Null(TestGame.Find("ArmorThree"));
		Assert.Equal(150, Stats.instance.GetMaxHealth());
		Assert.Equal(150, Stats.instance.GetPlayerHealth());
	}

	/// <summary>
	/// A turret 0.3 units away touches the ship within one frame, and health must drop by exactly
	/// its shipDamage. The turret is then moved 20 units off, and two frames later health must be
	/// unchanged.
	/// </summary>
	[Fact]
	public void ARamCostsTheShipItsDamageOnceAndLeavingCostsNothing()
	{
		StartRun();
		float before = Stats.instance.GetPlayerHealth();
		GameObject turret = Place("Turret", 0.3f, 0);
		Host.RunFrames(1);
		float rammed = before - turret.GetComponent<Health>().shipDamage;
		Assert.Equal(rammed, Stats.instance.GetPlayerHealth());

		turret.transform.position = (Vector2)Ship().transform.position + new Vector2(20, 0);
		Host.RunFrames(2);
		Assert.Equal(rammed, Stats.instance.GetPlayerHealth());
	}

	/// <summary>
	/// Each frame, bullets are dropped only on heads still active, for up to 50 frames, until the
	/// whole twin is inactive. The run and the save must each count one TwinHead kill, and the grid
	/// box it was recorded in must no longer hold its key.
	/// </summary>
	[Fact]
	public void ATwinHeadWhoseHeadsAreShotCountsOneTwinHeadKillAndLeavesTheGrid()
	{
		StartRun();
		GameObject twin = Place("TwinHead", 10, 10);
		SpawnableGameObject record = twin.GetComponent<ObjectTracker>().spawnableGameObject;
		TwinAI twinAI = twin.GetComponent<TwinAI>();
		for (int i = 0; i < 50 && twin.activeSelf; i++)
		{
			foreach (GameObject head in new GameObject[] { twinAI.topHead, twinAI.bottomHead })
			{
				if (!head.activeInHierarchy)
					continue;
				GameObject bullet = SpawnPool.instance.Get("Bullet");
				bullet.transform.position = head.transform.position;
				bullet.SetActive(true);
			}
			Host.RunFrames(1);
		}
		Assert.False(twin.activeSelf);
		Assert.Equal(1, Stats.instance.GetTotalEnemiesDestroyed());
		Assert.Equal(1, Save.GetEnemiesDestroy(0, Enemy.TwinHead));
		Assert.False(record.gridBox.HasGameObjectKey(record.key));
	}

	/// <summary>
	/// With money junk 3 and 9 units away, the radar answers true only for the nearer piece. Once
	/// that piece is deactivated, the farther one must answer true with no frame run in between.
	/// </summary>
	[Fact]
	public void AJunkPieceThatGoesAwayLeavesTheRadarToTheNextNearest()
	{
		StartRun();
		PowerUpController powerUps = MenuController.instance.powerUpController;
		GameObject near = Place("JunkMoney", 3, 0);
		GameObject far = Place("JunkMoney", 9, 0);
		Assert.True(powerUps.JunkRadar(near));
		Assert.False(powerUps.JunkRadar(far));

		near.SetActive(false);
		Assert.True(powerUps.JunkRadar(far));
	}

	/// <summary>
	/// The first shot is run until it goes inactive, so the second Get can hand back that copy,
	/// whose CountDown starts again. Half a second after the second start, its x scale must read
	/// 0.135.
	/// </summary>
	[Fact]
	public void AMegaBulletTakenAgainFromThePoolBurnsItsWholeFuse()
	{
		StartRun();
		GameObject mega = null;
		for (int shot = 0; shot < 2; shot++)
		{
			mega = SpawnPool.instance.Get("Mega Bullet");
			mega.transform.position = (Vector2)Ship().transform.position + new Vector2(0, 30);
			mega.SetActive(true);
			mega.GetComponent<MegaBullet>().CountDown();
			if (shot == 0)
				TestGame.RunUntil(() => !mega.activeSelf, 5);
		}
		Host.RunSeconds(0.5f);
		Assert.Equal(0.135f, mega.transform.localScale.x, 3);
	}

	/// <summary>
	/// The 40-second clip is set before Begin so the run plays it. After the pause click, 41
	/// seconds leave the position at 31 (whole-second precision), so playback has come back partway
	/// in. Eleven more seconds pass the end again (31 + 11 = 42 &gt; 40), and it must still be
	/// playing.
	/// </summary>
	[Fact]
	public void GameMusicRestartedPartWayInComesBackBeforeItRunsOut()
	{
		TestGame.Boot();
		MusicController.instance.gameWhole = Host.NewClip("GameWhole", 40);
		Begin();
		AudioSource music = MusicController.instance.audio;
		TestGame.Click("PauseButton");
		Host.RunSeconds(41);
		Assert.Equal(31, music.time, 0);
		Host.RunSeconds(11);
		Assert.True(music.isPlaying);
	}

	/// <summary>
	/// Half a second past maxUtilityTIme after the button click, the saved slot must be empty and
	/// LightWeight false.
	/// </summary>
	[Fact]
	public void TheLightWeightUtilityEndsWithItsTime()
	{
		TestGame.Boot();
		Save.SetUtility(Utility.lightWeight);
		Begin();
		PowerUpController powerUps = MenuController.instance.powerUpController;
		TestGame.Click("UtilityButton");
		Assert.True(powerUps.LightWeight());

		Host.RunSeconds(powerUps.maxUtilityTIme + 0.5f);
		Assert.Equal(Utility.empty, Save.GetCurrentUtility());
		Assert.False(powerUps.LightWeight());
	}

	/// <summary>
	/// The second pickup comes one frame after the first, while the first card is still coming in.
	/// Its own card must follow once the first is dismissed.
	/// </summary>
	[Fact]
	public void ASecondPowerUpTakenWhileTheFirstCardLoadsGetsItsOwnCardAfterIt()
	{
		StartRun();
		Place("doubleshotpowerup", 0, 0);
		Host.RunFrames(1);
		Place("stealthpowerup", 0, 0);
		TestGame.RunUntil(() => PowerUpNotifierContoller.instance.isNotifying(), 3);
		Assert.Equal("MultiShot", TestGame.Text("CardTitle"));
		Assert.Equal("that shoots multiple bullets!", TestGame.Text("CardLine2"));

		DismissCard("PowerUpCard");
		TestGame.RunUntil(() => PowerUpNotifierContoller.instance.isNotifying(), 5);
		Assert.Equal("Stealth Mode", TestGame.Text("CardTitle"));
		Assert.Equal("which decreases the range", TestGame.Text("CardLine2"));
	}

	[Fact]
	public void ASnakePartManagerCountsTheDamageOfThePlateThatIsFirstAfterTwoAreKnockedOff()
	{
		StartRun();
		FlyTo(start + new Vector2(0, 202));
		Host.RunFrames(2);
		GameObject snake = Assert.Single(Active("DragonSnake"));
		DragonSnakeController controller = snake.transform.GetChild(0).GetComponent<DragonSnakeController>();
		GameObject[] plates = controller.healthParts.ToArray();
		// The head's pool is 12: 12 hits on plate 0 knock off plates 0 and 1, and plate 2, now
		// first, goes at its own 12th hit.
		Shoot(plates[0], 12);
		Assert.False(plates[1].activeSelf);
		// Eleven of plate 2's twelve hits leave it up and the head alive; the next single shot
		// must take both.
		Shoot(plates[2], 11);
		Assert.True(plates[2].activeSelf);
		Assert.False(controller.head.IsDead());

		Shoot(plates[2], 1);
		Assert.False(plates[2].activeSelf);
		Assert.True(controller.head.IsDead());
	}

	/// <summary>
	/// At 502 units up one BreathingGuy appears. Flying 60% of the way toward it brings out one
	/// expanded piece, which is let travel more than 4 units before three shots bring it down with
	/// exactly one new Explosion.
	/// </summary>
	[Fact]
	public void AFiredBreathingPieceShotDownGoesBackToThePoolWithOneDeathEffect()
	{
		StartRun();
		FlyTo(start + new Vector2(0, 502));
		Host.RunFrames(2);
		GameObject boss = Assert.Single(Active("BreathingGuy"));
		FlyTo(Vector2.Lerp(Ship().transform.position, boss.transform.position, 0.6f));
		TestGame.RunUntil(() => Active("expanded").Count > 0, 5);
		GameObject piece = Assert.Single(Active("expanded"));
		TestGame.RunUntil(() => Distance(piece, boss.transform.position) > 4, 2);
		int effects = Active("Explosion").Count;
		Shoot(piece, 3);
		Assert.False(piece.activeSelf);
		Assert.Equal(effects + 1, Active("Explosion").Count);
	}

	/// <summary>Puts this many of the ship's bullets on the target at once and runs the frames the hits take.</summary>
	static void Shoot(GameObject target, int shots)
	{
		for (int i = 0; i < shots; i++)
		{
			GameObject bullet = SpawnPool.instance.Get("Bullet");
			bullet.transform.position = target.transform.position;
			bullet.SetActive(true);
		}
		// Four frames let the bullets reach the target, so callers' asserts see the hits applied.
		Host.RunFrames(4);
	}

	[Fact]
	public void ATwinBackingOffFromAnotherKeepsBackingOffWhenSomethingElseTouchesIt()
	{
		StartRun();
		GameObject near = Place("TwinHead", 14, 0);
		GameObject far = Place("TwinHead", 20, 0);
		Host.RunFrames(1);
		// The farther twin comes onto the nearer one: its heads overlap the other's and back off.
		far.transform.position = near.transform.position + new Vector3(0.5f, 0);
		Host.RunFrames(1);
		TwinCollision top = far.GetComponent<TwinAI>().topCollision;
		Assert.True(top.uncommonIntersection);

		// A junk piece touches that head only, while the heads still overlap.
		Place("JunkMoney", 15.2f, 0.6f);
		// Two frames of contact with the junk must leave the flag on while the twins still
		// overlap.
		Host.RunFrames(2);
		Assert.True(top.uncommonIntersection, "the twin stopped backing off");
	}

	/// <summary>
	/// The turret is turned 180 degrees to face the ship, and the Arbalest sits below it. The loop
	/// drains EnemyBullet until Get returns null and parks the bullets 55 units left. Console.Error
	/// is captured for five frames and restored in finally; no error text may appear and every
	/// bullet must stay active. Once they are put back, the turret must fire within two seconds.
	/// </summary>
	[Fact]
	public void TurretsAndArbalestsSkipTheirShotWhileEveryEnemyBulletIsInFlight()
	{
		StartRun();
		GameObject turret = Place("Turret", 0, 7);
		turret.transform.rotation = Quaternion.AngleAxis(180, Vector3.forward);
		Place("Arbalest", 0, -9);
		// Every enemy bullet in flight, in a row out of the way (the pool takes back copies past 60).
		List<GameObject> inFlight = new List<GameObject>();
		for (GameObject bullet; (bullet = SpawnPool.instance.Get("EnemyBullet")) != null; inFlight.Add(bullet))
		{
			bullet.transform.position = (Vector2)Ship().transform.position + new Vector2(-55, inFlight.Count * 0.5f - 10);
			bullet.SetActive(true);
		}
		StringWriter errors = new StringWriter();
		TextWriter console = Console.Error;
		Console.SetError(errors);
		try
		{
			Host.RunFrames(5);
		}
		finally
		{
			Console.SetError(console);
		}
		Assert.Equal("", errors.ToString());
		Assert.All(inFlight, bullet => Assert.True(bullet.activeSelf));

		foreach (GameObject bullet in inFlight)
			bullet.SetActive(false);
		TestGame.RunUntil(() => Active("EnemyBullet").Any(b => Distance(b, turret.transform.position) < 2), 2);
		Assert.Contains(Active("EnemyBullet"), b => Distance(b, turret.transform.position) < 2);
	}
}
