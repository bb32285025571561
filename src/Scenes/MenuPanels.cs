/*
 * Builds the whole main menu in code: finds the camera and the GameController, creates a tree of
 * GameObjects under the camera, and fills the public fields of MainMenuController and of each
 * panel script with the objects it needs. Build is the only public entry. It calls the private
 * helpers, which wrap GameScenes factories or build one kind of piece: a panel, a scrolling store
 * list, a store card, a skin card, a leaderboard row template, an index page or a seek bar. Panels
 * stay active while they are filled and are switched off in one pass just before the root is
 * returned.
 */
using UnityEngine;

/// <summary>
/// Builds the main menu of the GamePlay scene: the root that MenuController.MainMenu points at,
/// holding MainMenuController, its buttons and its ten sub menu panels. The root is a child of the
/// main camera, so the layout that AdjustForResolution makes stays in view when the camera moves.
/// Panel contents are placed in world units within 3.5 of the sub menu's centre; every button has a
/// 1x0.8 box, and no two buttons shown together overlap at their centres.
/// </summary>
public static class MenuPanels
{
	/// <summary>
	/// Needs an active "Main Camera" carrying a Camera and a BoxCollider2D, and a "GameController"
	/// carrying MenuController and PowerUpController. GameObject.Find returns null for a missing or
	/// inactive object, and the GetComponent calls after it then throw NullReferenceException.
	/// </summary>
	public static GameObject Build()
	{
		GameObject cameraObject = GameObject.Find("Main Camera");
		GameObject gameController = GameObject.Find("GameController");
		MenuController menuController = gameController.GetComponent<MenuController>();

		GameObject root = Make("MainMenu", cameraObject, 0, 0);
		// Moves the root 10 units along the camera's local z while keeping x and y at the view
		// centre, so every x/y below is measured from the middle of the screen.
		root.transform.localPosition = new Vector3(0, 0, 10);
		// The Animator must exist before the two OnAnimator hooks below, which look it up with
		// GetComponent.
		root.AddComponent<Animator>();
		MainMenuController main = root.AddComponent<MainMenuController>();
		main.mainCamera = cameraObject.GetComponent<Camera>();
		main.powerUpController = gameController.GetComponent<PowerUpController>();
		// Half the view in world units; ResolutionChangeController lays the same places out again.
		float h = main.mainCamera.orthographicSize;
		// h * Screen.width is a float, so the division that follows is not integer division.
		// Example: size 5 on 1920x1080 gives w = 5 * 1920 / 1080 ≈ 8.89.
		float w = h * Screen.width / Screen.height;

		// Left column, anchored at the left edge of the screen.
		main.menu = Make("Menu", root, -w, 0);
		// Corner markers of the column's area: the top-left one 4 above the column's centre, the
		// bottom-right one 3.5 to the right of the screen edge and 4 below.
		main.topLeftMenu = Make("TopLeftMenu", main.menu, 0, 4).transform;
		main.bottomRightMenu = Make("BottomRightMenu", main.menu, 3.5f, -4).transform;
		main.rightOfMenu = Make("RightOfMenu", main.menu, 3.5f, 0).transform;
		// The six buttons are 1 apart in y with 0.8-high boxes, which leaves a gap of 0.2 between
		// neighbours. All sit 1.6 in from the left edge.
		main.storeButton = Button("StoreButton", main.menu, 1.6f, 3, "Store");
		main.highScoreButton = Button("HighScoreButton", main.menu, 1.6f, 2, "High Score");
		main.missionsButton = Button("MissionsButton", main.menu, 1.6f, 1, "Missions");
		main.indexButton = Button("IndexButton", main.menu, 1.6f, 0, "Index");
		// The field called creditsButton gets the button labelled Options, just as main.credits
		// below holds the Options panel.
		main.creditsButton = Button("OptionsButton", main.menu, 1.6f, -1, "Options");
		main.backButton = Button("BackButton", main.menu, 1.6f, -2, "Back");
		// The two sponsor buttons sit at -0.6 and +0.6 inside the group, so their centres are 1.2
		// apart and their 1-wide boxes have a gap of 0.2. More Games ends up at world x -w + 1.0.
		SoldaRioButtons sponsor = Make("Sponsor", main.menu, 1.6f, -3).AddComponent<SoldaRioButtons>();
		sponsor.moreGames = Button("MoreGamesButton", sponsor.gameObject, -0.6f, 0, "More Games");
		sponsor.like = Button("LikeButton", sponsor.gameObject, 0.6f, 0, "Like");
		sponsor.gameObject.AddComponent<SoldaRioItems>().items = new GameObject[] { sponsor.moreGames.gameObject, sponsor.like.gameObject };

		// With h = 5 the title sits at y 4. The currency and star containers pin to the left edge
		// at y 4 and -4, and their texts sit 1.5 inward.
		main.tittle = GameScenes.Picture("Title", root, 0, 0.8f * h).gameObject;
		main.currencyContainter = Make("CurrencyContainer", root, -w, 0.8f * h);
		main.currency = Text("Currency", main.currencyContainter, 1.5f, 0, "").gameObject;
		main.starContainer = Make("StarContainer", root, -w, -0.8f * h);
		main.starText = Text("Stars", main.starContainer, 1.5f, 0, "");

		// The container shares the sub menu's x of 1.75. Start and Tutorial are 2 apart inside it.
		main.startContainer = Make("StartContainer", root, 1.75f, -0.8f * h);
		main.start = Button("StartButton", main.startContainer, 0, 0, "Start");
		main.startButton = main.start.gameObject;
		main.tutorial = Button("TutorialStartButton", main.startContainer, 2, 0, "Tutorial");
		main.tutorialButton = main.tutorial.gameObject;

		// Top-right corner at 0.9w, 0.8h. musicButton and sound are the same MouseClicked, and the
		// "on" text hangs 0.6 below it as a child.
		main.sound = Button("SoundButton", root, 0.9f * w, 0.8f * h, "Sound");
		main.musicButton = main.sound;
		main.soundButton = main.sound.gameObject;
		main.volumeButton = Text("SoundOn", main.soundButton, 0, -0.6f, "on").gameObject;

		// Sits on the screen's exact bottom-right corner (w, -h). The icon is pulled 0.6 back
		// inward on both axes.
		main.utility = Make("Utility", root, w, -h);
		UtilityButton utilityButton = main.utility.AddComponent<UtilityButton>();
		utilityButton.Utilities = GameScenes.Sprites(7);
		utilityButton.spriteRenderer = Make("UtilityIcon", main.utility, -0.6f, 0.6f).AddComponent<SpriteRenderer>();
		utilityButton.spriteRenderer.gameObject.AddComponent<UtilityBox>();

		// The sub menu: the ten panels, centred in the space right of the column.
		main.subMenu = Make("SubMenu", root, 1.75f, 0);
		main.mask = GameScenes.Picture("Mask", main.subMenu, 0, 0).gameObject;
		// The animation's effect: SubMenuOff closes the sub menu, SubMenu opens it again.
		GameObject subMenu = main.subMenu;
		// The lambdas capture the local subMenu, which is never reassigned, so they act on the
		// object built here even if main.subMenu is changed later.
		Host.OnAnimator(root.GetComponent<Animator>(), "SubMenuOff", () => subMenu.SetActive(false));
		Host.OnAnimator(root.GetComponent<Animator>(), "SubMenu", () => subMenu.SetActive(true));

		// Store root: the three store buttons.
		main.store = Panel("Store", main.subMenu, "Store");
		StoreRootMenu storeRoot = main.store.AddComponent<StoreRootMenu>();
		// Three store buttons 3 apart; their transforms also go to StoreRootMenu below.
		main.upgradeStoreButton = Button("UpgradesButton", main.store, -3, 0, "Upgrades");
		main.utilitiesButton = Button("UtilitiesButton", main.store, 0, 0, "Utilities");
		main.skinsButton = Button("SkinsButton", main.store, 3, 0, "Skins");
		storeRoot.upgradesButton = main.upgradeStoreButton.transform;
		storeRoot.utilitiesButton = main.utilitiesButton.transform;
		storeRoot.skinsButton = main.skinsButton.transform;

		// Upgrade store: the ad card on top, then six upgrade cards (Upgrades.JunkRadar is sold by
		// nobody: no script reads its stage). Armor has stages 0 to 4, the others 0 to 3.
		main.upgradeStore = Panel("UpgradeStore", main.subMenu, "Upgrades");
		// Cards run from y 2.8 down to -2.6 in steps of 0.9, so 0.8-high boxes leave 0.1 between
		// cards. The top card's edge (3.2) and the bottom card's edge (-3.0) stay inside the list
		// window of 3.3 to -3.1.
		GameObject upgradeList = List("UpgradeList", main.upgradeStore);
		GameObject upgradeAd = AdCard("UpgradeAdCard", upgradeList, 2.8f, AdStoreItem.AdType.JunkPices);
		// Each cost array's length also sets how many description lines the card gets in
		// UpgradeCard: five for Armor, four for the others.
		UpgradeStoreItem[] upgrades = new UpgradeStoreItem[] {
			UpgradeCard(upgradeList, 1.9f, Upgrades.Armor, "Armor", new int[] { 100, 200, 400, 800, 0 }, "More plates on the hull"),
			UpgradeCard(upgradeList, 1.0f, Upgrades.WreakingBall, "Wrecking Ball", new int[] { 100, 200, 400, 0 }, "The ball smashes tougher junk"),
			UpgradeCard(upgradeList, 0.1f, Upgrades.Rammer, "Rammer", new int[] { 100, 200, 400, 0 }, "The rammer smashes tougher junk"),
			UpgradeCard(upgradeList, -0.8f, Upgrades.StealthMode, "Stealth Mode", new int[] { 100, 200, 400, 0 }, "Enemies lose you sooner"),
			UpgradeCard(upgradeList, -1.7f, Upgrades.EverlastingBullet, "Piercing Shot", new int[] { 100, 200, 400, 0 }, "Bullets go through more targets"),
			UpgradeCard(upgradeList, -2.6f, Upgrades.Doubleshot, "Double Shot", new int[] { 100, 200, 400, 0 }, "A bigger double turret") };
		// The flag must match the card type, because BuyButtons casts each card by it; a mismatch
		// throws InvalidCastException. The first card, Armor, is handed over as nextTopItem.
		BuyButtons(main.upgradeStore, true, upgradeAd, upgrades[0].transform, upgrades);

		// Utilities store: the ad card on top, then one card for each utility.
		main.utilites = Panel("Utilities", main.subMenu, "Utilities");
		GameObject utilityList = List("UtilityList", main.utilites);
		GameObject utilityAd = AdCard("UtilityAdCard", utilityList, 2.8f, AdStoreItem.AdType.Utilities);
		UtilitiesStore[] utilities = new UtilitiesStore[] {
			UtilityCard(utilityList, 1.9f, Utility.lightWeight, "Weight Reducer", 250),
			UtilityCard(utilityList, 1.0f, Utility.thrust, "Thruster", 300),
			UtilityCard(utilityList, 0.1f, Utility.bomb, "Atomic Bomb", 400),
			UtilityCard(utilityList, -0.8f, Utility.moneyMagnet, "Junk Magnet", 500),
			UtilityCard(utilityList, -1.7f, Utility.healthMagnet, "Health Magnet", 500),
			UtilityCard(utilityList, -2.6f, Utility.junkRadar, "Junk Radar", 300) };
		// The same wiring as the upgrade store, with false so the cards are cast as UtilitiesStore
		// and the Weight Reducer card is nextTopItem.
		BuyButtons(main.utilites, false, utilityAd, utilities[0].transform, utilities);

		// Skins: the regular skin is free, the other one is bought through the purchase dialog.
		main.skinsStore = Panel("Skins", main.subMenu, "Skins");
		// The cards sit at x ±2.5. The free skin gets an empty store id.
		SkinCard("NormalSkin", main.skinsStore, -2.5f, Skin.Normal, "", "free");
		SkinCard("GalacticWarsSkin", main.skinsStore, 2.5f, Skin.GalacticWars, "galactic_wars", "$0.99");
		// The Restore button sits at y -2, below the skin buttons at world y 0 (card y 1, button
		// -1).
		main.skinsStore.AddComponent<RestorePurchases>().button = Button("RestoreButton", main.skinsStore, 0, -2, "Restore Purchases");

		// High score: the best distance, the board buttons and the user name field. Only the psm
		// login group stays shown (HighScoreMenu.Start hides the others).
		main.highScores = Panel("HighScore", main.subMenu, "High Score");
		HighScoreMenu highScore = main.highScores.AddComponent<HighScoreMenu>();
		highScore.highScore = Text("HighScoreText", main.highScores, 0, 2, "");
		highScore.facebookTitle = Text("FacebookTitle", main.highScores, 0, 1, "Leaderboards").transform;
		// The psm buttons at -3, 0 and 3 sit on y 0. Every other login group is placed at the same
		// spot, y -2, so their buttons share positions.
		highScore.psm = Make("PSMGroup", main.highScores, 0, 0);
		main.publicPSM = Button("PublicBoardButton", highScore.psm, -3, 0, "Public Board");
		main.facebookFirendsButton = Button("FacebookBoardButton", highScore.psm, 0, 0, "Friends Board");
		main.psmAchivementButton = Button("AchievementsButton", highScore.psm, 3, 0, "Achievements");
		highScore.facebook = Make("FacebookGroup", main.highScores, 0, -2);
		main.achivementButton = Button("FacebookAchievementsButton", highScore.facebook, 3, 0, "Achievements");
		highScore.facebookWebStuff = Make("FacebookWebGroup", main.highScores, 0, -2);
		main.publicFriendsButton = Button("PublicFriendsButton", highScore.facebookWebStuff, -3, 0, "Public Board");
		highScore.google = Make("GoogleGroup", main.highScores, 0, -2);
		highScore.googlePlayHighScore = Button("GooglePlayHighScoreButton", highScore.google, -3, 0, "Google Play");
		highScore.googlePlayAchivement = Button("GooglePlayAchievementsButton", highScore.google, 3, 0, "Achievements");
		highScore.apple = Make("AppleGroup", main.highScores, 0, -2);
		highScore.gameCenterHighScore = Button("GameCenterHighScoreButton", highScore.apple, -3, 0, "Game Center");
		highScore.gameCenterAchivement = Button("GameCenterAchievementsButton", highScore.apple, 3, 0, "Achievements");
		highScore.amazon = Make("AmazonGroup", main.highScores, 0, -2);
		highScore.amazonHighScore = Button("AmazonHighScoreButton", highScore.amazon, -3, 0, "Amazon");
		highScore.amazonAchivement = Button("AmazonAchievementsButton", highScore.amazon, 3, 0, "Achievements");
		UserNameInput userName = main.highScores.AddComponent<UserNameInput>();
		// These six values are all UserNameInput receives from Build; the style starts as a
		// default GUIStyle.
		userName.myStyle = new GUIStyle();
		userName.font = 20;
		userName.width = 400;
		userName.height = 60;
		userName.Xposition = 0.55f;
		userName.Yposition = 0.7f;

		// Leaderboard rows. FacebookHighScore hides its own object in Awake, so the panel is built
		// active and its MenuScroll is on the same object as the rows.
		main.facebookFriendsScore = Make("Leaderboard", main.subMenu, 0, -0.4f);
		Text("LeaderboardTitle", main.facebookFriendsScore, 0, 3.4f, "Leaderboard");
		FacebookHighScore board = main.facebookFriendsScore.AddComponent<FacebookHighScore>();
		board.startingPosition = Make("RowsStart", main.facebookFriendsScore, 0, 2.6f).transform;
		board.scoreItem = ScoreRowPrefab();
		board.scroll = main.facebookFriendsScore.AddComponent<MenuScroll>();
		// Top and bottom of both scroll and window are the same transforms, at 3 and -2.8. Rows
		// start at 2.6, below the window top. Unlike the store lists, its scale is its own
		// transform.
		board.scroll.TopOfScroll = board.scroll.TopOfWindow = Make("LeaderboardTop", main.facebookFriendsScore, 0, 3).transform;
		board.scroll.BottomOfScroll = board.scroll.BottomOfWindow = Make("LeaderboardBottom", main.facebookFriendsScore, 0, -2.8f).transform;
		board.scroll.scale = main.facebookFriendsScore.transform;

		// Achievements.
		main.achivement = Panel("Achievements", main.subMenu, "Achievements");
		for (int i = 0; i < 3; i++)
		{
			// x = -3 + 3i gives -3, 0 and 3, and each lock text hangs 0.8 below its icon.
			AchivementItem achievement = Make("Achievement" + i, main.achivement, -3 + 3 * i, 1).AddComponent<AchivementItem>();
			achievement.index = i;
			achievement.icon = achievement.gameObject.AddComponent<SpriteRenderer>();
			achievement.lockText = Text("Achievement" + i + "Lock", achievement.gameObject, 0, -0.8f, "");
		}

		// Missions: one item per star tier.
		main.missions = Panel("Missions", main.subMenu, "Missions");
		for (int star = 0; star < 3; star++)
		{
			// y = 2.2 - 1.8 * star gives 2.2, 0.4 and -1.4. Each mission's texts span from +0.4 to
			// -0.8, so the lowest line lands at -2.2.
			MissionItem mission = Make("Mission" + star, main.missions, 0, 2.2f - 1.8f * star).AddComponent<MissionItem>();
			mission.star = star;
			mission.title = Text("Mission" + star + "Title", mission.gameObject, 0, 0.4f, "");
			mission.line1 = Text("Mission" + star + "Line1", mission.gameObject, 0, 0, "");
			mission.line2 = Text("Mission" + star + "Line2", mission.gameObject, 0, -0.4f, "");
			mission.line3 = Text("Mission" + star + "Line3", mission.gameObject, 0, -0.8f, "");
		}

		// Enemy index: one page per Enemy value.
		main.quit = Panel("Index", main.subMenu, "Index");
		IndexMenu index = main.quit.AddComponent<IndexMenu>();
		index.left = Button("IndexPrevious", main.quit, -4, -2.5f, "Previous");
		index.right = Button("IndexNext", main.quit, 4, -2.5f, "Next");
		// Each page stores its own (int)enemy, so this array's order need not follow the enum's
		// values. All eight pages share one position and start inactive.
		index.IndexItem = new GameObject[] {
			IndexPage(main.quit, Enemy.FlyTrap, "Fly Trap", "Snaps at ships that fly too close"),
			IndexPage(main.quit, Enemy.Kamakazi, "Kamakazi", "Rams the ship and blows up"),
			IndexPage(main.quit, Enemy.Arbalest, "Arbalest", "Shoots bolts from afar"),
			IndexPage(main.quit, Enemy.Gyre, "Gyre", "Spins around the ship"),
			IndexPage(main.quit, Enemy.Turret, "Turret", "Fixed gun that tracks the ship"),
			IndexPage(main.quit, Enemy.TwinHead, "Twin Head", "Two heads, one body"),
			IndexPage(main.quit, Enemy.BreathingGuy, "Breathing Guy", "A boss that breathes bombs"),
			IndexPage(main.quit, Enemy.DragonSnake, "Dragon Snake", "A boss that coils through the junk") };

		// Options (the panel MainMenuController calls credits): sliders, hints, UI scale,
		// credits and the tutorial.
		main.credits = Panel("Options", main.subMenu, "Options");
		OptionsMenu options = main.credits.AddComponent<OptionsMenu>();
		options.music = Slider("Music", main.credits, 2);
		options.sfx = Slider("Sfx", main.credits, 1);
		// The Scale bar is not kept on OptionsMenu; it is handed only to
		// ResolutionChangeController further down. The three bars sit at y 2, 1 and 0.
		SeekBar scaleSlider = Slider("Scale", main.credits, 0);
		options.hints = Button("HintsToggle", main.credits, -2, -1, "Hints").gameObject.AddComponent<Toggle>();
		// GetComponent returns the MouseClicked that Button created on the same object the Toggle
		// is on. The on and off texts both sit 0.5 below it.
		options.hints.mouseclick = options.hints.GetComponent<MouseClicked>();
		options.hints.on = Text("HintsOn", options.hints.gameObject, 0, -0.5f, "on").gameObject;
		options.hints.off = Text("HintsOff", options.hints.gameObject, 0, -0.5f, "off").gameObject;
		options.creditsButton = Button("CreditsButton", main.credits, -2, -2.3f, "Credits");
		options.tutorial = Button("TutorialButton", main.credits, 2, -2.3f, "Tutorial");
		// The credits scroll up a lane of their own, right of the options' buttons.
		options.credits = Make("Credits", main.credits, 4.5f, -3);
		Text("CreditsText", options.credits, 0, 0.8f, "Code, art and sound by the makers");
		options.credits.AddComponent<MenuCredits>().exit = Button("CreditsExit", options.credits, 0, 0, "Close");
		options.credits.SetActive(false);

		// Lays the menu out for the screen; its box is the camera's view box.
		ResolutionChangeController resolution = root.AddComponent<ResolutionChangeController>();
		resolution.mainMenu = main;
		// MenuController.HUD must already be set and must carry a HUD, or this line throws.
		resolution.hud = menuController.HUD.GetComponent<HUD>();
		resolution.box = cameraObject.GetComponent<BoxCollider2D>();
		resolution.scaleSlider = scaleSlider;

		// Nine panels are turned off here; the sub menu itself, the mask and the leaderboard stay
		// active.
		foreach (GameObject panel in new GameObject[] { main.store, main.upgradeStore, main.skinsStore, main.utilites, main.highScores, main.achivement, main.missions, main.quit, main.credits })
			panel.SetActive(false);
		return root;
	}

	/// <summary>
	/// Make and Text pass their arguments unchanged to GameScenes.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y)
	{
		return GameScenes.Make(name, parent, x, y);
	}

	static TextMesh Text(string name, GameObject parent, float x, float y, string text)
	{
		return GameScenes.Text(name, parent, x, y, text);
	}

	/// <summary>
	/// A clickable button with its label as its text (none for a null label).
	/// </summary>
	static MouseClicked Button(string name, GameObject parent, float x, float y, string label)
	{
		// The label is a TextMesh on the button's own object, so it is centred on the 1x0.8 box. A
		// null label adds no TextMesh, so GetComponent<TextMesh> on that button would find none.
		// An empty string still adds one, which SkinCard relies on.
		MouseClicked click = GameScenes.Button(name, parent, x, y, 1, 0.8f);
		if (label != null)
			click.gameObject.AddComponent<TextMesh>().text = label;
		return click;
	}

	static GameObject Panel(string name, GameObject subMenu, string title)
	{
		// Every panel sits on the sub menu's centre, with its title at 3.3, inside the 3.5 limit.
		GameObject panel = Make(name, subMenu, 0, 0);
		Text(name + "Title", panel, 0, 3.3f, title);
		return panel;
	}

	/// <summary>
	/// A store list; MenuScroll keeps it at y -0.4. Its ends are its window, so it never scrolls.
	/// </summary>
	static GameObject List(string name, GameObject panel)
	{
		GameObject list = Make(name, panel, 0, -0.4f);
		MenuScroll scroll = list.AddComponent<MenuScroll>();
		// In list space, 3.3 and -3.1 are 2.9 and -3.5 in the panel, because the list sits 0.4
		// lower. The panel title at 3.3 is therefore above the window.
		scroll.TopOfScroll = scroll.TopOfWindow = Make(name + "Top", list, 0, 3.3f).transform;
		scroll.BottomOfScroll = scroll.BottomOfWindow = Make(name + "Bottom", list, 0, -3.1f).transform;
		scroll.scale = panel.transform;
		return list;
	}

	/// <summary>
	/// A store card (StoreItem) whose own box, on its left part, is clear of its buy button.
	/// </summary>
	static GameObject Card(string name, GameObject list, float y)
	{
		// A 3-wide box at x -1.5 spans -3 to 0. The buy button at card x 4.5 (list x 3.0, box 2.5
		// to 3.5) and the cost text at card x 3 (list 1.5) both lie right of it.
		GameObject card = GameScenes.Button(name, list, -1.5f, y, 3, 0.8f).gameObject;
		card.AddComponent<Animator>();
		card.AddComponent<StoreItem>().topGameSprite = card;
		return card;
	}

	static GameObject AdCard(string name, GameObject list, float y, AdStoreItem.AdType type)
	{
		GameObject card = Card(name, list, y);
		AdStoreItem ad = card.AddComponent<AdStoreItem>();
		ad.adType = type;
		ad.title = Text(name + "Title", card, 0, 0.2f, "Free Junk");
		ad.description = Text(name + "Line", card, 0, -0.2f, "watch a video for 500 junk pieces");
		ad.icon = Make(name + "Icon", card, -1.2f, 0).AddComponent<SpriteRenderer>();
		ad.icons = GameScenes.Sprites(6);
		ad.buy = Button(name + "Buy", card, 4.5f, 0, "view ad");
		ad.buyButton = ad.buy.gameObject;
		// The TextMesh found here is the one Button added for the "view ad" label.
		ad.buttonText = ad.buy.GetComponent<TextMesh>();
		return card;
	}

	static UpgradeStoreItem UpgradeCard(GameObject list, float y, Upgrades type, string title, int[] cost, string line)
	{
		// The enum name gives the object names, e.g. Upgrades.Armor gives "ArmorCard" and
		// "ArmorBuy". The title string is kept on item.title while the title text starts empty.
		string name = type.ToString();
		GameObject card = Card(name + "Card", list, y);
		UpgradeStoreItem item = card.AddComponent<UpgradeStoreItem>();
		item.upgradeType = type;
		item.title = title;
		item.cost = cost;
		// The same line is copied once per stage; Armor's five costs give five copies.
		item.line = new string[cost.Length];
		for (int i = 0; i < cost.Length; i++)
			item.line[i] = line;
		item.titleName = Text(name + "Title", card, 0, 0.2f, "").gameObject;
		item.descriptionLine = Text(name + "Line", card, 0, -0.2f, "");
		item.costObject = Text(name + "Cost", card, 3, 0, "").gameObject;
		item.buyButton = Button(name + "Buy", card, 4.5f, 0, "buy").gameObject;
		return item;
	}

	static UtilitiesStore UtilityCard(GameObject list, float y, Utility utility, string title, int cost)
	{
		// Only the first letter is upper-cased: Utility.lightWeight gives "LightWeight", and
		// moneyMagnet gives "MoneyMagnet".
		string name = utility.ToString().Substring(0, 1).ToUpper() + utility.ToString().Substring(1);
		GameObject card = Card(name + "Card", list, y);
		UtilitiesStore store = card.AddComponent<UtilitiesStore>();
		store.utility = utility;
		store.cost = cost;
		Text(name + "Title", card, 0, 0, title);
		// The price shows as plain digits, e.g. 250 gives "250".
		Text(name + "Cost", card, 3, 0, "" + cost);
		store.buy = Button(name + "Buy", card, 4.5f, 0, "buy");
		store.buyButton = store.buy.gameObject;
		store.buySprite = store.buy.GetComponent<SpriteRenderer>();
		store.buyButton.AddComponent<BuyButtonOnEnable>().utilitiesStoreScript = store;
		return store;
	}

	static void BuyButtons(GameObject panel, bool upgrades, GameObject adItem, Transform nextTopItem, Component[] cards)
	{
		BuyButtonsController buyButtons = panel.AddComponent<BuyButtonsController>();
		buyButtons.upgrades = upgrades;
		buyButtons.adItem = adItem;
		buyButtons.nextTopItem = nextTopItem;
		// Two parallel arrays, one slot per card: slot i holds card i's object and the
		// MouseClicked of that card's buy button.
		buyButtons.buyButtons = new GameObject[cards.Length];
		buyButtons.buyButtonsScripts = new MouseClicked[cards.Length];
		for (int i = 0; i < cards.Length; i++)
		{
			buyButtons.buyButtons[i] = cards[i].gameObject;
			buyButtons.buyButtonsScripts[i] = (upgrades ? ((UpgradeStoreItem)cards[i]).buyButton : ((UtilitiesStore)cards[i]).buyButton).GetComponent<MouseClicked>();
		}
	}

	static void SkinCard(string name, GameObject panel, float x, Skin item, string storeId, string price)
	{
		// The card name text comes from the enum name. The button's label is "" rather than null,
		// so the TextMesh fetched just after exists.
		GameObject card = Make(name + "Card", panel, x, 1);
		Text(name + "Name", card, 0, 0.6f, item.ToString());
		MenuSkinItem skin = card.AddComponent<MenuSkinItem>();
		skin.item = item;
		skin.storeId = storeId;
		skin.priceText = Text(name + "Price", card, 0, 0, price);
		skin.buttonClick = Button(name + "Button", card, 0, -1, "");
		skin.buttonText = skin.buttonClick.GetComponent<TextMesh>();
	}

	/// <summary>
	/// The template for one leaderboard row; FacebookHighScore stacks copies by their bottom.
	/// </summary>
	static GameObject ScoreRowPrefab()
	{
		// RowTop at 0.25 and RowBottom at -0.5 mark a row 0.75 high. The picture frame at x -2
		// sits between place (-3) and name (-1).
		GameObject row = Host.NewPrefab("ScoreRow");
		scoreItem score = row.AddComponent<scoreItem>();
		score.place = Text("RowPlace", row, -3, 0, "");
		score.name = Text("RowName", row, -1, 0, "");
		score.score = Text("RowScore", row, 3, 0, "");
		score.top = Make("RowTop", row, 0, 0.25f).transform;
		score.bottom = Make("RowBottom", row, 0, -0.5f).transform;
		score.pictureFrame = Make("RowFrame", row, -2, 0);
		score.renderer = Make("RowPicture", score.pictureFrame, 0, 0).AddComponent<SpriteRenderer>();
		return row;
	}

	static GameObject IndexPage(GameObject panel, Enemy enemy, string title, string description)
	{
		// Concatenating the enum gives its name, e.g. "FlyTrapEntry". The "???" text and the
		// description share the spot at y -1, each in a one-element array.
		GameObject page = Make(enemy + "Entry", panel, 0, 0.5f);
		IndexEntry entry = page.AddComponent<IndexEntry>();
		entry.EnemyType = (int)enemy;
		entry.title = Text(enemy + "Name", page, 0, 2, title).gameObject;
		entry.icon = Make(enemy + "Icon", page, 0, 0.5f).AddComponent<SpriteRenderer>();
		entry.icon.sprite = new Sprite();
		entry.unknown = new GameObject[] { Text(enemy + "Unknown", page, 0, -1, "???").gameObject };
		entry.description = new GameObject[] { Text(enemy + "Description", page, 0, -1, description).gameObject };
		// Every page is built hidden; none is shown by Build.
		page.SetActive(false);
		return page;
	}

	/// <summary>
	/// A horizontal seek bar from x -2 to 2; the ball is what is dragged.
	/// </summary>
	static SeekBar Slider(string name, GameObject panel, float y)
	{
		// The label is placed on the panel, not the bar, at x -3.5: 1.5 left of the left stop at
		// -2. The ball starts on the left stop and, with a null label, carries no text.
		GameObject bar = Make(name + "Slider", panel, 0, y);
		Text(name + "Label", panel, -3.5f, y, name);
		SeekBar seekBar = bar.AddComponent<SeekBar>();
		seekBar.leftStop = Make(name + "Left", bar, -2, 0).transform;
		seekBar.rightStop = Make(name + "Right", bar, 2, 0).transform;
		seekBar.mouseClick = Button(name + "Ball", bar, -2, 0, null);
		seekBar.ball = seekBar.mouseClick.transform;
		return seekBar;
	}
}
