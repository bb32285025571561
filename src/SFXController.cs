using UnityEngine;

/// <summary>
/// Keeps this object's AudioSource volume in step with the saved SFX volume, scaled by
/// volumePercent for this particular source.
/// </summary>
public class SFXController : MonoBehaviour {
	public bool mute = false; //if true, there is no SFX to play
	public bool playSFX = true; //if false, we won't play SFX - 
	private bool bigBertha = false;
	public float currentVolumeWPercent; //the actual volume after it's been adjusted by the slider
	public float currentVolumeWOPercent; //the actual volume before multiplying it by the volumePercent

	public float volumePercent = 1f; // used to adjust specific sfx differently

	// Use this for initialization
	void Awake () {
		// Awake and OnEnable both reload mute and volume from the save, so an object re-enabled
		// later picks up changes made while it was off.
		MuteEverything(GameSaveManager.instance.GetMute());
		currentVolumeWOPercent = GameSaveManager.instance.GetSFXVolume();
		currentVolumeWPercent = currentVolumeWOPercent * volumePercent;
	}
	
	// Update is called once per frame
	void Update () {
		// Re-applies the scaled volume whenever the AudioSource drifts from it.
		if(audio.volume != currentVolumeWPercent){
			audio.volume = currentVolumeWPercent;
		}
	}

	void OnEnable () {
		MuteEverything(GameSaveManager.instance.GetMute());
		currentVolumeWOPercent = GameSaveManager.instance.GetSFXVolume();
		currentVolumeWPercent = currentVolumeWOPercent * volumePercent;
	}

	/// <summary>
	/// volumeChange is the unscaled value and is what gets saved; e.g. 0.8 with volumePercent 0.5
	/// saves 0.8 and plays at 0.4.
	/// </summary>
	public void SetVolume(float volumeChange) {
		currentVolumeWPercent = volumeChange * volumePercent;
		currentVolumeWOPercent = volumeChange;
		audio.volume = currentVolumeWPercent;
		GameSaveManager.instance.SetSFXVolume(currentVolumeWOPercent);
	}

	public float GetVolumeWOPercent() {
		return currentVolumeWOPercent;
	}

	public void Play(AudioClip clip) {
		if(playSFX) {
			audio.PlayOneShot(clip);
		}
	}

	public void MuteEverything(bool soManyBools) {
		mute = soManyBools;
		playSFX = !soManyBools;
	}

	/// <summary>
	/// Flips mute and playSFX together, saves the new mute state and returns it.
	/// </summary>
	public bool Mute() {
		if(mute) {
			mute = false;
			playSFX = true;
		} else {
			mute = true;
			playSFX = false;
		}
		GameSaveManager.instance.SetMute(mute);
		return mute;
	}
}
