/*
 * Drives the main menu: each time it is enabled it plays a short start delay and fade-in through
 * its Animator, then in the idle state it polls its MouseClicked buttons every frame, refreshes
 * the currency readout and chooses which sub menu comes next. A button press sets clicked, fires
 * the SubMenuOff and SubMenu animator triggers and writes a target name to nextSubMenu;
 * SwitchMenuDelay, run at the end of every Update, waits just over 0.4 seconds before hiding every
 * sub menu object and showing the one whose name matches. AdjustForResolution pins the menu pieces
 * to screen fractions through the main camera and scales the mask from the size Start records, so
 * Start must have run before it. Starting play and muting are handed off to MenuController,
 * MusicController, SFXHUDController and GameSaveManager.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine.Cloud.Analytics;



public class MainMenuController : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so other scripts can reach the menu without holding a reference.
	/// </summary>
	public static MainMenuController instance;
	public Camera mainCamera;
	public GameObject menu;
	public GameObject startContainer;
	public GameObject tittle;
	public GameObject subMenu;
	public GameObject utility;
	public GameObject soundButton;
	public GameObject volumeButton;
	public GameObject tutorialButton;
	public GameObject startButton;

	public Transform topLeftMenu;
	public Transform bottomRightMenu;
	/// <summary>
	/// Polled through IsMouseDown only while the menu is in the idle state.
	/// </summary>
	public MouseClicked storeButton;
	public MouseClicked upgradeStoreButton;
	public MouseClicked utilitiesButton;
	public MouseClicked highScoreButton;
	public MouseClicked indexButton;
	public MouseClicked missionsButton;
	public MouseClicked creditsButton;
	public MouseClicked backButton;
	public MouseClicked start;
	public MouseClicked tutorial;
	public MouseClicked sound;
	public MouseClicked musicButton;
	public MouseClicked skinsButton;
	public MouseClicked facebookFirendsButton;
	public MouseClicked publicFriendsButton;
	public MouseClicked achivementButton;
	public MouseClicked psmAchivementButton;
	public MouseClicked publicPSM;

	/// <summary>
	/// currentSubMenu names the sub menu object now shown and nextSubMenu the one requested; while
	/// they differ, SwitchMenuDelay counts time toward a swap. Both start empty, so nothing is
	/// swapped until a button sets nextSubMenu.
	/// </summary>
	public string currentSubMenu = "";
	private string nextSubMenu = "";
	public GameObject mask;
	public GameObject store;
	public GameObject upgradeStore;
	public GameObject skinsStore;
	public GameObject facebookFriendsScore;
	public GameObject utilites;
	public GameObject missions;
	public GameObject credits;
	public GameObject highScores;
	public GameObject achivement;
	public GameObject quit;

	public GameObject currency;
	public GameObject currencyContainter;

	public TextMesh starText;
	public GameObject starContainer;
	public Transform rightOfMenu;

	
	public PowerUpController powerUpController;
	
	private Animator animatior;
	/// <summary>
	/// Timer for the startDelay and fadeIn phases.
	/// </summary>
	private float time = 0;
	private float subMenuTime;
	/// <summary>
	/// state is the intro phase; clicked is the sub menu button last chosen, used to ignore repeat
	/// presses and to decide where the back button leads.
	/// </summary>
	private State state;
	private Clicked clicked;

	private TextMesh currencyText;

	/// <summary>
	/// Holds the mask's original x and z scale, so AdjustForResolution always scales from the
	/// original size and repeated calls do not compound.
	/// </summary>
	private Vector2 maskStartingScale;
	private int addCount = 1;

	/// <summary>
	/// Last currency value written to the text, so the TextMesh is only rewritten when the saved
	/// value changes.
	/// </summary>
	private int displayedCurrency;

	/// <summary>
	/// Set by ShowHighscores and consumed by the next OnEnable.
	/// </summary>
	private bool showHighscores = false;

	/// <summary>
	/// Never read or written.
	/// </summary>
	private static Dictionary<string, int> bd;



	void Awake()
	{

		instance = this;
		
	}


	void OnEnable()
	{

		if (GameSaveManager.instance.ShouldRunTutoial())
		{
			startButton.SetActive(true);
			tutorialButton.SetActive(false);
		}
		else
		{
			startButton.SetActive(true);
			tutorialButton.SetActive(false);
		}

		// Counts enables but nothing reads it.
		addCount++;
		// Each enable restarts the intro from the start delay with no sub menu button chosen, so
		// the fade plays again every time the menu is shown.
		time = 0;
		
		state = State.startDelay;
		clicked = Clicked.none;
		// OnEnable runs before Start on the first activation, so the Animator and currency
		// TextMesh are fetched here as well.
		animatior = GetComponent<Animator>();
		currencyText = currency.GetComponent<TextMesh>();

		// If reading the save data throws, both readouts are set to empty text and enabling
		// carries on.
		try
		{
			displayedCurrency = GameSaveManager.instance.GetCurrency();
			// Stars are shown out of a fixed 105, so 42 stars reads "42/105".
			starText.text = GameSaveManager.instance.GetStar() + "/105";
			currencyText.text = "" + displayedCurrency;
		}
		catch (System.Exception e)
		{
			currencyText.text = "";
			starText.text = "";
		}

		// Opens the high score sub menu straight away: clicked was just reset to none, so only the
		// SubMenu trigger fires, and SwitchMenuDelay swaps the object in once its wait passes. The
		// flag is then cleared so the request applies to one enable only.
		if (showHighscores)
		{
			if(clicked != Clicked.highScore){
				if(clicked != Clicked.none)
				animatior.SetTrigger("SubMenuOff");
				clicked = Clicked.highScore;
				animatior.SetTrigger("SubMenu");
				nextSubMenu = "HighScore";
				animatior.speed = 1;
			}
			showHighscores = false;
		}
	}

	void Start()
	{

		// Only x and z are kept because AdjustForResolution scales the mask on x and z and holds y
		// at 1.
		maskStartingScale = new Vector2(mask.transform.localScale.x, mask.transform.localScale.z);


		// The volume button is shown only while the saved setting is not muted.
		volumeButton.SetActive(! GameSaveManager.instance.GetMute());
		animatior = GetComponent<Animator>();
		currencyText = currency.GetComponent<TextMesh>();

		try
		{
			displayedCurrency = GameSaveManager.instance.GetCurrency();
			starText.text = "" + GameSaveManager.instance.GetStar() + "/105";
			currencyText.text = "" + GameSaveManager.instance.GetCurrency();
		}
		catch (System.Exception e)
		{
			currencyText.text = "";
			starText.text = "";
		}


	}


	public void PauseAnimation()
	{
	}

	public void UnPauseAnimation()
	{
	}

	public void AdjustForResolution(float scaleModifier)
	{

		// Compares the screen aspect with 16:9 (about 1.778): a 1280×800 screen gives 1.6 / 1.778
		// = 0.9, so with a scaleModifier of 1 the menu shrinks to 90%; a 16:9 screen gives exactly
		// scaleModifier.
		float scalePercent = ((float)Screen.width / (float)Screen.height)  / (1920f/1080f) * scaleModifier;
		
		menu.transform.localScale = new Vector3(scalePercent, scalePercent, 1);
	


		// The menu is anchored at the left edge, half way up the screen.
		Vector3 pos = mainCamera.ScreenToWorldPoint(new Vector2(0, Screen.height * .5f));
		menu.transform.position = new Vector3(pos.x, pos.y, menu.transform.position.z);

		// Centres the sub menu in the screen space right of rightOfMenu: with that marker at
		// screen x 600 on a 1920-wide screen, x is 600 + (1920 − 600) × 0.5 = 1260, at half
		// height.
		pos = mainCamera.ScreenToWorldPoint(new Vector2(mainCamera.WorldToScreenPoint(rightOfMenu.position).x + (Screen.width - mainCamera.WorldToScreenPoint(rightOfMenu.position).x)*.5f, Screen.height * .5f));
		subMenu.transform.position = new Vector3(pos.x, pos.y, subMenu.transform.position.z);

		// The mask gets the same scale factor, is drawn on the HUD sorting layer at order 10 and
		// is moved over the sub menu.
		mask.transform.localScale = new Vector3(maskStartingScale.x * scalePercent, 1, maskStartingScale.y * scalePercent);
		mask.renderer.sortingLayerName = "HUD";
		mask.renderer.sortingOrder = 10;

		mask.transform.position = new Vector3(subMenu.transform.position.x, subMenu.transform.position.y, mask.transform.position.z);
		
		// The start container shares the sub menu's x but sits 10% of the screen height above the
		// bottom.
		pos = mainCamera.ScreenToWorldPoint(new Vector2(mainCamera.WorldToScreenPoint(rightOfMenu.position).x + (Screen.width - mainCamera.WorldToScreenPoint(rightOfMenu.position).x)*.5f, Screen.height * .1f));
		startContainer.transform.position = new Vector3(pos.x, pos.y, startContainer.transform.position.z);
		
		
		// The remaining pieces are pinned to screen fractions: the title at top centre 10% down,
		// currency at the left edge 10% down, stars at the left edge 10% up, utility at the bottom
		// right corner, and the sound button 5% in from the right and 10% down. Each keeps its own
		// z.
		pos = mainCamera.ScreenToWorldPoint(new Vector2(Screen.width * .5f, Screen.height - Screen.height * .1f));
		tittle.transform.position = new Vector3(pos.x, pos.y, tittle.transform.position.z);
		
		
		pos = mainCamera.ScreenToWorldPoint(new Vector2(0, Screen.height - Screen.height * .1f));
		currencyContainter.transform.position = new Vector3(pos.x, pos.y, currencyContainter.transform.position.z);
		
		pos = mainCamera.ScreenToWorldPoint(new Vector2(0, Screen.height * .1f));
		starContainer.transform.position = new Vector3(pos.x, pos.y, starContainer.transform.position.z);
		
		
		pos = mainCamera.ScreenToWorldPoint(new Vector2(Screen.width, 0));
		utility.transform.position = new Vector3(pos.x, pos.y, utility.transform.position.z);
		
		pos = mainCamera.ScreenToWorldPoint(new Vector2(Screen.width - Screen.width * .05f, Screen.height - Screen.height * .1f));
		soundButton.transform.position = new Vector3(pos.x, pos.y, soundButton.transform.position.z);
		
		
		
		
		
	}
	

	void Update()
	{

		
		switch (state)
		{
	        // startDelay holds the Animator's Start bool false for just over 0.1 seconds, then
	        // resets the timer and moves to fadeIn, which sets Start true.
	        case State.startDelay:
			animatior.speed = 1;
			animatior.SetBool("Start", false);
			time += Time.deltaTime;
			if (time > .1f)
			{
				time = 0;
				state = State.fadeIn;

			}
			break;
	        case State.fadeIn:
			animatior.SetBool("Start", true);
			// SwitchMenuDelay counts on subMenuTime, so this wait does not shorten its own.
			time += Time.deltaTime;
			// After just over 0.3 seconds of fade-in the menu goes idle, the only state that reads
			// buttons.
			if (time > .3f)
			{
				state = State.idle;

			}

			break;
	        // Nothing in this class sets fadeOut; in that state Update only runs SwitchMenuDelay.
	        case State.fadeOut:

			break;
	        case State.idle:
			// Errors from the save manager are swallowed so button polling still runs on this
			// frame.
			try
			{
				if(displayedCurrency != GameSaveManager.instance.GetCurrency()){
					displayedCurrency = GameSaveManager.instance.GetCurrency();
					currencyText.text = displayedCurrency.ToString();
				}
			}catch(System.Exception e){

			}

			// Each sub menu button follows one pattern: a press on the sub menu already chosen is
			// ignored, SubMenuOff fires only if some sub menu was chosen, then SubMenu fires, the
			// target name goes to nextSubMenu and the Animator runs at speed 1. The checks run in
			// order, so if several buttons are down on one frame the last one checked sets clicked
			// and nextSubMenu.
			if (highScoreButton.IsMouseDown() && clicked != Clicked.highScore)
			{
				if (clicked != Clicked.none)
				animatior.SetTrigger("SubMenuOff");
				clicked = Clicked.highScore;
				animatior.SetTrigger("SubMenu");
				nextSubMenu = "HighScore";
				animatior.speed = 1;
			}

			if (storeButton.GetComponent<MouseClicked>().IsMouseDown() && clicked != Clicked.store)
			{
				if (clicked != Clicked.none)
					animatior.SetTrigger("SubMenuOff");
				clicked = Clicked.store;
				animatior.SetTrigger("SubMenu");
				nextSubMenu = "Store";
				animatior.speed = 1;
			}

			if (upgradeStoreButton.IsMouseDown() && clicked != Clicked.upgradeStore)
			{
				if (clicked != Clicked.none)
					animatior.SetTrigger("SubMenuOff");
				clicked = Clicked.upgradeStore;
				animatior.SetTrigger("SubMenu");
				nextSubMenu = "UpgradeStore";
				animatior.speed = 1;
			}

			if (skinsButton.IsMouseDown() && clicked != Clicked.skins)
			{
				if (clicked != Clicked.none)
					animatior.SetTrigger("SubMenuOff");
				clicked = Clicked.skins;
				animatior.SetTrigger("SubMenu");
				nextSubMenu = "Skins";
				animatior.speed = 1;
			}

			if (utilitiesButton.IsMouseDown() && clicked != Clicked.utilities)
			{
				if (clicked != Clicked.none)
					animatior.SetTrigger("SubMenuOff");
				clicked = Clicked.utilities;
				animatior.SetTrigger("SubMenu");
				nextSubMenu = "Utilities";
				animatior.speed = 1;
			}
			// The friends and public score buttons both show the loading notice and ask app42 for
			// scores before opening the same FacebookHighScore sub menu; both count as
			// facebookHighScore, so while either is open the other button is ignored.
			if (facebookFirendsButton.IsMouseDown() && clicked != Clicked.facebookHighScore)
			{
				LoadingNotification.instance.Display();
				GameSaveManager.instance.app42.LoadFriendsHighScores();

				
				if (clicked != Clicked.none)
					animatior.SetTrigger("SubMenuOff");
				clicked = Clicked.facebookHighScore;
				animatior.SetTrigger("SubMenu");
				nextSubMenu = "FacebookHighScore";
				animatior.speed = 1;
			}
			if (publicFriendsButton.IsMouseDown() && clicked != Clicked.facebookHighScore)
			{
				LoadingNotification.instance.Display();
				GameSaveManager.instance.app42.LoadPublicHighScores();

				
				if (clicked != Clicked.none)
					animatior.SetTrigger("SubMenuOff");
				clicked = Clicked.facebookHighScore;
				animatior.SetTrigger("SubMenu");
				nextSubMenu = "FacebookHighScore";
				animatior.speed = 1;
			}

			// Needs a user name that is neither empty nor the "Enter User Name" placeholder,
			// otherwise it queues an "Enter Username" notice. The name is checked before clicked,
			// so the notice appears even while the score sub menu is already open.
			if(publicPSM.IsMouseDown()){
				if(!GameSaveManager.instance.GetUserName().Equals("") && !GameSaveManager.instance.GetUserName().Equals("Enter User Name")){
					if(clicked != Clicked.facebookHighScore){
						LoadingNotification.instance.Display();
						GameSaveManager.instance.app42.LoadPublicHighScores();
						
						if (clicked != Clicked.none)
							animatior.SetTrigger("SubMenuOff");
						clicked = Clicked.facebookHighScore;
						animatior.SetTrigger("SubMenu");
						nextSubMenu = "FacebookHighScore";
						animatior.speed = 1;
					}
				}else{
					NotifierController.instance.stringBuffer.Enqueue("Enter Username");
				}
					
				
			}


			if (achivementButton.IsMouseDown() && clicked != Clicked.achivement)
			{
				if (clicked != Clicked.none)
					animatior.SetTrigger("SubMenuOff");
				clicked = Clicked.achivement;
				animatior.SetTrigger("SubMenu");
				nextSubMenu = "Achivement";
				animatior.speed = 1;
			}

			// Opens the same Achivement sub menu as the achievement button and counts as the same
			// choice.
			if (psmAchivementButton.IsMouseDown() && clicked != Clicked.achivement)
			{
				if (clicked != Clicked.none)
					animatior.SetTrigger("SubMenuOff");
				clicked = Clicked.achivement;
				animatior.SetTrigger("SubMenu");
				nextSubMenu = "Achivement";
				animatior.speed = 1;
			}


			// Back goes up one level: upgrade store, utilities and skins return to Store; friends
			// scores and achievements return to HighScore; anything else fires SubMenuOff and
			// clears clicked.
			if (backButton.IsMouseDown())
			{

				if(clicked == Clicked.upgradeStore || clicked == Clicked.utilities || clicked == Clicked.skins){
					animatior.SetTrigger("SubMenuOff");
					clicked = Clicked.store;
					animatior.SetTrigger("SubMenu");
					nextSubMenu = "Store";
					animatior.speed = 1;
				}else
					if(clicked == Clicked.facebookHighScore || clicked == Clicked.achivement){
					animatior.SetTrigger("SubMenuOff");
					clicked = Clicked.highScore;
					animatior.SetTrigger("SubMenu");
					nextSubMenu = "HighScore";
					animatior.speed = 1;
				}else{
					animatior.SetTrigger("SubMenuOff");
					clicked = Clicked.none;
					animatior.speed = 1;
				}

			}
			



			// The index button opens the Quit sub menu.
			if (indexButton.IsMouseDown() && clicked != Clicked.quite)
			{
				if (clicked != Clicked.none)
					animatior.SetTrigger("SubMenuOff");
				clicked = Clicked.quite;
				animatior.SetTrigger("SubMenu");
				nextSubMenu = "Quit";
				animatior.speed = 1;
			}
			
			if (missionsButton.IsMouseDown() && clicked != Clicked.mission)
			{
				if (clicked != Clicked.none)
					animatior.SetTrigger("SubMenuOff");
				clicked = Clicked.mission;
				animatior.SetTrigger("SubMenu");
				nextSubMenu = "Missions";
				animatior.speed = 1;
			}
			
			if (creditsButton.IsMouseDown() && clicked != Clicked.credits)
			{
				if (clicked != Clicked.none)
					animatior.SetTrigger("SubMenuOff");
				clicked = Clicked.credits;
				animatior.SetTrigger("SubMenu");
				nextSubMenu = "Credits";
				animatior.speed = 1;
			}

			// Start and tutorial both hand off to MenuController's LoadReset state; this menu does
			// not leave idle itself.
			if (start.IsMouseDown())
			{

				MenuController.instance.ChangeState(MenuController.MenuState.LoadReset);
				
				
			}


			if (tutorial.IsMouseDown())
			{


				MenuController.instance.ChangeState(MenuController.MenuState.LoadReset);
				
				
			}

			// The return value of MusicController.Mute decides the rest: true hides the volume
			// button, mutes SFX and saves mute; false does the reverse. Start reads the saved
			// value to set the volume button next time.
			if (sound.IsMouseDown())
			{
				if(MusicController.instance.Mute()){
					volumeButton.SetActive(false);
					SFXHUDController.instance.MuteEverything(true);
					GameSaveManager.instance.SetMute(true);
				}else{
					volumeButton.SetActive(true);
					SFXHUDController.instance.MuteEverything(false);
					GameSaveManager.instance.SetMute(false);
				}
				
				
				
			}
			break;
    }
		// Runs in every state, so a requested swap can finish during the intro as well.
		SwitchMenuDelay();
	}
	
	
	/// <summary>
	/// Back navigation groups upgradeStore, skins and utilities under store, and facebookHighScore
	/// and achivement under highScore.
	/// </summary>
	enum Clicked
	{
		none,
		store,
		mission,
		credits,
		quite,
		upgradeStore,
		skins,
		utilities,
		highScore,
		facebookHighScore,
		achivement
	}

	
	/// <summary>
	/// Intro phases of the menu; buttons are read only in idle.
	/// </summary>
	enum State
	{
		startDelay,
		fadeIn,
		fadeOut,
		idle
	}

	/// <summary>
	/// Only sets a flag: the high score sub menu opens on the next OnEnable, so a call while the
	/// menu is already enabled takes effect only after it is disabled and enabled again.
	/// </summary>
	public void ShowHighscores(){
		showHighscores = true;
	}



	private void SwitchMenuDelay(){
		// While nothing is queued, subMenuTime is left untouched here, so it does not build up
		// between switches.
		if (!currentSubMenu.Equals(nextSubMenu))
		{
			// Time builds only on frames with a swap pending, which gives the SubMenuOff and
			// SubMenu animation time to play before objects change. At 60 fps the swap lands on
			// about the 25th frame (25 × 0.0167 ≈ 0.417 s).
			subMenuTime += Time.deltaTime;
			if (subMenuTime > 0.4f)
			{
				subMenuTime = 0;
				//Deactivate the current sub menu
				store.SetActive(false);
				upgradeStore.SetActive(false);
				facebookFriendsScore.SetActive(false);
				skinsStore.SetActive(false);
				highScores.SetActive(false);
				utilites.SetActive(false);
				missions.SetActive(false);
				credits.SetActive(false);
				quit.SetActive(false);
				achivement.SetActive(false);



				switch(nextSubMenu)
				{
				case "Store":
					store.SetActive(true);
				break;
				case "HighScore":
					highScores.SetActive(true);
				break;
				case "UpgradeStore":
					upgradeStore.SetActive(true);
				break;
				case "FacebookHighScore":
					facebookFriendsScore.SetActive(true);
				break;
				case "Skins":
					skinsStore.SetActive(true);
				break;
				case "Utilities":
					utilites.SetActive(true);
				break;
				case "Missions":
					missions.SetActive(true);
				break;
				case "Achivement":
					achivement.SetActive(true);
				break;
				case "Credits":
					credits.SetActive(true);
				break;
				case "Quit":
					quit.SetActive(true);
				break;
				}
				// Matching the names stops the wait until another button sets a new target.
				currentSubMenu = nextSubMenu;
			}
		}

	}


	/// <summary>
	/// Sends PauseGame with the flag to every active GameObject whose tag is not Untagged;
	/// DontRequireReceiver lets objects without that method pass without an error.
	/// </summary>
	void Pause(bool pause)
	{
		GameObject[] objectList = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		for (int howMany = 0; howMany < objectList.Length; howMany++)
		{
			if (objectList[howMany].gameObject.transform.tag != "Untagged")
			{
				objectList[howMany].SendMessage("PauseGame", pause, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
