/*
 * Builds the GamePlay overlay and wires it into existing objects, then returns the new
 * MenuController. Build expects gameController to already carry PowerUpController and
 * TutorialController, and player to carry ShipController; a missing one gives a null reference
 * when its fields are set. Objects are made through GameScenes, each under the parent passed and
 * at the x, y passed. The same few objects are handed to several components so they all share
 * them: the HUD money icon, the utility button and the pause panel's Animator. Panels start
 * inactive, and callbacks on named Animator triggers decide which one shows.
 */
using UnityEngine;

/// <summary>
/// What GamePlay shows over the world, all children of the main camera so they stay in view: the
/// HUD, the pause, death and mission panels (switched by the pause menu's Animator), the fade and
/// the notifiers; then the MenuController that holds them, added after the HUD so that the HUD's
/// Start runs before MenuController.Start hides it.
/// </summary>
public static class GamePlayHud
{
	/// <summary>
	/// Every Build call makes a fresh set of objects under the camera, so it is meant to run once
	/// per GamePlay scene.
	/// </summary>
	public static MenuController Build(Camera camera, GameObject gameController, GameObject player)
	{
		PowerUpController powerUpController = gameController.GetComponent<PowerUpController>();
		GameObject view = camera.gameObject;

		// ---- HUD: laid out from the bottom-left corner of the view, at 1.65 scale, as
		// HUD.AdjustForResolution places it ----
		float scale = 1.65f;
		float halfHeight = camera.orthographicSize;
		// halfHeight is a float, so the product is a float before the divide and the screen ratio
		// is not cut to a whole number. For example, size 5 on a 1920 by 1080 screen gives a
		// halfWidth of about 8.89.
		float halfWidth = halfHeight * Screen.width / Screen.height;
		// These are the view's size in the HUD's own units, because the HUD is scaled by 1.65.
		// With the numbers above, width is about 10.77 and height about 6.06, so (width, height)
		// is the top-right corner and (0, 0) the bottom-left.
		float width = 2 * halfWidth / scale;
		float height = 2 * halfHeight / scale;
		GameObject hudObject = GameScenes.Make("HUD", view, -halfWidth, -halfHeight);
		hudObject.transform.localScale = new Vector3(scale, scale, 1);
		HUD hud = hudObject.AddComponent<HUD>();
		hud.mainCamera = camera;
		hud.gameController = gameController;

		// The counters hang from the top edge: currency at the top-left, sector at the top-right
		// with its children at negative x, and distance at the top centre.
		hud.currencyCounter = GameScenes.Make("CurrencyCounter", hudObject, 0, height);
		hud.MoneyIcon = GameScenes.Picture("MoneyIcon", hud.currencyCounter, 0.7f, -0.7f).transform;
		hud.currencyAmountText = GameScenes.Text("CurrencyAmount", hud.currencyCounter, 1.6f, -0.7f, "0").gameObject;
		hud.sectorCounter = GameScenes.Make("SectorCounter", hudObject, width, height);
		hud.sectorCounterText = GameScenes.Text("SectorText", hud.sectorCounter, -3, -0.7f, "").gameObject;
		hud.SectorPosition = GameScenes.Make("SectorPosition", hud.sectorCounter, -1, -0.7f).transform;
		hud.distanceCounter = GameScenes.Text("Distance", hudObject, width / 2, height - 0.7f, "0M").gameObject;

		hud.healthBarSprite = GameScenes.Picture("HealthBar", hudObject, 1, 1);
		hud.healthBar = hud.healthBarSprite.transform;
		hud.blinkTime = 0.3f;
		// The blink colour is given as 0 to 255 channels; these values make an opaque red.
		hud.healthWarningR = 216;
		hud.healthWarningG = 0;
		hud.healthWarningB = 0;
		hud.healthWarningA = 255;
		hud.warning = Host.NewClip("HealthWarning", 1f);

		// Indexed by PowerUpController.GetPowerUpInt(): 0-5 and 10 (none).
		hud.powerUpIcon = GameScenes.Picture("PowerUpIcon", hudObject, 1, 2.5f).transform;
		hud.powerUpBar = GameScenes.Picture("PowerUpBar", hudObject, 1, 2.5f).transform;
		// There are 11 slots so that index 10, the no power-up value, is in range.
		hud.powerUpIconSprite = GameScenes.Sprites(11);
		hud.powerUpBarSprite = GameScenes.Sprites(11);

		hud.utility = GameScenes.Make("UtilityBox", hudObject, width, 0);
		hud.utility.AddComponent<UtilityBox>();
		// The button sits 1.2 units in and up from the UtilityBox's bottom-right corner.
		MouseClicked utilityButton = GameScenes.Button("UtilityButton", hud.utility, -1.2f, 1.2f, 1.5f, 1.5f);
		UtilityButton utilityIcon = utilityButton.gameObject.AddComponent<UtilityButton>();
		utilityIcon.spriteRenderer = utilityButton.GetComponent<SpriteRenderer>();
		// Indexed by the Utility enum: empty and the six utilities.
		utilityIcon.Utilities = GameScenes.Sprites(7);
		hud.utilityRenderer = GameScenes.Picture("UtilityBar", hud.utility, -2.4f, 1.2f);
		hud.utilityBar = hud.utilityRenderer.transform;
		// The same MouseClicked goes to PowerUpController and ShipController, so both watch the
		// one button the HUD shows.
		powerUpController.utilityButton = utilityButton;
		player.GetComponent<ShipController>().utilityButton = utilityButton;

		hud.pauseButton = GameScenes.Button("PauseButton", hudObject, width - 1, height - 2.2f, 1.5f, 1.5f);
		hud.pauseOpen = Host.NewClip("PauseOpen", 0.3f);
		hud.pauseClose = Host.NewClip("PauseClose", 0.3f);

		TutorialController tutorial = gameController.GetComponent<TutorialController>();
		tutorial.distanceArrow = GameScenes.Picture("DistanceArrow", hudObject, width / 2, height - 2).gameObject;
		tutorial.moneyArrow = GameScenes.Picture("MoneyArrow", hudObject, 1.6f, height - 2).gameObject;
		// Both tutorial arrows start hidden.
		tutorial.distanceArrow.SetActive(false);
		tutorial.moneyArrow.SetActive(false);

		// ---- pause panel: carries the Animator that HUD (hudButton) and MenuController drive ----
		GameObject pausePanel = GameScenes.Make("PauseMenu", view, 0, 0);
		// The Animator has no controller assigned here. What its triggers do comes only from the
		// OnAnimator callbacks registered further down.
		Animator animator = pausePanel.AddComponent<Animator>();
		// The HUD's hudButton is the pause panel's transform, not a button of its own.
		hud.hudButton = pausePanel.transform;
		GameScenes.Text("PauseTitle", pausePanel, 0, 3, "Paused");
		PauseMenu pauseMenu = pausePanel.AddComponent<PauseMenu>();
		pauseMenu.resume = LabelledButton("PauseResume", pausePanel, 0, 1, "Resume");
		pauseMenu.retry = LabelledButton("PauseRetry", pausePanel, 0, -0.5f, "Retry");
		pauseMenu.quit = LabelledButton("PauseQuit", pausePanel, 0, -2, "Quit");
		// The hints switch as an on/off pair, here where no options menu writes the setting back.
		Hints hintsSwitch = LabelledButton("PauseHints", pausePanel, 0, -3.5f, "Hints").AddComponent<Hints>();
		hintsSwitch.mouseclick = hintsSwitch.GetComponent<MouseClicked>();
		hintsSwitch.on = GameScenes.Text("PauseHintsOn", hintsSwitch.gameObject, 2.5f, 0, "on").gameObject;
		hintsSwitch.off = GameScenes.Text("PauseHintsOff", hintsSwitch.gameObject, 2.5f, 0, "off").gameObject;
		pauseMenu.HUD = hudObject.transform;
		pauseMenu.powerUpController = powerUpController;
		pauseMenu.pauseButton = hud.pauseButton;
		// The panel starts hidden; only the Pause trigger callback shows it.
		pausePanel.SetActive(false);

		// ---- death panel: run distance, new best, run money counted into the currency ----
		GameObject deathPanel = GameScenes.Make("DeathMenu", view, 0, 0);
		GameScenes.Text("DeathTitle", deathPanel, 0, 4, "Game Over");
		DeathMenu deathMenu = deathPanel.AddComponent<DeathMenu>();
		deathMenu.distanceText = GameScenes.Text("DeathDistance", deathPanel, 0, 2.5f, "");
		deathMenu.NewHighScore = GameScenes.Text("NewHighScore", deathPanel, 0, 1.5f, "New Best!").gameObject;
		deathMenu.NewHighScore.SetActive(false);
		CurrencyDeathAnimation currency = deathPanel.AddComponent<CurrencyDeathAnimation>();
		// The count animation runs from the HUD's money icon to the DeathCurrency text. It updates
		// the same currency text object the HUD uses, and drives the shared Animator.
		currency.starting = hud.MoneyIcon;
		currency.ending = GameScenes.Text("DeathCurrency", deathPanel, 0, 0, "").transform;
		currency.currency = currency.ending.gameObject;
		currency.hudCurrency = hud.currencyAmountText;
		currency.animator = animator;
		currency.moneyCount = Host.NewClip("MoneyCount", 0.1f);
		// The one money piece is a prefab with an empty Sprite, so the pieces have a renderer but
		// show no picture.
		GameObject moneyPiece = Host.NewPrefab("MoneyPiece");
		moneyPiece.AddComponent<SpriteRenderer>().sprite = new Sprite();
		currency.moneyPices = new GameObject[] { moneyPiece };
		deathPanel.SetActive(false);

		// ---- mission panel: the three current missions; completed ones pay their stars ----
		GameObject missionPanel = GameScenes.Make("MissionPanel", view, 0, 0);
		MissionAnimation missionAnimation = missionPanel.AddComponent<MissionAnimation>();
		// Each tier gets its own card, 3 units apart from top to bottom. Tier 0 sits at y 3 and
		// has one star, tier 2 sits at y -3 and has three.
		missionAnimation.MissionOne = Mission(missionPanel, 0, 3);
		missionAnimation.MissionTwo = Mission(missionPanel, 1, 0);
		missionAnimation.MissionThree = Mission(missionPanel, 2, -3);
		missionAnimation.OneMissionStars = Stars(missionAnimation.MissionOne, "OneStar", 1);
		missionAnimation.TwoMissionStars = Stars(missionAnimation.MissionTwo, "TwoStar", 2);
		missionAnimation.ThreeMissionStars = Stars(missionAnimation.MissionThree, "ThreeStar", 3);
		missionAnimation.starIcon = GameScenes.Picture("StarIcon", missionPanel, 6, 5).transform;
		missionAnimation.starCount = GameScenes.Text("StarCount", missionPanel, 7.5f, 5, "");
		missionPanel.SetActive(false);

		// These callbacks chain the panels. Pause shows the pause panel, and UnPause or CloseNow
		// hide it. Dead swaps it for the death panel, and CurrencyDone then swaps the death panel
		// for the mission panel. All three panels start inactive, so no panel shows before its
		// trigger.
		Host.OnAnimator(animator, "Pause", () => pausePanel.SetActive(true));
		Host.OnAnimator(animator, "UnPause", () => pausePanel.SetActive(false));
		Host.OnAnimator(animator, "CloseNow", () => pausePanel.SetActive(false));
		Host.OnAnimator(animator, "Dead", () => { pausePanel.SetActive(false); deathPanel.SetActive(true); });
		Host.OnAnimator(animator, "CurrencyDone", () => { deathPanel.SetActive(false); missionPanel.SetActive(true); });

		// ---- fade to black between the menu and a run ----
		SpriteRenderer fade = GameScenes.Picture("FadeToBlack", view, 0, 0);
		// The overlay starts as fully transparent black and inactive.
		fade.color = new Color(0, 0, 0, 0);
		FadeToBlack fadeToBlack = fade.gameObject.AddComponent<FadeToBlack>();
		fadeToBlack.player = player;
		fadeToBlack.mainCamera = camera.gameObject;
		fadeToBlack.HUD = hudObject;
		fade.gameObject.SetActive(false);

		// ---- toasts sliding down from the top ----
		GameObject notifier = GameScenes.Make("Notifier", view, 0, halfHeight + 1);
		NotifierController notifierController = notifier.AddComponent<NotifierController>();
		notifierController.titleText = GameScenes.Text("NotifierText", notifier, 0, 0, "");
		notifierController.justText = notifierController.titleText.gameObject;
		notifierController.iconAndText = GameScenes.Make("NotifierAchievement", notifier, 0, 0);
		notifierController.achivementText = GameScenes.Text("NotifierAchievementText", notifierController.iconAndText, 0.5f, 0, "");
		notifierController.achivementSprite = GameScenes.Picture("NotifierAchievementIcon", notifierController.iconAndText, -2, 0);
		// Both notifier forms start hidden, one for plain text and one with an icon and text.
		notifierController.justText.SetActive(false);
		notifierController.iconAndText.SetActive(false);
		hud.Notifier = notifier;

		// ---- power-up and hint cards: slide to the centre and pause play until resumed ----
		GameObject cards = GameScenes.Make("PowerUpNotifier", view, 0, 2 * halfHeight);
		PowerUpNotifierContoller cardController = cards.AddComponent<PowerUpNotifierContoller>();
		cardController.hud = hud;
		cardController.powerUpNotification = GameScenes.Make("PowerUpCard", cards, 0, 0);
		cardController.titleText = GameScenes.Text("CardTitle", cardController.powerUpNotification, 0, 3, "");
		cardController.line1Text = GameScenes.Text("CardLine1", cardController.powerUpNotification, 0, 2, "");
		cardController.line2Text = GameScenes.Text("CardLine2", cardController.powerUpNotification, 0, 1.3f, "");
		cardController.line3Text = GameScenes.Text("CardLine3", cardController.powerUpNotification, 0, 0.6f, "");
		cardController.line4Text = GameScenes.Text("CardLine4", cardController.powerUpNotification, 0, -0.1f, "");
		cardController.line5Text = GameScenes.Text("CardLine5", cardController.powerUpNotification, 0, -0.8f, "");
		cardController.powerUpSprite = GameScenes.Picture("CardIcon", cardController.powerUpNotification, -4, 3);
		cardController.powerUpSprites = GameScenes.Sprites(7);
		cardController.powerUpNotification.SetActive(false);
		// Hint card i shows hints[i], so the order of this array is the order of the cards'
		// indices.
		string[] hints = {
			"Your engines are busted: fire the turret and the recoil moves you",
			"Keep going: the distance you fly is your score",
			"Asteroids ahead: shoot them out of your way",
			"Enemies ahead: shoot them before they ram you",
			"Pick up junk: money, and health to repair the ship",
			"Your money is banked into currency when the run ends",
			"That is all: good luck out there"
		};
		cardController.customNotification = new GameObject[hints.Length];
		for (int i = 0; i < hints.Length; i++)
		{
			cardController.customNotification[i] = GameScenes.Text("HintCard" + i, cards, 0, 1, hints[i]).gameObject;
			cardController.customNotification[i].SetActive(false);
		}
		cardController.resumeButton = GameScenes.Button("CardResume", cards, 0, -3, 3, 1.2f);
		cardController.resumeCollider = cardController.resumeButton.GetComponent<BoxCollider2D>();
		// The resume and show-again colliders both start disabled while no card is up.
		cardController.resumeCollider.enabled = false;
		MouseClicked showAgainButton = GameScenes.Button("CardShowAgain", cards, 4, -3, 1, 1);
		// CheckBox sits on the show-again button's own object and uses that object's MouseClicked.
		cardController.showAgain = showAgainButton.gameObject.AddComponent<CheckBox>();
		cardController.showAgain.mouseclick = showAgainButton;
		cardController.showAgain.check = GameScenes.Picture("CardShowAgainCheck", showAgainButton.gameObject, 0, 0).gameObject;
		cardController.checkBoxCollider = showAgainButton.GetComponent<BoxCollider2D>();
		cardController.checkBoxCollider.enabled = false;
		cardController.showNotificationCheckBox = showAgainButton.gameObject;
		hud.powerUpNotifier = cards.transform;

		// ---- the "Loading..." notice the leaderboards show while they wait ----
		LoadingNotification loading = gameController.AddComponent<LoadingNotification>();
		// The notice is a child of the camera and is centred in the view.
		loading.loadingNotification = GameScenes.Text("LoadingNotice", view, 0, 0, "Loading...").gameObject;
		loading.loadingNotification.SetActive(false);

		// ---- the MenuController, starting at the main menu ----
		MenuController menuController = gameController.AddComponent<MenuController>();
		// The controller is added last and is set to begin at the main menu. It gets the same HUD,
		// fade, pause panel and PowerUpController built above.
		menuController.startingState = MenuController.MenuState.MainMenu;
		menuController.player = player;
		menuController.HUD = hudObject;
		menuController.FadeToBlack = fade.gameObject;
		menuController.PauseMenu = pausePanel;
		menuController.powerUpController = powerUpController;
		menuController.deathSound = Host.NewClip("Death", 1.5f);
		return menuController;
	}

	static GameObject LabelledButton(string name, GameObject parent, float x, float y, string label)
	{
		// Every labelled button is 4 by 1.2 units, and its TextMesh label sits on the button
		// object itself.
		MouseClicked button = GameScenes.Button(name, parent, x, y, 4, 1.2f);
		// The GameObject is returned, not the MouseClicked, so callers such as the hints switch
		// can add components to it.
		button.gameObject.AddComponent<TextMesh>().text = label;
		return button.gameObject;
	}

	/// <summary>
	/// One mission card of the end-of-run panel, showing the current mission of a tier.
	/// </summary>
	static GameObject Mission(GameObject panel, int tier, float y)
	{
		// Card names count from 1, so tier 0 becomes EndMission1 and its texts EndMission1Title,
		// EndMission1Line1 and so on.
		GameObject card = GameScenes.Make("EndMission" + (tier + 1), panel, -2, y);
		MissionItem item = card.AddComponent<MissionItem>();
		// The tier number is stored in star: 0, 1 or 2.
		item.star = tier;
		item.title = GameScenes.Text("EndMission" + (tier + 1) + "Title", card, 0, 0.9f, "");
		item.line1 = GameScenes.Text("EndMission" + (tier + 1) + "Line1", card, 0, 0.3f, "");
		item.line2 = GameScenes.Text("EndMission" + (tier + 1) + "Line2", card, 0, -0.3f, "");
		item.line3 = GameScenes.Text("EndMission" + (tier + 1) + "Line3", card, 0, -0.9f, "");
		return card;
	}

	static GameObject[] Stars(GameObject card, string name, int count)
	{
		GameObject[] stars = new GameObject[count];
		for (int i = 0; i < count; i++)
			stars[i] = GameScenes.Picture(name + i, card, 5 + i, 0).gameObject;
		return stars;
	}
}
