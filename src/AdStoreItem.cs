/*
 * Store entry that offers a rewarded video ad, paying either currency or a random utility item,
 * with a one-hour cooldown for each ad type. OnEnable compares the current Unix time with the last
 * ad time saved for this type and sets the wait flag. Update then either counts down through
 * UpdateWaitTime or, once ads can be shown, starts a video tagged with a reward key when the
 * button is clicked. UnityAdsVideoCompleted reads that key back, saves the time, grants the reward
 * and turns wait on again.
 */
using UnityEngine;

public class AdStoreItem : MonoBehaviour {

	/// <summary>
	/// The type also picks the save slot for the last ad time: JunkPices uses slot 0 and Utilities
	/// uses slot 1.
	/// </summary>
	public enum AdType{JunkPices,Utilities};
	public AdType adType;

	public GameObject buyButton;
	/// <summary>
	/// Rolled in Awake and again after each reward; this is what a completed utility ad grants.
	/// </summary>
	private Utility utility;

	public MouseClicked buy;

	public TextMesh buttonText; 
	public TextMesh title; 
	public TextMesh description; 
	public SpriteRenderer icon; 

	public Sprite[] icons; 

	/// <summary>
	/// While true, Update only refreshes the countdown text and the button cannot start an ad.
	/// </summary>
	private bool wait;

	private int secondsLeft;

	private int adInterval = 60*60; //an hour

	void Awake()
	{
		// Only the utility entry needs a rolled reward, and it is rolled before the first frame so
		// its title and icon are filled in.
		if(adType == AdType.Utilities)
		{
			GetRandomUtitlity();
		}
	}
	// Use this for initialization
	void Start () {
	
		UnityAds.setVideoCompletedDelegate(UnityAdsVideoCompleted);
	}


	void OnEnable()
	{
		// Whole seconds since the Unix epoch, the same scale the saved last-ad times use.
		System.TimeSpan t = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1);
		int secondsSinceEpoch = 0;

		if(adType == AdType.JunkPices)
			secondsSinceEpoch =	GameSaveManager.instance.GetLastAdTime(0);
		else
			secondsSinceEpoch =	GameSaveManager.instance.GetLastAdTime(1);

		// Example: a saved time of 1000 makes the ad available once the current time passes 4600.
		if((int)t.TotalSeconds > secondsSinceEpoch + adInterval)
		{
			wait = false;
			buttonText.text = "view ad";
		}else{
			wait = true;
		}
	}

	// Update is called once per frame
	void Update () {
		if(wait)
		{
			UpdateWaitTime();
		}else{
			// Both checks must pass; otherwise the button reads "N/A" and clicks do nothing.
			if(UnityAds.canShowAds() && UnityAds.canShow())
			{
				buttonText.text = "view ad";
				if(buy.IsMouseDown())
				{
					// Both ad items share the one delegate, so the item showing the ad takes it.
					UnityAds.setVideoCompletedDelegate(UnityAdsVideoCompleted);
					switch(adType)
					{
						case AdType.JunkPices:
							// The second argument comes back as rewardItemKey in the completion
							// callback and selects the reward.
							UnityAds.show("defaultVideoAndPictureZone", "JunkPices");
							break;
				
						case AdType.Utilities:
							UnityAds.show("defaultVideoAndPictureZone", "UtilityItem");
							break;
					}
				}
			}else{
				buttonText.text = "N/A";
			}
		}
	}

	void UpdateWaitTime()
	{
		System.TimeSpan t = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1);
		if(adType == AdType.JunkPices)
			secondsLeft = GameSaveManager.instance.GetLastAdTime(0) + adInterval  - (int)t.TotalSeconds;
		else
			secondsLeft = GameSaveManager.instance.GetLastAdTime(1) + adInterval  - (int)t.TotalSeconds;

		// Above one minute it shows whole minutes plus one. For example, 90 seconds gives 90/60+1
		// = 2, so "wait 2m". At 60 or fewer it shows seconds.
		if(secondsLeft > 60)
			buttonText.text = "wait " + (secondsLeft/60+1)+ "m";
		else
			buttonText.text = "wait " + secondsLeft + "s";

		// This runs after the countdown text is set, so at zero or below "view ad" replaces it.
		if(secondsLeft <= 0)
		{
			buttonText.text = "view ad";
			wait = false;
		}
	}

	public void UnityAdsVideoCompleted (string rewardItemKey, bool skipped) {
		Debug.Log("ADS: VIDEO COMPLETE : "+rewardItemKey+" - "+skipped);
		// A skipped video grants nothing and leaves the saved time and the cooldown unchanged.
		if (!skipped) {

			System.TimeSpan t = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1);

			if(rewardItemKey.Equals("UtilityItem"))
			{
				// Saving the current time starts a new hour, so secondsLeft becomes 3600.
				GameSaveManager.instance.SetLastAdTime((int)t.TotalSeconds, 1);
				secondsLeft = GameSaveManager.instance.GetLastAdTime(1) + adInterval  - (int)t.TotalSeconds;
				// The current item is granted first and a fresh random one is then rolled for the
				// next ad.
				GameSaveManager.instance.SetUtility(utility);
				GetRandomUtitlity();

				UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Video Ad", new System.Collections.Generic.Dictionary<string, object>()
				{
					{ "Type", "Utility Item" },
				});
			}
			
			if(rewardItemKey.Equals("JunkPices"))
			{
				GameSaveManager.instance.SetLastAdTime((int)t.TotalSeconds, 0);
				secondsLeft = GameSaveManager.instance.GetLastAdTime(0) + adInterval  - (int)t.TotalSeconds;
				GameSaveManager.instance.AddCurrency(500);
				UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Video Ad", new System.Collections.Generic.Dictionary<string, object>()
				{
					{ "Type", "Junk Pices" },
				});
			}
			
			// Both reward branches end here in cooldown, and so does an unknown key.
			wait = true;
		}
	}


	private void GetRandomUtitlity()
	{
		// An integer Random.Range excludes its upper bound, so the value is 1 to 6. Each of these
		// has a case, and each case uses icons 0 to 5.
		utility = (Utility)Random.Range(1,7);

		switch(utility)
		{
			case Utility.lightWeight:
				title.text = "Weight reducer";
				description.text = "makes the ship faster";
				icon.sprite = icons[0];

				break;
			case Utility.thrust:
				title.text = "Thruster";
				description.text = "fixes the boosters on the ship";
				icon.sprite = icons[1];
				break;
			case Utility.bomb:
				title.text = "Atomic Bomb";
				description.text = "explodes everything around you";
				icon.sprite = icons[2];
				break;
			case Utility.moneyMagnet:
				title.text = "Junk Pices Magnet";
				description.text = "magnatizes junk pices to your ship";
				icon.sprite = icons[3];
				break;
			case Utility.healthMagnet:	
				title.text = "Health Magnet";
				description.text = "magnatizes health to your ship";
				icon.sprite = icons[4];
				break;
			case Utility.junkRadar:	
				title.text = "Junk Radar";
				description.text = "Detects Powerups around you";
				icon.sprite = icons[5];
				break;

		}
	}

}
