/*
 * Holds the game's top-level MenuState and applies each change in ChangeState, which turns the
 * HUD, main menu, player and services on or off for the new state. Start enters startingState, but
 * a GamePlay start goes through LoadReset, which only activates the fade to black object; other
 * states are entered directly. Reset puts spawning, the spawn pool, borders, camera, boss spawner
 * and player back to their starting condition, and DeathMenu plays the death sound and fires the
 * pause menu's Dead trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuController : MonoBehaviour {
	public static MenuController instance;
	public MenuState startingState;
	public MenuState currentState;
	public bool paused;
	public GameObject player;
	public GameObject HUD;
	public GameObject FadeToBlack;
	public GameObject MainMenu;
	public GameObject PauseMenu;
	public AudioClip deathSound;
	private Animator pauseMenuAnimator;
	
	public PowerUpController powerUpController;
	public BossSpawner bossSpawner;

	public enum MenuState
	{
		GamePlay,
		MainMenu,
		Reset,
		LoadReset,
		DeathMenu

	}
	// Use this for initialization

	void Awake()
	{
		paused = false;
		instance = this;
	}

	void Start () {

		// The pause menu Animator is fetched before the first ChangeState, because DeathMenu uses
		// it.
		pauseMenuAnimator = PauseMenu.GetComponent<Animator>();
		currentState = startingState;

		if(startingState == MenuState.GamePlay){
			ChangeState(MenuState.LoadReset);
		}else{
			ChangeState(currentState);
		}
	}
	


	public bool GamePlaying(){
		if(currentState == MenuState.GamePlay)
			return true;
		else
			return false;
	}
	
	
	public void ChangeState(MenuState state){
		
		// currentState is set before the switch, so anything the switch calls that checks
		// GamePlaying already sees the new state.
		currentState = state;
		switch(state){
		case MenuState.GamePlay:
			// Records whether the tutorial should run when play starts.
			UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent( "Started Game", new Dictionary<string, object>
			                                                       {
				
				{ "Is Tutorial", GameSaveManager.instance.ShouldRunTutoial() },
				
				
				
				
				
			});


				PauseController.instance.UnPause();
				MusicController.instance.GameMusic();
				// The background store service is stopped for play and started again when
				// returning to MainMenu.
				Soomla.Store.SoomlaStore.StopIabServiceInBg();
				MissionController.instance.UpdateMissions();
				HUD.SetActive(true);
				MainMenu.SetActive(false);
				gameObject.SendMessage("DoneLoading",SendMessageOptions.DontRequireReceiver);
				player.SendMessage("DoneSpawning",SendMessageOptions.DontRequireReceiver);
			

				//Power up hints:
				if(!GameSaveManager.instance.GetFirstGameHint() || GameSaveManager.instance.GetHints()){
					GameSaveManager.instance.SetFirstGameHint(true);
					PowerUpNotifierContoller.instance.ShowCustomNotification(0);
				}

		break;
		case	MenuState.MainMenu:
			PauseController.instance.Pause();
			Soomla.Store.SoomlaStore.StartIabServiceInBg();
			Stats.instance.Start();
			HUD.SetActive(false);
			MainMenu.SetActive(true);
			powerUpController.BackToMainMenu();
			CameraController.instance.PrintStuff();

		break;
		case MenuState.LoadReset:
		
				FadeToBlack.SetActive(true);
		
		break;
		case MenuState.Reset:
			TutorialController.instance.Reset();
			
				NormalSpawnScript.instance.StartNewSpawning();
			
			StopAllCoroutines();
			gameObject.GetComponent<SpawnPool>().Reset();
			//Reset the player!
			// For some reason, you have to turn it off and back on again.
			player.SetActive(false);
			player.SetActive(true);
			gameObject.GetComponent<NormalSpawnScript>().Start();
			gameObject.GetComponent<SectorBoarders>().Reset();
			
			CameraController.instance.ResetOldCamera();
			
			bossSpawner.Reset();

		break;


		case MenuState.DeathMenu:
		

				SFXHUDController.instance.Play(deathSound);
				MusicController.instance.MuffleMusic(true);
				// The player is hidden but the HUD stays active, so the pause menu can show the
				// death animation, and the play count goes up once per death.
				player.SetActive(false);
				HUD.SetActive(true);
				pauseMenuAnimator.SetTrigger("Dead");
				GameSaveManager.instance.IncrementPlayCount();

			break;
		
		}
		
		
	}

	
}
