/*
 * Plays background music that survives scene loads, and keeps its volume in step with saved
 * settings and game state. Awake reads the saved volume and mute flag from GameSaveManager and
 * starts whatever clip the source already holds. CallSplash waits for that clip to end, tells the
 * LoadingScreen, then loops menuLoop through the GameMusic coroutine. The coroutine restarts the
 * same clip only while the source still holds it, so switching to gameWhole ends the old chain.
 * Update, Mute and MuffleMusic share playMusic, muffled and chosenVolume: Update reapplies
 * chosenVolume * percentVolume each frame unless the music is muffled or off.
 */
using UnityEngine;
using System.Collections;

public class MusicController : MonoBehaviour
{
	private bool gameMusicCalled = false;

	private bool muffled = false;

	public bool mute = false;

	public bool playMusic = true;

	public AudioClip menuLoop;

	public AudioClip gameWhole;

	public float previousVolume;

	public float audioTime;
	public float audioLength;

	public float chosenVolume;

	public float percentVolume;

	public static MusicController instance;

	private void Awake()
	{
        instance = this;
	
		// Scales every chosen volume; a chosen volume of 1.0 plays at 0.7 and 0.5 plays at 0.35.
		percentVolume = .7f;
		// Plays the clip assigned before any script runs; CallSplash waits for this clip to
		// finish.
		audio.Play ();

		previousVolume = GameSaveManager.instance.GetVolume ();
		chosenVolume = GameSaveManager.instance.GetVolume ();
		mute = GameSaveManager.instance.GetMute ();

		playMusic = !mute;

		if (!playMusic) {
			audio.volume = 0;
			mute = true;
		} else {
			audio.volume = (chosenVolume * percentVolume);
		}
	}

	private void Start ()
	{
		// Keeps this object and its running coroutines alive across scene loads.
		DontDestroyOnLoad (transform.gameObject);

		StartCoroutine (CallSplash ());
	}

	/// <summary>
	/// Only stores and saves the value; Update applies it to the source on the next frame.
	/// </summary>
	public void SetVolume (float volumeArgs)
	{
		previousVolume = volumeArgs;
		chosenVolume = volumeArgs;
		GameSaveManager.instance.SetVolume (chosenVolume);
	}

	private void Update ()
	{
        // Runs every frame, so any volume set elsewhere is overwritten on the next frame unless it
        // equals chosenVolume * percentVolume or the music is muffled.
        if (!playMusic)
        {
            audio.volume = 0f;
        }
        else if (!muffled && audio.volume != chosenVolume * percentVolume)
        {
            audio.volume = chosenVolume * percentVolume;
        }
	}

	/// <summary>
	/// Toggles mute and returns the new state. Muting stores the current, already scaled volume,
	/// and Update then forces zero. Unmuting sets previousVolume * percentVolume, but Update resets
	/// it to chosenVolume * percentVolume on the next frame unless muffled.
	/// </summary>
	public bool Mute ()
	{
		if (mute) {
			audio.volume = previousVolume * percentVolume;
			mute = false;
			playMusic = true;
		} else {
			previousVolume = audio.volume;
			mute = true;
			playMusic = false;
		}

		return mute;
	}

	private IEnumerator CallSplash ()
	{
		while (audio.isPlaying) {
			yield return null;
		}

		// Both objects are looked up by name, so they must exist in the scene that is loaded when
		// the splash clip ends.
		GameObject.Find ("LoadingScreen").GetComponent<LoadingScreen> ().SplashDone ();

		transform.gameObject.transform.parent = GameObject.Find ("Main Camera").transform;
		transform.localPosition = new Vector3 (0, 0, 0);

		audio.clip = menuLoop;
		audio.Play ();

		StartCoroutine (GameMusic (menuLoop, menuLoop.length));
	}

	private IEnumerator GameMusic (AudioClip gameMusic, float secondsToWait)
	{
		// Records which clip was playing when this wait began, so that a clip change during the
		// wait stops this chain at the check below.
		int id = audio.clip.GetInstanceID ();
		audioLength = audio.clip.length;

		yield return new WaitForSeconds (secondsToWait);
		
		if (id == audio.clip.GetInstanceID()) {
			audio.Stop ();
			audio.clip = gameMusic;
			
			if (audio.clip != menuLoop){
				// Non-menu tracks restart 30 seconds in; the next restart is scheduled 3 seconds
				// before the clip ends.
				audio.time = 30;
			}
			
			// For a 120 s non-menu clip starting at 30 s, the next restart comes 120 - 30 - 3 = 87
			// s later.
			float _secondsToWait = audio.clip.length - audio.time - 3.0f;
			audio.Play ();
			StartCoroutine (GameMusic (gameMusic, _secondsToWait));
		}
	}

	/// <summary>
	/// The first call switches to gameWhole and starts its restart chain, and the menu chain then
	/// ends at its clip check. Later calls only lift the muffle.
	/// </summary>
	public void GameMusic ()
	{
		if (!gameMusicCalled) {
			audio.Stop ();
			audio.clip = gameWhole;
			audio.Play ();
			// The first wait is the whole clip length, so the first pass runs to the clip's end
			// before the chain moves on to the 30 s restarts.
			StartCoroutine (GameMusic (gameWhole, audio.clip.length));
			gameMusicCalled = true;
		} else {
			MuffleMusic (false);
		}
	}

	/// <summary>
	/// Sets the flag that Update respects. Muffling plays at 0.4 of chosenVolume, so 0.5 becomes
	/// 0.2. Unmuffling clears the flag in all cases, so Update restores the normal level on the
	/// next frame even when GamePlaying is false.
	/// </summary>
	public void MuffleMusic (bool muffle)
	{
		muffled = muffle;
		if (muffle) {
			if (playMusic)
				audio.volume = chosenVolume * .4f;
		} else {
			if (playMusic && MenuController.instance.GamePlaying ()) {
				audio.volume = chosenVolume * percentVolume;
			}
		}
	}
}
