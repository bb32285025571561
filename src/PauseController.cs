/*
 * Holds a single paused flag that other scripts read through the static instance.
 */
using UnityEngine;

public class PauseController : MonoBehaviour
{	
	public static PauseController instance;

	bool isPaused;

	void Awake()
	{
		instance = this;
	}

	public bool IsPaused()
	{
		return isPaused;
	}
	public void Pause()
	{
		isPaused = true;
	}
	public void UnPause()
	{
		isPaused = false;
	}
}
