//Zie voor volume controle
//http://docs.unity3d.com/ScriptReference/AudioListener-volume.html

using UnityEngine;

public class PlayerSFXController : MonoBehaviour
{
	public static PlayerSFXController instance;
	
	public bool mute;
	public bool playSFX = true;
	public float volumePercent = 0.8f;
	
	public float currentVolumeWPercent;
	public float currentVolumeWOPercent;
	
	private void Awake()
	{
		instance = this;
		
		MuteEverything(GameSaveManager.instance.GetMute());
		currentVolumeWOPercent = GameSaveManager.instance.GetSFXVolume();
		// The saved volume is kept raw and only the played volume is scaled. For example, a saved
		// 1.0 with volumePercent 0.8 plays at 0.8.
		currentVolumeWPercent = currentVolumeWOPercent * volumePercent;
	}
	
	private void Update()
	{
		// Any other change to audio.volume is overwritten on the next frame.
		if(audio.volume != currentVolumeWPercent)
			audio.volume = currentVolumeWPercent;
	}
	
	/// Call this function to set the sfx volume
	public void SetVolume(float volumeChange)
	{
		currentVolumeWPercent = volumeChange * volumePercent;
		currentVolumeWOPercent = volumeChange;
		
		audio.volume = currentVolumeWPercent;
		
		// The unscaled value is saved so the next Awake applies volumePercent only once.
		GameSaveManager.instance.SetSFXVolume(currentVolumeWOPercent);
	}
	
	/// Call this function to get the sfx volume without multiplier
	public float GetVolumeWOPercent()
	{
		return currentVolumeWOPercent;
	}
	
	/// Call this function to play a sfx
	public void Play(AudioClip clip)
	{
		if(playSFX)
		audio.PlayOneShot(clip);
	}
	
	/// Call this function to stop the sound clip.
	public void Stop()
	{
		audio.Stop();
	}
	
	// Call this function to mute audio
	public void MuteEverything(bool soManyBools)
	{
		// This does not save the mute state, unlike Mute().
		mute = soManyBools;
		playSFX = !(soManyBools);
	}
	
	// Call this function to toggle all audio on or off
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
