using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// What a run does, one test each, played as a player would: boot, click, hold keys, point the
/// mouse, wait; the asserts read what the game's own objects show or saved. Slow
/// situations (far sectors, a pickup or enemy beside the ship, hits) are set up with the game's own
/// objects, as the game would. This file: helpers and the run up to pickups;
/// PlayTests.PowerUpsDeathPauseAndSound.cs: the rest.
/// </summary>
public partial class PlayTests
{
	static readonly Vector2 start = new Vector2(7.5f, 7.5f);

	static GameSaveManager Save
	{
		get { return GameSaveManager.instance; }
	}

	static GameObject Ship()
	{
		return MenuController.instance.player;
	}

	/// <summary>Start on a save that has done the tutorial and seen the first hint.</summary>
	static void Begin()
	{
		Save.SetRunTurotial(false);
		Save.SetFirstGameHint(true);
		TestGame.Click("StartButton");
		TestGame.RunUntil(() => MenuController.instance.GamePlaying(), 2);
		Host.RunFrames(10);
	}

	static void StartRun()
	{
		TestGame.Boot();
		Begin();
	}

	static void Press(KeyCode key)
	{
		Host.SetKey(key, true);
		Host.RunFrames(1);
		Host.SetKey(key, false);
		Host.RunFrames(1);
	}

	/// <summary>Waits for the card to settle in the middle with play held, and clicks it away.</summary>
	static void DismissCard(string card)
	{
		TestGame.RunUntil(() => PowerUpNotifierContoller.instance.isNotifying(), 3);
		Assert.NotNull(TestGame.Find(card));
		Assert.True(PauseController.instance.IsPaused());
		Host.RunFrames(1);
		TestGame.Click("CardResume");
	}

	/// <summary>Moves the ship there 4 units a frame: a very fast flight.</summary>
	static void FlyTo(Vector2 target)
	{
		Vector2 from = Ship().transform.position;
		int steps = (int)Math.Ceiling(Vector2.Distance(from, target) / 4);
		for (int i = 1; i <= steps; i++)
		{
			Ship().transform.position = Vector2.Lerp(from, target, (float)i / steps);
			Host.RunFrames(1);
		}
	}

	/// <summary>A copy from the pool put into the world beside the ship, as the tutorial does.</summary>
	static GameObject Place(string prefab, float dx, float dy)
	{
		GameObject go = SpawnPool.instance.Get(prefab);
		go.transform.position = (Vector2)Ship().transform.position + new Vector2(dx, dy);
		go.SetActive(true);
		GridController.instance.addToGrid(new SpawnableGameObject(go));
		return go;
	}

	/// <summary>Holds the left button with the mouse on the target.</summary>
	static void FireAt(GameObject target, float seconds)
	{
		Host.SetKey(KeyCode.Mouse0, true);
		for (int i = 0; i < seconds / 0.02f && target.activeInHierarchy; i++)
		{
			Host.SetMouseWorld(target.transform.position);
			Host.RunFrames(1);
		}
		Host.SetKey(KeyCode.Mouse0, false);
	}

	static List<GameObject> Active(Func<string, bool> named)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(g => named(g.name)).ToList();
	}

	/// <summary>Active pool copies of these prefabs.</summary>
	static List<GameObject> Active(params string[] prefabs)
	{
		return Active(name => prefabs.Any(prefab => name == prefab + "(Clone)"));
	}

	/// <summary>The world's asteroids, not the wall rocks.</summary>
	static List<GameObject> Astroids()
	{
		return Active(name => name.StartsWith("Astroid_") && name.EndsWith("(Clone)"));
	}

	static float Distance(GameObject a, Vector2 b)
	{
		return Vector2.Distance(a.transform.position, b);
	}

	static float Speed(Vector2 velocity)
	{
		return Vector2.Distance(velocity, Vector2.zero);
	}

	/// <summary>Cosine of the angle between two directions.</summary>
	static float Along(Vector2 a, Vector2 b)
	{
		return (a.x * b.x + a.y * b.y) / (Speed(a) * Speed(b));
	}

	[Fact]
	public void StartFadesIntoAResetRunAndTheFirstGameHintHoldsPlay()
	{
		TestGame.Boot();
		Save.SetRunTurotial(false);
		TestGame.Click("StartButton");
		Assert.NotNull(TestGame.Find("FadeToBlack"));

		Host.RunSeconds(1);
		MenuController menu = MenuController.instance;
		Assert.Equal(MenuController.MenuState.GamePlay, menu.currentState);
		Assert.Null(TestGame.Find("FadeToBlack"));
		Assert.True(menu.HUD.activeSelf);
		Assert.False(menu.MainMenu.activeSelf);
		Assert.Equal(start, (Vector2)Ship().transform.position);
		Assert.Equal("Sector: 1", TestGame.Text("SectorText"));
		Assert.Equal("0M", TestGame.Text("Distance"));
		Assert.NotEmpty(Astroids());

		DismissCard("HintCard0");
		Assert.False(PauseController.instance.IsPaused());
		Assert.True(Save.GetFirstGameHint());
	}

	[Fact]
	public void FireFliesAtTheMouseAndTheRecoilPushesTheShipAwayUpToTheTopSpeed()
	{
		StartRun();
		Host.SetMouseWorld(start + new Vector2(-6, 0));
		Host.SetKey(KeyCode.Mouse0, true);
		Host.RunSeconds(0.3f);
		Assert.NotEmpty(Active("Bullet"));
		Assert.All(Active("Bullet"), bullet => Assert.True(Along(bullet.rigidbody2D.velocity, new Vector2(-1, 0)) > 0.95f));
		Assert.True(Ship().rigidbody2D.velocity.x > 0.5f);

		// Near the top speed, the next shot's push is capped (drag then takes 12 to 11.93).
		Ship().rigidbody2D.velocity = new Vector2(11.8f, 0);
		float fastest = 0;
		for (int i = 0; i < 10; i++)
		{
			Host.RunFrames(1);
			fastest = Math.Max(fastest, Speed(Ship().rigidbody2D.velocity));
		}
		Host.SetKey(KeyCode.Mouse0, false);
		Assert.InRange(fastest, 11.9f, 12);
	}

	[Fact]
	public void CellsFillAroundTheShipSleepWhenLeftAndWakeAgainOnReturn()
	{
		StartRun();
		Host.RunSeconds(1);
		// Past the asteroid-only cells round the start: sector 1 enemies and pickups.
		Assert.NotEmpty(Active("Turret", "FlyTrap", "Kamakazi"));
		Assert.NotEmpty(Active("JunkMoney", "IncreaseHealth"));
		// The cell right of the start's (x under 27 stays within the pool's 60 from the ship below).
		List<Vector2> cell = Astroids().Select(a => (Vector2)a.transform.position)
			.Where(p => p.x >= 15 && p.x < 27 && p.y >= 0 && p.y < 15).ToList();
		Assert.NotEmpty(cell);

		FlyTo(start + new Vector2(-37.5f, 0));
		Host.RunSeconds(1);
		Assert.DoesNotContain(Astroids(), a => cell.Any(p => Distance(a, p) < 0.01f));
		Assert.Contains(Astroids(), a => Distance(a, Ship().transform.position) < 12);

		FlyTo(start);
		Host.RunSeconds(1);
		Assert.All(cell, p => Assert.Contains(Astroids(), a => Distance(a, p) < 0.01f));
	}

	[Fact]
	public void NearingTheFirstRingBuildsItsWallAndCrossingItShowsSector2()
	{
		StartRun();
		FlyTo(start + new Vector2(80, 0));
		Host.RunSeconds(0.5f);
		Assert.NotEmpty(Active("WallAstroid"));
		Assert.All(Active("WallAstroid"), rock => Assert.InRange(Distance(rock, start), 99, 101));
		Assert.Equal("Sector: 1", TestGame.Text("SectorText"));

		FlyTo(start + new Vector2(105, 0));
		Host.RunFrames(2);
		Assert.Equal("Sector: 2", TestGame.Text("SectorText"));
	}

	[Fact]
	public void ShotAsteroidsAndEnemiesTakeDamageDieWithEffectsAndAreCounted()
	{
		StartRun();
		GameObject astroid = Place(NormalSpawnScript.instance.MedAstroids[0].name, 4, 0);
		Health health = astroid.GetComponent<Health>();
		FireAt(astroid, 0.3f);
		Assert.InRange(health.GetCurrentHealth(), 1, health.maxHP - 1);
		FireAt(astroid, 2);
		Assert.False(astroid.activeSelf);
		Assert.Contains(Active("AstroidDebris"), d => Distance(d, astroid.transform.position) < 1);
		Assert.Equal(1, Save.GetTotalAstroidsDestroyed(0));

		GameObject kamakazi = Place("Kamakazi", 0, 7);
		FireAt(kamakazi, 2);
		Assert.False(kamakazi.activeSelf);
		Assert.Contains(Active("Explosion"), e => Distance(e, kamakazi.transform.position) < 1);
		Assert.Equal(Stats.instance.GetMaxHealth(), Stats.instance.GetPlayerHealth());
		Assert.Equal(1, Stats.instance.GetTotalEnemiesDestroyed());
		Assert.Equal(1, Save.GetEnemiesDestroy(0, Enemy.Kamakazi));
	}

	[Fact]
	public void EachEnemyGoesForTheShip()
	{
		StartRun();
		GameObject kamakazi = Place("Kamakazi", 7, 0);
		GameObject gyre = Place("Gyre", -7, 0);
		GameObject arbalest = Place("Arbalest", 0, -7);
		GameObject turret = Place("Turret", 0, 7);
		turret.transform.rotation = Quaternion.AngleAxis(180, Vector3.forward);
		GameObject twin = Place("TwinHead", 6, -6);
		GameObject[] movers = { kamakazi, gyre, arbalest, twin };
		float[] before = movers.Select(enemy => Distance(enemy, Ship().transform.position)).ToArray();

		Host.RunSeconds(0.6f);
		for (int i = 0; i < 3; i++)
			Assert.True(Distance(movers[i], Ship().transform.position) < before[i] - 0.3f, movers[i].name + " stayed away");
		Vector2 toShip = (Vector2)Ship().transform.position - (Vector2)turret.transform.position;
		Assert.Contains(Active("EnemyBullet"), b => Distance(b, turret.transform.position) < 7 && Along(b.rigidbody2D.velocity, toShip) > 0.8f);
		Assert.Contains(Active("EnemyBullet"), b => Distance(b, arbalest.transform.position) < 7);
		// The twin parts its heads, joins them with the beam, then charges.
		TestGame.RunUntil(() => twin.GetComponent<TwinAI>().twinBeam.activeSelf, 4);
		Host.RunSeconds(1);
		Assert.True(Distance(twin, Ship().transform.position) < before[3] - 1);

		// The fly trap's tongue reels the ship in.
		foreach (GameObject enemy in movers.Append(turret))
			enemy.GetComponent<ObjectTracker>().DestroyObject();
		Ship().rigidbody2D.velocity = Vector2.zero;
		GameObject flyTrap = Place("FlyTrap", 3, 3);
		Host.RunSeconds(0.6f);
		Assert.True(Distance(flyTrap, Ship().transform.position) < Speed(new Vector2(3, 3)) - 0.3f);
	}

	[Fact]
	public void TheBossComesAtItsSectorAndItsFightAndKillAreRecorded()
	{
		StartRun();
		FlyTo(start + new Vector2(0, 199));
		Assert.Empty(Active("DragonSnake"));
		FlyTo(start + new Vector2(0, 202));
		Host.RunFrames(2);
		GameObject snake = Active("DragonSnake").Single();
		Assert.InRange(Distance(snake, Ship().transform.position), 23, 27);

		// Shots land on its plates until it breaks up.
		DragonSnakeController controller = snake.transform.GetChild(0).GetComponent<DragonSnakeController>();
		TestGame.RunUntil(() =>
		{
			foreach (GameObject plate in controller.healthParts.Where(p => p.activeInHierarchy))
			{
				GameObject bullet = SpawnPool.instance.Get("Bullet");
				bullet.transform.position = plate.transform.position;
				bullet.SetActive(true);
			}
			return !snake.activeSelf;
		}, 10);
		Assert.False(snake.activeSelf);
		Assert.True(Stats.instance.BossFightNoDamage(Enemy.DragonSnake));
		Assert.Equal(1, Save.GetEnemiesDestroy(0, Enemy.DragonSnake));
	}

	[Fact]
	public void TheJunkMagnetPullsMoneyInToTheHudCountAndHealthJunkRepairsTheShip()
	{
		TestGame.Boot();
		Save.SetUtility(Utility.moneyMagnet);
		Begin();
		GameObject money = NormalSpawnScript.instance.junkMoney[0];
		GameObject pulled = Place(money.name, 6, 0);
		Host.RunSeconds(0.3f);
		Assert.Equal(start + new Vector2(6, 0), (Vector2)pulled.transform.position);
		Press(KeyCode.Mouse1);
		Assert.Equal(1, Save.GetUtilitiesUsed());
		int amount = money.GetComponent<MoneyPickUp>().amount;
		TestGame.RunUntil(() => Stats.instance.GetMoney() >= amount, 5);
		Assert.Equal(amount, Stats.instance.GetMoney());
		Host.RunFrames(1);
		Assert.Equal(amount.ToString(), TestGame.Text("CurrencyAmount"));

		GameObject junk = NormalSpawnScript.instance.junk[0];
		Stats.instance.DecreasePlayerHealth(50);
		Place(junk.name, -0.9f, 0);
		Host.RunFrames(3);
		Assert.Equal(50 + junk.GetComponent<HealthIncrease>().healthIncrease, Stats.instance.GetPlayerHealth());
	}
}
