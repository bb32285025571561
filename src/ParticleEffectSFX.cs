/*
 * On each enable, scales the AudioSource's volume from Awake by the saved SFX volume, then plays
 * only during gameplay and when not muted.
 */
using UnityEngine;

public class ParticleEffectSFX : MonoBehaviour {
	
	public float volumePercent;
	public float realVolumePercent;
	public float volume;
	private bool mute;
	
	void Awake(){
		volume = audio.volume;
	}
	
	void OnEnable () {
		volumePercent = SFXHUDController.instance.volumePercent;
		realVolumePercent = GameSaveManager.instance.GetSFXVolume() / 1f;
		mute = GameSaveManager.instance.GetMute();
		audio.volume = volume * realVolumePercent;
		if (MenuController.instance.GamePlaying()) {
			if(!mute){
				audio.Play ();
			}
		}
		
	}
}
