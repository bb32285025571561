/*
 * Plays one-shot sound effects through this object's AudioSource, respects a mute flag and keeps
 * the saved effects volume. The stored volume is scaled by volumePercent before use, so
 * SetVolume(0.5) sets the source to 0.4 and saves 0.5.
 */
using UnityEngine;

public class SFXHUDController : MonoBehaviour {
	public static SFXHUDController instance;
	public bool mute;
	public bool playSFX = true;
	public float volumePercent = .8f;//this is just to make the volume more appropriate 
	public float currentVolumeWPercent;
	public float currentVolumeWOPercent;

	void Awake()
	{
		instance = this;
		MuteEverything(GameSaveManager.instance.GetMute());
		currentVolumeWOPercent = GameSaveManager.instance.GetSFXVolume();
		currentVolumeWPercent = currentVolumeWOPercent*volumePercent;
	}

	void Update()
	{
		// Reapplies the scaled volume each frame in case something else has changed the source.
		if(audio.volume != currentVolumeWPercent)
		{
			audio.volume = currentVolumeWPercent;
		}
	}
	
	public void SetVolume(float volumeChange)
	{
		currentVolumeWPercent = volumeChange*volumePercent;
		currentVolumeWOPercent = volumeChange;
		audio.volume = currentVolumeWPercent;
		GameSaveManager.instance.SetSFXVolume(currentVolumeWOPercent);
	}

	public float GetVolumeWOPercent()
	{return currentVolumeWOPercent;}

	public void Play(AudioClip clip)
	{
		if(playSFX)
			audio.PlayOneShot(clip);
	}

	/// <summary>
	/// Sets both flags without saving them. Mute, by contrast, toggles the flags and saves the new
	/// state.
	/// </summary>
	public void MuteEverything(bool soManyBools)
	{
		mute = soManyBools;
		playSFX = !soManyBools;
	}

	public bool Mute()
	{
		if(mute)
		{
			mute = false;
			playSFX = true;
		}
		else
		{
			mute = true;
			playSFX = false;
		}
		GameSaveManager.instance.SetMute(mute);
		return mute;
	}
}
