/*
 * Tests boot the game with TestGame, act through Host and read results back from scene text,
 * object presence and GameSaveManager. The helpers build on each other: Open clicks a button and
 * waits for the panel change. StartRun, FlyUntil and Die take a run from the start button to the
 * death menu, and WaitForMainMenu returns from there. A panel counts as open when its
 * "<panel>Title" object exists. The save, menu state and singletons carry over between steps, so
 * each assert depends on the clicks and waits that come before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// What the menus do, one test each, played as a player would: boot, click, drag, type, wait;
/// the asserts read what the game's own objects show or what it saved.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Menu panels in a fixed order; OpenPanels reports them in this order, not in the order they
	/// were opened.
	/// </summary>
	static readonly string[] Panels = { "Store", "UpgradeStore", "Utilities", "Skins", "HighScore", "Leaderboard", "Achievements", "Missions", "Index", "Options" };

	static GameSaveManager Save => GameSaveManager.instance;
	static bool Shown(string name) => TestGame.Find(name) != null;
	static string[] OpenPanels() => Panels.Where(panel => Shown(panel + "Title")).ToArray();
	/// <summary>
	/// World position with z dropped, so these can be averaged or offset as 2D points for drags.
	/// </summary>
	static Vector2 At(string name) => TestGame.Find(name).transform.position;

	/// <summary>Clicks each button in turn and waits for the menu to swap its panel (0.4 s) and
	/// the page to flicker in (0.35 s).</summary>
	static void Open(params string[] buttons)
	{
		foreach (string button in buttons)
		{
			Assert.True(Host.Click(button), button);
			// 0.8 s covers the 0.4 s swap plus the 0.35 s flicker (0.75 s), with a little to
			// spare.
			Host.RunSeconds(0.8f);
		}
	}

	/// <summary>The leaderboard rows shown, as place, name, score.</summary>
	static List<string[]> Rows()
	{
		List<string> shown = Host.Show();
		// Picks the shown lines that start with "<name>: " and keeps what follows, so "RowScore:
		// 321M" gives "321M".
		string[] Column(string name) => shown.Where(line => line.StartsWith(name + ": ")).Select(line => line.Substring(name.Length + 2)).ToArray();
		string[] places = Column("RowPlace"), names = Column("RowName"), scores = Column("RowScore");
		// Columns are paired by position, so row i takes the i-th place, name and score.
		return places.Select((place, i) => new[] { place, names[i], scores[i] }).ToList();
	}

	/// <summary>
	/// Tier 1 reads Mission1Title, Mission1Line1, Mission1Line2 and Mission1Line3, in that order.
	/// </summary>
	static string[] Mission(int tier) => new[] { "Title", "Line1", "Line2", "Line3" }.Select(part => TestGame.Text("Mission" + tier + part)).ToArray();

	/// <summary>Starts a run on a save past the tutorial, waits out the fade and closes the first-game card.</summary>
	static void StartRun()
	{
		// The tutorial flag is cleared first so that Start leads straight into GamePlay, which the
		// next assert checks.
		Save.SetRunTurotial(false);
		TestGame.Click("StartButton");
		Host.RunSeconds(2);
		Assert.Equal(MenuController.MenuState.GamePlay, MenuController.instance.currentState);
		// A paused game here means the first-game card is up; it is closed so that later frames
		// run the game.
		if (PauseController.instance.IsPaused())
			TestGame.Click("CardResume");
	}

	/// <summary>Fires to the ship's left, so the recoil flies it right, until the condition holds.</summary>
	static void FlyUntil(Func<bool> done, float seconds)
	{
		GameObject ship = MenuController.instance.player;
		Host.SetKey(KeyCode.Mouse0, true);
		// Frames are counted as 0.02 s each, so 3 seconds allows at most 150 frames; the loop
		// stops early once done() holds.
		for (int frame = 0; frame < seconds / 0.02f && !done(); frame++)
		{
			// The aim is reset every frame because the ship moves, which keeps the target 3 units
			// to its left.
			Host.SetMouseWorld((Vector2)ship.transform.position + new Vector2(-3, 0));
			Host.RunFrames(1);
		}
		// The button is released so that later frames do not keep firing.
		Host.SetKey(KeyCode.Mouse0, false);
	}

	/// <summary>The hit that ends the run, as an enemy's would through Health.</summary>
	static void Die()
	{
		// Damage equal to the current health leaves the ship at zero, so the menu must switch to
		// DeathMenu straight away.
		Stats.instance.DecreasePlayerHealth(Stats.instance.GetPlayerHealth());
		Assert.Equal(MenuController.MenuState.DeathMenu, MenuController.instance.currentState);
	}

	static void WaitForMainMenu()
	{
		// Capped at 1000 frames so a state that never returns ends the loop; the half second after
		// it lets the main menu panels settle.
		for (int i = 0; i < 1000 && MenuController.instance.currentState != MenuController.MenuState.MainMenu; i++)
			Host.RunFrames(1);
		Host.RunSeconds(0.5f);
	}

	[Fact]
	public void BootShowsTheLoadingScreenUntilTheJingleEndsThenTheMainMenu()
	{
		TestGame.Start();
		Host.RunFrames(1);
		Assert.True(Host.Click("SplashScreen"));
		GameObject loadingScreen = TestGame.Find("LoadingScreen");
		HashSet<string> loadingTexts = new HashSet<string>();
		// Collects the loading text once per frame for up to 100 frames; Single also checks that
		// exactly one LoadingText line is shown each frame.
		for (int i = 0; i < 100 && !SpawnPool.instance.doneLoading; i++)
		{
			loadingTexts.Add(Host.Show().Single(line => line.StartsWith("LoadingText: ")));
			Host.RunFrames(1);
		}
		// At least two different texts prove the loading text changes while the pool loads.
		Assert.True(loadingTexts.Count >= 2, string.Join(" | ", loadingTexts));
		Assert.True(SpawnPool.instance.doneLoading);
		Assert.NotNull(loadingScreen.GetComponent<LoadingScreen>());
		// Right after loading ends, the screen is still fully opaque and keeps its LoadingScreen
		// component; two seconds later the component is gone and the alpha is at or below zero.
		Assert.Equal(1f, loadingScreen.GetComponent<SpriteRenderer>().color.a);

		Host.RunSeconds(2);
		Assert.Null(loadingScreen.GetComponent<LoadingScreen>());
		Assert.True(loadingScreen.GetComponent<SpriteRenderer>().color.a <= 0);
		Assert.Equal(MenuController.MenuState.MainMenu, MenuController.instance.currentState);
		Assert.Equal("0", TestGame.Text("Currency"));
		Assert.Equal("0/105", TestGame.Text("Stars"));
	}

	[Fact]
	public void EachMenuButtonOpensItsPanelAndBackStepsUp()
	{
		TestGame.Boot();
		Assert.Empty(OpenPanels());
		// Each step must leave exactly one panel open. Back from UpgradeStore returns to Store,
		// Back from Achievements returns to HighScore, and the final Back after Options closes
		// them all.
		foreach (var (button, panel) in new[] { ("StoreButton", "Store"), ("UpgradesButton", "UpgradeStore"), ("BackButton", "Store"),
			("HighScoreButton", "HighScore"), ("AchievementsButton", "Achievements"), ("BackButton", "HighScore"),
			("MissionsButton", "Missions"), ("IndexButton", "Index"), ("OptionsButton", "Options") })
		{
			Open(button);
			Assert.Equal(new[] { panel }, OpenPanels());
		}
		Open("BackButton");
		Assert.Empty(OpenPanels());
	}

	[Fact]
	public void SoundButtonMutesAndUnmutesMusicAndEffectsAndSavesIt()
	{
		TestGame.Boot();
		AudioSource music = MusicController.instance.GetComponent<AudioSource>();
		// Compared to 3 decimal places, since the volume is a float.
		Assert.Equal(0.7f, music.volume, 3);

		TestGame.Click("SoundButton");
		Assert.Equal(0f, music.volume);
		Assert.False(SFXHUDController.instance.playSFX);
		Assert.True(Save.GetMute());
		Assert.False(Shown("SoundOn"));

		TestGame.Click("SoundButton");
		// Muting is checked at once, but unmuting only after one frame.
		Host.RunFrames(1);
		Assert.Equal(0.7f, music.volume, 3);
		Assert.True(SFXHUDController.instance.playSFX);
		Assert.False(Save.GetMute());
		Assert.True(Shown("SoundOn"));
	}

	[Fact]
	public void OptionsSaveVolumesHintsAndScaleScrollCreditsAndStartTheTutorial()
	{
		TestGame.Boot();
		Open("OptionsButton");
		// The ball is dropped at the middle of its track, which saves 0.5. Music then plays at 0.5
		// × 0.7 = 0.35, the 0.7 being the full volume seen in the sound test.
		TestGame.Drag("MusicBall", (At("MusicLeft") + At("MusicRight")) / 2);
		// Dropping one unit past the left end gives 0, so the slider value is clamped at its low
		// end.
		TestGame.Drag("SfxBall", At("SfxLeft") - new Vector2(1, 0));
		TestGame.Drag("ScaleBall", At("ScaleLeft") - new Vector2(1, 0));
		Assert.Equal(0.5f, Save.GetVolume(), 3);
		Assert.Equal(0.35f, MusicController.instance.GetComponent<AudioSource>().volume, 3);
		Assert.Equal(0f, Save.GetSFXVolume());
		Assert.Equal(0f, Save.GetPov());
		// 0.8 of the 16:9 layout at the smallest UI scale.
		Assert.Equal(0.8f, TestGame.Find("Menu").transform.localScale.x, 3);

		TestGame.Click("HintsToggle");
		Assert.True(Save.GetHints());
		Assert.True(Shown("HintsOn"));

		TestGame.Click("CreditsButton");
		// Credits scroll upward: after one second the text must sit more than 0.5 units higher.
		float start = At("CreditsText").y;
		Host.RunSeconds(1);
		Assert.True(At("CreditsText").y > start + 0.5f);
		TestGame.Click("CreditsExit");
		Assert.False(Shown("CreditsText"));

		// The flag is cleared first so that the assert proves the button sets it, as well as
		// moving the menu to LoadReset.
		Save.SetRunTurotial(false);
		TestGame.Click("TutorialButton");
		Assert.True(Save.ShouldRunTutoial());
		Assert.Equal(MenuController.MenuState.LoadReset, MenuController.instance.currentState);
	}

	[Fact]
	public void BuyingAnUpgradeLevelChargesItsCostAndAnUnaffordableOneIsGreyedAndBuysNothing()
	{
		TestGame.Boot();
		// With 150, level 1 armor costs 100, leaving 50. The next level costs 200, which is more
		// than 50, so its button turns half transparent and a second click changes nothing.
		Save.AddCurrency(150);
		Open("StoreButton", "UpgradesButton");
		SpriteRenderer buy = TestGame.Find("ArmorBuy").GetComponent<SpriteRenderer>();
		Assert.Equal("Armor: Level 1", TestGame.Text("ArmorTitle"));
		Assert.Equal(1f, buy.color.a);

		TestGame.Click("ArmorBuy");
		Assert.Equal(50, Save.GetCurrency());
		Assert.Equal("50", TestGame.Text("Currency"));
		Assert.Equal(1, Save.GetUpgradeStage(Upgrades.Armor));
		Assert.Equal("Armor: Level 2", TestGame.Text("ArmorTitle"));
		Assert.Equal("200", TestGame.Text("ArmorCost"));

		Assert.Equal(0.5f, buy.color.a);
		TestGame.Click("ArmorBuy");
		Assert.Equal(50, Save.GetCurrency());
		Assert.Equal(1, Save.GetUpgradeStage(Upgrades.Armor));
	}

	[Fact]
	public void BuyingAUtilityEquipsItAndASecondBuyIsRefusedWhileItIsEquipped()
	{
		TestGame.Boot();
		// With 600, thrust costs 300. The LightWeight buy is refused because thrust is still
		// equipped, and the currency stays at 300.
		Save.AddCurrency(600);
		Open("StoreButton", "UtilitiesButton");
		TestGame.Click("ThrustBuy");
		Host.RunFrames(1);
		Assert.Equal(Utility.thrust, Save.GetCurrentUtility());
		Assert.Equal(300, Save.GetCurrency());
		// Same reference: the icon sprite must be the thrust entry of the UtilityButton's
		// Utilities array.
		Assert.Same(TestGame.Find("Utility").GetComponent<UtilityButton>().Utilities[(int)Utility.thrust], TestGame.Find("UtilityIcon").GetComponent<SpriteRenderer>().sprite);

		TestGame.Click("LightWeightBuy");
		Assert.Equal(Utility.thrust, Save.GetCurrentUtility());
		Assert.Equal(300, Save.GetCurrency());
	}

	[Fact]
	public void ThePaidSkinStaysLockedTheFreeSkinActivatesAndRestoreChangesNothing()
	{
		TestGame.Boot();
		// Skin index 1 is set first so the free skin shows "activate" rather than "active" before
		// it is clicked.
		Save.SetSkinIndex(1);
		Open("StoreButton", "SkinsButton");
		Assert.Equal("activate", TestGame.Text("NormalSkinButton"));
		Assert.Equal("buy", TestGame.Text("GalacticWarsSkinButton"));

		// The paid skin is not bought, so a click followed by two frames still leaves its button
		// reading "buy".
		TestGame.Click("GalacticWarsSkinButton");
		Host.RunFrames(2);
		Assert.Equal("buy", TestGame.Text("GalacticWarsSkinButton"));

		TestGame.Click("NormalSkinButton");
		Assert.Equal("active", TestGame.Text("NormalSkinButton"));
		Assert.Equal(0, Save.GetSkinIndex());

		// Restore leaves the bought flag false and the free skin active.
		TestGame.Click("RestoreButton");
		Host.RunFrames(2);
		Assert.Equal("buy", TestGame.Text("GalacticWarsSkinButton"));
		Assert.Equal("active", TestGame.Text("NormalSkinButton"));
		Assert.False(Save.IsBoughtSkin());
		Assert.Equal(0, Save.GetSkinIndex());
	}

	[Fact]
	public void TheRewardedAdCardsStayHiddenAndTheFirstCardTakesTheirPlace()
	{
		TestGame.Boot();
		Open("StoreButton", "UpgradesButton");
		// The extra second gives any ad card time to appear before the asserts check that it stays
		// hidden.
		Host.RunSeconds(1);
		Assert.False(Shown("UpgradeAdCard"));
		// With the ad card hidden, the first card takes the top slot at local y 2.8.
		Assert.Equal(2.8f, TestGame.Find("ArmorCard").transform.localPosition.y, 3);
		Open("BackButton", "UtilitiesButton");
		Host.RunSeconds(1);
		Assert.False(Shown("UtilityAdCard"));
		Assert.Equal(2.8f, TestGame.Find("LightWeightCard").transform.localPosition.y, 3);
	}

	[Fact]
	public void IndexPagesWrapAndShowDetailsOnlyForFoundEnemies()
	{
		TestGame.Boot();
		// Only the Kamakazi is marked found, so its page shows details and the others show their
		// Unknown objects.
		Save.EnemyFound((int)Enemy.Kamakazi);
		Open("IndexButton");
		Assert.True(Shown("FlyTrapUnknown"));
		Assert.False(Shown("FlyTrapName"));

		Open("IndexNext");
		Assert.False(Shown("FlyTrapUnknown"));
		Assert.Equal("Kamakazi", TestGame.Text("KamakaziName"));
		Assert.True(Shown("KamakaziDescription"));
		Assert.False(Shown("KamakaziUnknown"));

		// Two steps back from the Kamakazi page wrap past the first page to the DragonSnake page.
		// One step forward from there wraps again to the FlyTrap page, which shows that the index
		// wraps at both ends.
		Open("IndexPrevious", "IndexPrevious");
		Assert.True(Shown("DragonSnakeUnknown"));
		Open("IndexNext");
		Assert.True(Shown("FlyTrapUnknown"));
	}

	[Fact]
	public void MissionsPanelShowsEachTiersCurrentMissionAndProgress()
	{
		TestGame.Boot();
		// 250 meters show in the distance tier, and one Gyre kill shows as "Current: 1" in the
		// destruction tier.
		Save.AddDistance(250);
		Save.AddEnemyDestroyed(Enemy.Gyre);
		Open("MissionsButton");
		Assert.Equal(new[] { "Distance I", "Get To", "Sector 2", "Current: 1" }, Mission(0));
		Assert.Equal(new[] { "Navigator I", "Travel", "1,000 Meters", "Current: 250" }, Mission(1));
		Assert.Equal(new[] { "Total", "Destruction II", "Kill 300", "Current: 1" }, Mission(2));
	}

	[Fact]
	public void MeetingAGoalInPlayShowsTheToastAndTheRunPaysItsStarsAndMovesTheTierOn()
	{
		TestGame.Boot();
		// Earlier runs flew 995 of the 1,000 meters of the two-star mission "Navigator I".
		Save.AddDistance(995);
		StartRun();
		// Flies for up to 3 s, until the remaining 5 meters are covered and the notifier title
		// reads "Mission Completed".
		FlyUntil(() => NotifierController.instance.titleText.text == "Mission Completed", 3);
		Assert.Equal("Mission Completed", TestGame.Text("NotifierText"));
		// The stars are not paid at the toast; they are paid only once the run has ended, as the
		// next asserts show.
		Assert.Equal(0, Save.GetStar());

		Die();
		WaitForMainMenu();
		Assert.Equal(2, Save.GetStar());
		Assert.Equal("2/105", TestGame.Text("Stars"));
		// Only tier 1 moves on to its next mission; tiers 0 and 2 stay at index 0.
		Assert.Equal(new[] { 0, 1, 0 }, new[] { 0, 1, 2 }.Select(tier => Save.GetMissionIndex(tier)));
		Open("MissionsButton");
		Assert.Equal("Destroy III", TestGame.Text("Mission1Title"));
	}

	[Fact]
	public void TheRunDistanceIsShownAndOnlyABetterOneIsANewBest()
	{
		TestGame.Boot();
		StartRun();
		// The distance is read before the death, because the death screen and the high score must
		// show this same value with "M" after it.
		FlyUntil(() => Stats.instance.GetDistance() >= 10, 5);
		int distance = Stats.instance.GetDistance();
		Die();
		Assert.Equal(distance + "M", TestGame.Text("DeathDistance"));
		bool newBest = false;
		// Polls 60 frames, and NewHighScore only has to be seen in one of them.
		for (int i = 0; i < 60; i++, Host.RunFrames(1))
			newBest |= Shown("NewHighScore");
		Assert.True(newBest);
		WaitForMainMenu();
		Assert.Equal(new[] { "HighScore" }, OpenPanels());
		Assert.Equal(distance + "M", TestGame.Text("HighScoreText"));

		// The second run dies at 0M, which is below the saved best, so NewHighScore must stay
		// hidden and the best must keep its earlier value.
		StartRun();
		Die();
		Assert.Equal("0M", TestGame.Text("DeathDistance"));
		for (int i = 0; i < 60; i++, Host.RunFrames(1))
			Assert.False(Shown("NewHighScore"));
		WaitForMainMenu();
		Assert.Equal(distance, Save.GetHighScore());
		Assert.Equal(distance + "M", TestGame.Text("HighScoreText"));
	}

	[Fact]
	public void TheTypedUserNameIsSavedInLowerCaseButNotThePlaceholder()
	{
		TestGame.Boot();
		Open("HighScoreButton");
		Assert.Equal("", Save.GetUserName());
		// One frame lets the text field take the typed text. Typing the placeholder text itself
		// leaves the saved name empty.
		Host.Type("Enter User Name");
		Host.RunFrames(1);
		Assert.Equal("", Save.GetUserName());
		// The saved name is the field text in lower case.
		Host.Type("Ace Pilot");
		Host.RunFrames(1);
		Assert.Equal("ace pilot", Save.GetUserName());
	}

	[Fact]
	public void PublicBoardAsksForANameThenSubmitsTheBestAndListsTheTopRankers()
	{
		TestGame.Boot();
		Save.SetHighScore(321);
		Open("HighScoreButton", "PublicBoardButton");
		// With no user name saved, the board asks for one and the HighScore panel stays open.
		Assert.Equal("Enter Username", TestGame.Text("NotifierText"));
		Assert.Equal(new[] { "HighScore" }, OpenPanels());

		// Once a name is typed, the same button opens the board. The best of 321 is listed under
		// the lower-cased name.
		Host.Type("Rookie");
		Host.RunFrames(1);
		Open("PublicBoardButton");
		Host.RunSeconds(1);
		Assert.Equal(new[] { "Leaderboard" }, OpenPanels());
		List<string[]> rows = Rows();
		// Places must run 1, 2, 3 and on, one per row, in order.
		Assert.Equal(Enumerable.Range(1, rows.Count).Select(place => "" + place), rows.Select(row => row[0]));
		Assert.Contains(rows, row => row[1] == "rookie" && row[2] == "321M");
		Assert.False(Shown("LoadingNotice"));
	}

	[Fact]
	public void FriendsBoardSignsInSubmitsTheBestAndListsTheFriendsRows()
	{
		TestGame.Boot();
		Save.SetHighScore(456);
		Open("HighScoreButton", "FacebookBoardButton");
		Host.RunSeconds(1);
		// One second is enough for sign-in; the friends board then lists the player first with the
		// 456 best.
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(new[] { "Leaderboard" }, OpenPanels());
		Assert.Contains(Rows(), row => row[0] == "1" && row[1] == "Player" && row[2] == "456M");
	}

	[Fact]
	public void SponsorButtonsOpenTheirUrls()
	{
		TestGame.Boot();
		// OpenURL prints "OpenURL: " and the address to the console, so the test captures console
		// output to see which addresses were opened.
		StringWriter printed = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(printed);
		try
		{
			TestGame.Click("MoreGamesButton");
			TestGame.Click("LikeButton");
		}
		finally
		{
			// The console is restored in finally, so a click that throws does not leave later
			// output captured.
			Console.SetOut(console);
		}
		// Other printed lines are filtered out; the two addresses must appear in click order.
		Assert.Equal(new[] { "OpenURL: http://sponsor.example/MoreGames", "OpenURL: http://www.facebook.com/SponsorPage" },
			printed.ToString().Split('\n').Select(line => line.Trim()).Where(line => line.StartsWith("OpenURL")));
	}
}
