/*
 * Shows a loading indicator that dismisses itself when its countdown ends, 60 s by default, unless
 * Dismiss is called first.
 */
using UnityEngine;

public class LoadingNotification : MonoBehaviour {
	public static LoadingNotification instance;

	public GameObject loadingNotification;
	private float time;

	public LoadingNotification()
	{
	}

	void Awake()
	{
		instance = this;
	}

	public bool isDisplayed()
	{
		return loadingNotification.activeInHierarchy;
	}

	public void Display()
	{
		Display (60.0f);
	}

	public void Display(float time)
	{
		this.time = time;
		loadingNotification.SetActive(true);
	}

	public void Dismiss()
	{
		loadingNotification.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		// The countdown runs while hidden too, calling Dismiss every frame after expiry.
		time -= Time.deltaTime;
		if (time <= 0.0f)
		{
			Dismiss();
		}
	}
}
