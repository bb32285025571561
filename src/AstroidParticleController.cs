/*
 * Plays a pooled asteroid hit effect. After the object is enabled, two particle systems run for
 * five seconds, then are stopped and cleared. The object deactivates itself once its AudioSource
 * is silent. Callers pick a sound category through SoundEffectToPlay, which rescales the volume
 * from the saved SFX setting and plays one randomly chosen clip from that category.
 */
using UnityEngine;

public class AstroidParticleController : MonoBehaviour {
	private ParticleSystem particleSystem1;
	private ParticleSystem particleSystem2;
	
	public AudioClip wbAstroid1;
	public AudioClip wbAstroid2;
	public AudioClip wbAstroid3;
	public AudioClip wbAstroid4;
	public AudioClip wbAstroid5;
	
	public AudioClip shipAstroid1;
	public AudioClip shipAstroid2;
	
	public AudioClip explosionAstroid1;
	public AudioClip explosionAstroid2;
	public AudioClip explosionAstroid3;
	public AudioClip explosionAstroid4;
	
	private float despawnTime = 5f;
	
	public float volumePercent;
	public float realVolumePercent;
	
	public float volume;
	public bool mute;
	
	void Awake() {
		// The inspector volume is kept as the base level, so later scaling multiplies from it
		// rather than from an already scaled value.
		volume = audio.volume;
		particleSystem1 = GetComponent<ParticleSystem>();
		// The loop overwrites on each pass, so particleSystem2 ends up as the last child's
		// ParticleSystem.
		foreach (Transform child in transform) {
			particleSystem2 = child.GetComponent<ParticleSystem>();
		}
	}
	
	void OnEnable () {
		despawnTime = 5f;
		particleSystem.Play();
		particleSystem2.Play();
		
		volumePercent = SFXHUDController.instance.volumePercent;
		realVolumePercent = GameSaveManager.instance.GetSFXVolume() /1f;
		
		mute = GameSaveManager.instance.GetMute();
		// For example, a base volume of 0.8 and a saved SFX volume of 0.5 give 0.4.
		audio.volume = volume*realVolumePercent;
	}
	
	// Update is called once per frame
	void Update () {
		despawnTime -= Time.deltaTime;
		if (despawnTime <= 0) {
			particleSystem1.Stop();
			particleSystem2.Stop();
			particleSystem1.Clear();
			particleSystem2.Clear();
			
			// Waiting for the AudioSource lets a clip started near the end finish. Until then the
			// systems are stopped and cleared again each frame.
			if (!audio.isPlaying) {
				gameObject.SetActive(false);
			}
		}
	}
	
	public void SoundEffectToPlay(int soundEffect) {
		volumePercent = SFXHUDController.instance.volumePercent;
		realVolumePercent = GameSaveManager.instance.GetSFXVolume() /1f;
		
		mute = GameSaveManager.instance.GetMute();
		audio.volume = volume*realVolumePercent;
		
		// Nothing plays when muted or when the game is not in play, and values other than 0, 1 and
		// 2 are ignored.
		if (MenuController.instance.GamePlaying() && !mute) {
			switch (soundEffect) {
				case 0: HitShipAstroidSound(); break;
				case 1: WreckingDestructionAstroidSound(); break;
				case 2: AstroidExplosion(); break;
			}
		}
	}
	
	public void WreckingDestructionAstroidSound(){
		// The int overload excludes the upper bound, so 0 to 4 map one-to-one onto the five clips.
		switch (Random.Range(0,5)) {
		case 0:
			audio.PlayOneShot(wbAstroid1); 
			break;
		case 1:
			audio.PlayOneShot(wbAstroid2); 
			break;
		case 2:
			audio.PlayOneShot(wbAstroid3); 
			break;
		case 3:
			audio.PlayOneShot(wbAstroid4);  
			break;
 		case 4:
			audio.PlayOneShot(wbAstroid5); 
			break;
		}
	}
	
	public void HitShipAstroidSound(){
		switch (Random.Range(0,2)) {
		case 0:
			audio.PlayOneShot(shipAstroid1); 
			break;
		case 1:
			audio.PlayOneShot(shipAstroid2); 
			break;
		} 
	}
	
	public void AstroidExplosion(){
		switch (Random.Range(0,4)) {
		case 0:
			audio.PlayOneShot(explosionAstroid1);
			break;
		case 1:
			audio.PlayOneShot(explosionAstroid2);
			break;
		case 2:
			audio.PlayOneShot(explosionAstroid3);
			break;
		case 3:
			audio.PlayOneShot(explosionAstroid4);
			break;
		}
	}
}
