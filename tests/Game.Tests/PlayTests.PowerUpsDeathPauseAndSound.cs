/*
 * Drives runs from the menus as a player would and checks what the HUD, screens, audio sources and
 * save show afterwards. Saved options are written before Begin or Restart so they are read on
 * start. Time then moves by Host frames or seconds, and objects are read by name through TestGame.
 * OnScreen turns world positions into screen fractions for the toast and arrow checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Power-ups, utilities, death, pause, notifications, tutorial, sound, camera, saved progress. The
/// helpers are in PlayTests.cs.
/// </summary>
public partial class PlayTests
{
	/// <summary>
	/// The pickup 0.9 units away is taken at once, and its card holds play until dismissed. While
	/// the power-up is on, currentPowerup is 5 and DoubleTurret0 replaces DefaultTurret. One click
	/// fires two bullets, and a second of play takes about a second off the timer (within 0.1).
	/// </summary>
	[Fact]
	public void DoubleShotShowsItsCardThenFiresFromTheDoubleTurretWhileItsTimeRuns()
	{
		StartRun();
		Place("doubleshotpowerup", 0.9f, 0);
		TestGame.RunUntil(() => PowerUpNotifierContoller.instance.isNotifying(), 3);
		Assert.Equal("MultiShot", TestGame.Text("CardTitle"));
		DismissCard("PowerUpCard");
		Assert.False(PauseController.instance.IsPaused());

		PowerUpController powerUps = MenuController.instance.powerUpController;
		float left = powerUps.GetPowerUpTime();
		Assert.Equal(5, HUD.instance.currentPowerup);
		Assert.NotNull(TestGame.Find("DoubleTurret0"));
		Assert.Null(TestGame.Find("DefaultTurret"));
		Host.SetMouseWorld(start + new Vector2(0, 6));
		Press(KeyCode.Mouse0);
		Assert.Equal(2, Active("Bullet").Count);
		Host.RunSeconds(1);
		Assert.InRange(powerUps.GetPowerUpTime(), left - 1.1f, left - 0.9f);
	}

	/// <summary>
	/// The asteroids within 9.5 units of the start are noted before the click. One click must empty
	/// the slot and count one use, and within a second every noted asteroid is gone and counted in
	/// the save. A second click on the empty slot adds no use.
	/// </summary>
	[Fact]
	public void TheUtilityButtonSetsOffTheEquippedBombOnce()
	{
		TestGame.Boot();
		Save.SetUtility(Utility.bomb);
		Begin();
		Place(NormalSpawnScript.instance.MedAstroids[0].name, 4, 0);
		GameObject[] near = Astroids().Where(a => Distance(a, start) < 9.5f).ToArray();
		Assert.NotEmpty(near);

		TestGame.Click("UtilityButton");
		Assert.Equal(Utility.empty, Save.GetCurrentUtility());
		Assert.Equal(1, Save.GetUtilitiesUsed());
		Host.RunSeconds(1);
		Assert.All(near, a => Assert.False(a.activeSelf));
		Assert.True(Save.GetTotalAstroidsDestroyed(0) >= near.Length);

		TestGame.Click("UtilityButton");
		Assert.Equal(1, Save.GetUtilitiesUsed());
	}

	/// <summary>
	/// Taking 80 leaves the bar at 0.2 of its width (20 of 100), and its colour must change within
	/// 0.4 seconds. After 3 money and 30 units flown, the last 20 damage opens the death menu at
	/// once, hides the ship and shows 30M. By the time the mission panel shows, the money is banked
	/// and the main menu lists it.
	/// </summary>
	[Fact]
	public void HitsEmptyTheHealthBarAndAtZeroTheRunIsShownBankedAndLeftForTheMenu()
	{
		StartRun();
		GameObject bar = TestGame.Find("HealthBar");
		Stats.instance.DecreasePlayerHealth(80);
		Host.RunFrames(2);
		Assert.Equal(0.2f, bar.transform.localScale.x, 3);
		Color tint = bar.GetComponent<SpriteRenderer>().color;
		Host.RunSeconds(0.4f);
		Assert.NotEqual(tint, bar.GetComponent<SpriteRenderer>().color);

		Stats.instance.AddMoney(3);
		FlyTo(start + new Vector2(30, 0));
		Host.RunFrames(1);
		Stats.instance.DecreasePlayerHealth(20);
		Assert.Equal(MenuController.MenuState.DeathMenu, MenuController.instance.currentState);
		Assert.False(Ship().activeSelf);
		Host.RunFrames(1);
		Assert.Equal("30M", TestGame.Text("DeathDistance"));

		TestGame.RunUntil(() => TestGame.Find("MissionPanel") != null, 6);
		Host.RunFrames(1);
		Assert.Equal(3, Save.GetCurrency());
		Assert.Equal("0/105", TestGame.Text("StarCount"));
		Assert.Equal("Distance I", TestGame.Text("EndMission1Title"));
		TestGame.RunUntil(() => MenuController.instance.currentState == MenuController.MenuState.MainMenu, 5);
		Assert.True(MenuController.instance.MainMenu.activeSelf);
		Host.RunFrames(1);
		Assert.Equal("3", TestGame.Text("Currency"));
	}

	/// <summary>
	/// At 3 units a second the ship must not move while paused, and it must gain more than 1 unit
	/// in half a second after resume. Retry puts back the start position and distance, and Quit
	/// goes straight to the main menu with the HUD hidden.
	/// </summary>
	[Fact]
	public void PauseHoldsPlayUntilResumeAndRetryAndQuitLeaveTheRun()
	{
		StartRun();
		Ship().rigidbody2D.velocity = new Vector2(3, 0);
		Press(KeyCode.P);
		Assert.True(PauseController.instance.IsPaused());
		Assert.Equal("Paused", TestGame.Text("PauseTitle"));
		Vector2 held = Ship().transform.position;
		Host.RunSeconds(0.5f);
		Assert.Equal(held, (Vector2)Ship().transform.position);

		TestGame.Click("PauseResume");
		Assert.False(PauseController.instance.IsPaused());
		Assert.Null(TestGame.Find("PauseTitle"));
		Host.RunSeconds(0.5f);
		Assert.True(Ship().transform.position.x > held.x + 1);

		// Retry resets the world: the enemy left beside the ship is gone.
		TestGame.Click("PauseButton");
		Place("Kamakazi", 4, 4);
		TestGame.Click("PauseRetry");
		Host.RunSeconds(1);
		Assert.Equal(MenuController.MenuState.GamePlay, MenuController.instance.currentState);
		Assert.False(PauseController.instance.IsPaused());
		Assert.Equal(start, (Vector2)Ship().transform.position);
		Assert.Equal("0M", TestGame.Text("Distance"));
		Assert.DoesNotContain(Active("Kamakazi"), k => Distance(k, start) < 10);

		TestGame.Click("PauseButton");
		TestGame.Click("PauseQuit");
		Assert.Equal(MenuController.MenuState.MainMenu, MenuController.instance.currentState);
		Assert.True(MenuController.instance.MainMenu.activeSelf);
		Assert.False(MenuController.instance.HUD.activeSelf);
	}

	/// <summary>
	/// Eight frames after a turret appears in view, the save must mark it found. At 1.2 seconds the
	/// toast sits between 0.8 and 0.9 of the height, and three seconds later it is above the top.
	/// For a turret 30 units right, the nearest arrow sits on the right edge, in the middle band.
	/// </summary>
	[Fact]
	public void ASightedEnemyIsRecordedAndToastedAndAnOffScreenOneGetsAnArrow()
	{
		StartRun();
		Assert.False(Save.IsEnemyFound((int)Enemy.Turret));
		Place("Turret", 5, 4);
		Host.RunFrames(8);
		Assert.True(Save.IsEnemyFound((int)Enemy.Turret));

		// The toast slides down into view, waits, and goes back up.
		Transform toast = TestGame.Find("Notifier").transform;
		Host.RunSeconds(1.2f);
		Assert.Equal("New Enemy Found", TestGame.Text("NotifierText"));
		Assert.InRange(OnScreen(toast.position).y, 0.8f, 0.9f);
		Host.RunSeconds(3);
		Assert.True(OnScreen(toast.position).y > 1);

		GameObject far = Place("Turret", 30, 0);
		Host.RunFrames(2);
		GameObject arrow = Active("Arrow").OrderBy(a => Distance(a, far.transform.position)).First();
		Assert.Equal(1, OnScreen(arrow.transform.position).x, 1);
		Assert.InRange(OnScreen(arrow.transform.position).y, 0.3f, 0.7f);
	}

	/// <summary>Where a point shows on the screen, 0 to 1 across and up.</summary>
	static Vector2 OnScreen(Vector3 world)
	{
		// Dividing by the screen size gives 0 to 1 inside the view; values past 1 are off screen,
		// as the toast check uses.
		Vector3 pixels = Camera.main.WorldToScreenPoint(world);
		return new Vector2(pixels.x / Screen.width, pixels.y / Screen.height);
	}

	/// <summary>
	/// Starting the tutorial from Options must set its flag again. Each card comes up in turn as
	/// the ship flies to 11.5, 21, 41, 61, 76 and 86 units. The groups spawned beside the ship are
	/// counted: 8 asteroids, 4 kamakazis and 8 money pieces. After the last card, play returns to
	/// the menu with the flag off.
	/// </summary>
	[Fact]
	public void TheTutorialFromOptionsGoesStepByStepAndEndsAtTheMenuWithItsFlagOff()
	{
		TestGame.Boot();
		Save.SetRunTurotial(false);
		TestGame.Click("OptionsButton");
		Host.RunSeconds(0.6f);
		TestGame.Click("TutorialButton");
		Assert.True(Save.ShouldRunTutoial());
		Host.RunSeconds(1);
		DismissCard("HintCard0");
		Host.RunSeconds(1.2f);
		Assert.Contains(Active("Hint"), h => Distance(h, start) < 3.5f);

		FlyTo(start + new Vector2(11.5f, 0));
		DismissCard("HintCard1");
		FlyTo(start + new Vector2(21, 0));
		Host.RunFrames(2);
		Assert.Equal(8, Active("Astroid_0").Count(a => Distance(a, Ship().transform.position) < 4.1f));
		DismissCard("HintCard2");
		FlyTo(start + new Vector2(41, 0));
		Host.RunFrames(2);
		Assert.Equal(4, Active("Kamakazi").Count(k => Distance(k, Ship().transform.position) < 4.5f));
		DismissCard("HintCard3");
		// The kamakazis ram the ship.
		TestGame.RunUntil(() => Active("Kamakazi").Count(k => Distance(k, Ship().transform.position) < 6) <= 1, 3);
		FlyTo(start + new Vector2(61, 0));
		Host.RunFrames(2);
		Assert.Equal(8, Active("JunkMoney").Count(m => Distance(m, Ship().transform.position) < 5.5f));
		DismissCard("HintCard4");
		FlyTo(start + new Vector2(76, 0));
		DismissCard("HintCard5");
		FlyTo(start + new Vector2(86, 0));
		DismissCard("HintCard6");

		TestGame.RunUntil(() => MenuController.instance.currentState == MenuController.MenuState.MainMenu, 4);
		Assert.Equal(MenuController.MenuState.MainMenu, MenuController.instance.currentState);
		Assert.False(Save.ShouldRunTutoial());
	}

	/// <summary>
	/// The saved volumes are read on Restart: music 0.5 shows as 0.35 on the music source, and
	/// effects 0.25 as 0.2 on AudioCenter. Dragging the effects ball to the middle of its track
	/// gives 0.4, which must hold after Back. Game music plays at 0.35, drops to 0.2 on pause and
	/// is back at 0.35 one frame after resume.
	/// </summary>
	[Fact]
	public void TheMenuLoopGivesWayToGameMusicMuffledWhilePausedAtTheSavedVolumes()
	{
		TestGame.Boot();
		Save.SetVolume(0.5f);
		Save.SetSFXVolume(0.25f);
		TestGame.Restart();
		TestGame.ToMainMenu();
		AudioSource music = MusicController.instance.audio;
		Assert.Equal("MenuLoop", music.clip.name);
		Assert.True(music.isPlaying);
		Assert.Equal(0.35f, music.volume, 3);
		Assert.Equal(0.2f, TestGame.Find("AudioCenter").audio.volume, 3);

		// The effects volume chosen in Options holds once Options is closed.
		TestGame.Click("OptionsButton");
		Host.RunSeconds(0.5f);
		TestGame.Drag("SfxBall", ((Vector2)TestGame.Find("SfxLeft").transform.position + (Vector2)TestGame.Find("SfxRight").transform.position) / 2);
		TestGame.Click("BackButton");
		Host.RunSeconds(1);
		Assert.Equal(0.4f, TestGame.Find("AudioCenter").audio.volume, 3);

		Begin();
		Assert.Equal("GameWhole", music.clip.name);
		Assert.True(music.isPlaying);
		Assert.Equal(0.35f, music.volume, 3);
		TestGame.Click("PauseButton");
		Assert.Equal(0.2f, music.volume, 3);
		TestGame.Click("PauseResume");
		Host.RunFrames(1);
		Assert.Equal(0.35f, music.volume, 3);
	}

	/// <summary>
	/// At 10 units a second, the camera must be more than half a unit ahead of the ship after one
	/// second. After a still flight of 110 units, the main tile of each background layer must be
	/// within 20.48 of the view's x.
	/// </summary>
	[Fact]
	public void TheCameraLeadsTheFlyingShipAndTheBackgroundTilesKeepUnderIt()
	{
		StartRun();
		CameraController camera = CameraController.instance;
		Ship().rigidbody2D.velocity = new Vector2(10, 0);
		Host.RunSeconds(1);
		Assert.True(camera.transform.position.x > Ship().transform.position.x + 0.5f);

		// Far out, the main tile of each layer has moved along to within half a tile of the view.
		Ship().rigidbody2D.velocity = Vector2.zero;
		FlyTo(start + new Vector2(110, 0));
		Host.RunSeconds(0.5f);
		float view = camera.transform.position.x;
		Assert.True(view > 100);
		Assert.InRange(Mathf.Abs(camera.farBackground.transform.position.x - view), 0, 20.48f);
		Assert.InRange(Mathf.Abs(camera.closeBackground.transform.position.x - view), 0, 20.48f);
	}

	/// <summary>
	/// The menus are rebuilt from the save by Restart and ToMainMenu, so currency, stars out of
	/// 105, mute and the thrust icon come from it. Each panel gets 0.6 seconds to come in. A
	/// mission index of 1 for slot 0 shows Collection I, and armor stage 2 reads as Level 3.
	/// </summary>
	[Fact]
	public void AfterARestartTheMenusShowTheSavedProgress()
	{
		TestGame.Boot();
		Save.AddCurrency(340);
		Save.AddStar(4);
		Save.SetMissionIndex(0, 1);
		Save.SetHighScore(260);
		Save.SetUpgradeStage(Upgrades.Armor, 2);
		Save.SetUtility(Utility.thrust);
		Save.SetMute(true);

		TestGame.Restart();
		TestGame.ToMainMenu();
		Assert.Equal("340", TestGame.Text("Currency"));
		Assert.Equal("4/105", TestGame.Text("Stars"));
		Assert.Null(TestGame.Find("SoundOn"));
		Assert.Equal(0, MusicController.instance.audio.volume);
		Assert.Same(TestGame.Find("Utility").GetComponent<UtilityButton>().Utilities[(int)Utility.thrust], TestGame.Find("UtilityIcon").GetComponent<SpriteRenderer>().sprite);

		TestGame.Click("HighScoreButton");
		Host.RunSeconds(0.6f);
		Assert.Equal("260M", TestGame.Text("HighScoreText"));
		TestGame.Click("MissionsButton");
		Host.RunSeconds(0.6f);
		Assert.Equal("Collection I", TestGame.Text("Mission0Title"));
		TestGame.Click("StoreButton");
		Host.RunSeconds(0.6f);
		TestGame.Click("UpgradesButton");
		Host.RunSeconds(0.6f);
		Assert.Equal("Armor: Level 3", TestGame.Text("ArmorTitle"));
	}
}
