/*
 * On enable it loads the music and effects sliders and the hints toggle from the stored settings.
 * Every frame it then writes the widget values back, so dragging a slider takes effect at once.
 * The two buttons open the credits or restart with the tutorial.
 */
using UnityEngine;

public class OptionsMenu : MonoBehaviour {

    public SeekBar music;
    public SeekBar sfx;
    public Toggle hints;
    public MouseClicked creditsButton;
    public MouseClicked tutorial;
    public GameObject credits;

	void OnEnable () {
        music.SetAmount(MusicController.instance.chosenVolume);
        sfx.SetAmount(SFXHUDController.instance.GetVolumeWOPercent());
        hints.SetState(GameSaveManager.instance.GetHints());
    }
	
	void Update () {
        SFXHUDController.instance.SetVolume(sfx.GetAmount());
        MusicController.instance.SetVolume(music.GetAmount());
        GameSaveManager.instance.SetHints(hints.GetState());
        
        if (creditsButton.IsMouseDown())
        {
            this.credits.SetActive(true);
        }
        
        if (tutorial.IsMouseDown())
        {
            GameSaveManager.instance.SetRunTurotial(true);
            MenuController.instance.ChangeState(MenuController.MenuState.LoadReset);
		}
    }
}
