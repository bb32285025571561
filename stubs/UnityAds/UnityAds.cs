// Stand-in for the Unity Ads SDK (UnityAds): no ads are ever available, so canShowAds and
// canShow answer false; show only prints the call. The video-completed handler is kept but
// never called.
using System;
using UnityEngine;

public static class UnityAds
{
	static Action<string, bool> videoCompleted;

	public static void setVideoCompletedDelegate(Action<string, bool> action)
	{
		videoCompleted = action;
	}

	public static bool canShowAds()
	{
		return false;
	}

	public static bool canShow()
	{
		return false;
	}

	public static void show(string zoneId, string rewardItemKey)
	{
		Debug.Log("UnityAds.show: " + zoneId + " " + rewardItemKey + " (no ad)");
	}
}
