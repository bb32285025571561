/*
 * Handles the pause menu's resume, retry and quit buttons, polling each MouseClicked every frame.
 * Resume unmuffles the music and unpauses the HUD and every tagged object. Retry and quit both
 * clear junk, switch the MenuController state and reset the power-up utilities. Start must run
 * before Update, because it caches the HUD and MenuController.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

    public bool paused;
    public GameObject resume;
    public GameObject retry;
    public GameObject quit;
    public Transform HUD;
    private HUD hud;
    public PowerUpController powerUpController;
    public MouseClicked pauseButton;
    private MenuController menuController;

    void Start ()
    {
        paused = false;
        hud = HUD.GetComponent<HUD>();
        pauseButton = hud.pauseButton;
        // Needs an object named "GameController" to exist in the scene when Start runs.
        menuController = GameObject.Find("GameController").GetComponent<MenuController>();
    }
	
	void Update ()
    {
        if (resume.GetComponent<MouseClicked>().IsMouseDown())
        {
            MusicController.instance.MuffleMusic(false);
            hud.Pause(false);
            Pause(false);
        }

        if (retry.GetComponent<MouseClicked>().IsMouseDown())
        {
            this.hud.UnPauseSkipAnimation();

            MusicController.instance.MuffleMusic(false);

            powerUpController.RemoveJunk();
            
            menuController.ChangeState(MenuController.MenuState.LoadReset);

            powerUpController.ResetUtility();
        }

        if (quit.GetComponent<MouseClicked>().IsMouseDown())
        {
            // Quitting clears the saved run-tutorial flag if it is set.
            if (GameSaveManager.instance.ShouldRunTutoial())
            {
                GameSaveManager.instance.SetRunTurotial(false);
            }

            this.hud.UnPauseSkipAnimation();

            MusicController.instance.MuffleMusic(true);
            Pause(true);

            powerUpController.RemoveJunk();

            menuController.ChangeState(MenuController.MenuState.MainMenu);

            powerUpController.ResetUtility();
        }
    }

    private void Pause(bool pause)
    {
        // FindObjectsOfType returns only active objects, so disabled ones miss the message.
        GameObject[] activeGameObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];

        paused = pause;

        for (int i = 0; i < activeGameObjects.Length; i++)
        {
            // Only tagged objects get PauseGame; DontRequireReceiver lets objects without a
            // handler ignore it instead of logging an error.
            if (activeGameObjects[i].gameObject.transform.tag != "Untagged")
            {
                activeGameObjects[i].SendMessage("PauseGame", pause, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
