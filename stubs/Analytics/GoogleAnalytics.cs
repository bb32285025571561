// Stand-in for the Google Analytics plugin for Unity (GoogleAnalytics component). No component
// is ever made, so instance stays null; LogScreen prints the screen name.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	public void LogScreen(string title)
	{
		Debug.Log("GoogleAnalytics.LogScreen: " + title);
	}
}
