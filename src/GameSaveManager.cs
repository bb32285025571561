using UnityEngine;
using UnityEngine.PSM;
using System;
using System.Globalization;
using System.Text;

/// <summary>
/// The player's save: every value lives in PlayerPrefs, so it survives a restart. It also holds
/// the App42 link and the in-app purchase dialog, and starts both when it wakes.
/// </summary>
public class GameSaveManager : MonoBehaviour {
	public static GameSaveManager instance;

	public App42FaceBook app42;

	/// <summary>
	/// Mission tiers 0, 1 and 2 (one, two and three star missions). Each keeps its own progress.
	/// </summary>
	private const int Tiers = 3;

	private InAppPurchaseDialog inAppPurchaseDialog = new InAppPurchaseDialog();

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);

		app42.initialize();
		Soomla.Store.SoomlaStore.Initialize(new StoreImplementation());
	}

	//----------CURRENCY----------

	public int GetCurrency()
	{
		return PlayerPrefs.GetInt("Currency", 0);
	}

	public void AddCurrency(int amount)
	{
		PlayerPrefs.SetInt("Currency", GetCurrency() + amount);
	}

	public void ReduceCurrency(int amount)
	{
		PlayerPrefs.SetInt("Currency", GetCurrency() - amount);
		for (int tier = 0; tier < Tiers; tier++)
			PlayerPrefs.SetInt("MoneySpent" + tier, GetMoneySpent(tier) + amount);
	}

	//----------UPGRADES AND UTILITY----------

	/// <summary>
	/// Keyed by the enum name, so reordering Upgrades keeps the saved stages.
	/// </summary>
	public int GetUpgradeStage(Upgrades upgrade)
	{
		return PlayerPrefs.GetInt("Upgrade" + upgrade, 0);
	}

	public void SetUpgradeStage(Upgrades upgrade, int stage)
	{
		PlayerPrefs.SetInt("Upgrade" + upgrade, stage);
	}

	public Utility GetCurrentUtility()
	{
		return (Utility)PlayerPrefs.GetInt("Utility", (int)Utility.empty);
	}

	public void SetUtility(Utility utility)
	{
		PlayerPrefs.SetInt("Utility", (int)utility);
	}

	/// <summary>
	/// Counts one use of any utility; the index is the caller's own numbering and is not kept.
	/// </summary>
	public void UseUtility(int index)
	{
		PlayerPrefs.SetInt("UtilitiesUsed", GetUtilitiesUsed() + 1);
	}

	public int GetUtilitiesUsed()
	{
		return PlayerPrefs.GetInt("UtilitiesUsed", 0);
	}

	//----------SKINS----------

	public int GetSkinIndex()
	{
		return PlayerPrefs.GetInt("SkinIndex", 0);
	}

	public void SetSkinIndex(int index)
	{
		PlayerPrefs.SetInt("SkinIndex", index);
	}

	public bool IsBoughtSkin()
	{
		return GetBool("BoughtSkin", false);
	}

	public void SetBoughtSkin()
	{
		SetBool("BoughtSkin", true);
	}

	public InAppPurchaseDialog GetInAppPurchaseDialog()
	{
		return inAppPurchaseDialog;
	}

	//----------SETTINGS----------

	public float GetVolume()
	{
		return PlayerPrefs.GetFloat("Volume", 1f);
	}

	public void SetVolume(float volume)
	{
		PlayerPrefs.SetFloat("Volume", volume);
	}

	public float GetSFXVolume()
	{
		return PlayerPrefs.GetFloat("SFXVolume", 1f);
	}

	public void SetSFXVolume(float volume)
	{
		PlayerPrefs.SetFloat("SFXVolume", volume);
	}

	public bool GetMute()
	{
		return GetBool("Mute", false);
	}

	public void SetMute(bool mute)
	{
		SetBool("Mute", mute);
	}

	public bool GetHints()
	{
		return GetBool("Hints", false);
	}

	public void SetHints(bool hints)
	{
		SetBool("Hints", hints);
	}

	public float GetPov()
	{
		return PlayerPrefs.GetFloat("Pov", 1f);
	}

	public void SetPov(float pov)
	{
		PlayerPrefs.SetFloat("Pov", pov);
	}

	public bool GetFirstGameHint()
	{
		return GetBool("FirstGameHint", false);
	}

	public void SetFirstGameHint(bool shown)
	{
		SetBool("FirstGameHint", shown);
	}

	public bool ShouldRunTutoial()
	{
		return GetBool("RunTutorial", true);
	}

	public void SetRunTurotial(bool run)
	{
		SetBool("RunTutorial", run);
	}

	//----------STARS AND MISSIONS----------

	public int GetStar()
	{
		return PlayerPrefs.GetInt("Stars", 0);
	}

	public void AddStar(int stars)
	{
		PlayerPrefs.SetInt("Stars", GetStar() + stars);
	}

	public int GetMissionIndex(int tier)
	{
		return PlayerPrefs.GetInt("MissionIndex" + tier, 0);
	}

	/// <summary>
	/// Moving a tier to another mission starts that tier's progress again from zero.
	/// </summary>
	public void SetMissionIndex(int tier, int index)
	{
		if (index != GetMissionIndex(tier))
		{
			PlayerPrefs.SetInt("MoneySpent" + tier, 0);
			foreach (Enemy enemy in Enum.GetValues(typeof(Enemy)))
				PlayerPrefs.SetInt("EnemiesDestroyed" + tier + enemy, 0);
			PlayerPrefs.SetInt("TotalEnemiesDestroyed" + tier, 0);
			PlayerPrefs.SetInt("TotalAstroidsDestroyed" + tier, 0);
			PlayerPrefs.SetInt("TotalDistance" + tier, 0);
		}
		PlayerPrefs.SetInt("MissionIndex" + tier, index);
	}

	public int GetMoneySpent(int tier)
	{
		return PlayerPrefs.GetInt("MoneySpent" + tier, 0);
	}

	public int GetEnemiesDestroy(int tier, Enemy enemy)
	{
		return PlayerPrefs.GetInt("EnemiesDestroyed" + tier + enemy, 0);
	}

	public int GetTotalEnemiesDestroyed(int tier)
	{
		return PlayerPrefs.GetInt("TotalEnemiesDestroyed" + tier, 0);
	}

	public int GetTotalAstroidsDestroyed(int tier)
	{
		return PlayerPrefs.GetInt("TotalAstroidsDestroyed" + tier, 0);
	}

	public int GetTotalDistance(int tier)
	{
		return PlayerPrefs.GetInt("TotalDistance" + tier, 0);
	}

	// Written by Stats; each adds to every tier.

	public void AddEnemyDestroyed(Enemy enemy)
	{
		for (int tier = 0; tier < Tiers; tier++)
		{
			PlayerPrefs.SetInt("EnemiesDestroyed" + tier + enemy, GetEnemiesDestroy(tier, enemy) + 1);
			PlayerPrefs.SetInt("TotalEnemiesDestroyed" + tier, GetTotalEnemiesDestroyed(tier) + 1);
		}
	}

	public void AddAstroidDestroyed()
	{
		for (int tier = 0; tier < Tiers; tier++)
			PlayerPrefs.SetInt("TotalAstroidsDestroyed" + tier, GetTotalAstroidsDestroyed(tier) + 1);
	}

	public void AddDistance(int distance)
	{
		for (int tier = 0; tier < Tiers; tier++)
			PlayerPrefs.SetInt("TotalDistance" + tier, GetTotalDistance(tier) + distance);
	}

	//----------PLAYS, SCORE AND NAME----------

	public int GetPlayCount()
	{
		return PlayerPrefs.GetInt("PlayCount", 0);
	}

	public void IncrementPlayCount()
	{
		PlayerPrefs.SetInt("PlayCount", GetPlayCount() + 1);
	}

	public int GetHighScore()
	{
		return PlayerPrefs.GetInt("HighScore", 0);
	}

	/// <summary>
	/// Keeps the larger of the saved and the new score.
	/// </summary>
	public void SetHighScore(int score)
	{
		if (score > GetHighScore())
			PlayerPrefs.SetInt("HighScore", score);
	}

	public string GetUserName()
	{
		return PlayerPrefs.GetString("UserName", "");
	}

	public void SetUserName(string userName)
	{
		PlayerPrefs.SetString("UserName", userName);
	}

	//----------FOUND ENEMIES, POWER-UPS, ACHIEVEMENTS----------

	/// <summary>
	/// Records the enemy; true only the first time it is found.
	/// </summary>
	public bool EnemyFound(int enemy)
	{
		if (IsEnemyFound(enemy))
			return false;
		SetBool("EnemyFound" + enemy, true);
		return true;
	}

	public bool IsEnemyFound(int enemy)
	{
		return GetBool("EnemyFound" + enemy, false);
	}

	/// <summary>
	/// Records the power-up; true only the first time it is found.
	/// </summary>
	public bool NewPowerUpFound(int powerUp)
	{
		if (GetBool("PowerUpFound" + powerUp, false))
			return false;
		SetBool("PowerUpFound" + powerUp, true);
		return true;
	}

	public bool Achievement(int index)
	{
		return GetBool("Achievement" + index, false);
	}

	//----------ADS----------

	/// <summary>
	/// Seconds since 1970 of the last ad watched in that slot (0 junk pieces, 1 utility).
	/// </summary>
	public int GetLastAdTime(int slot)
	{
		return PlayerPrefs.GetInt("LastAdTime" + slot, 0);
	}

	public void SetLastAdTime(int seconds, int slot)
	{
		PlayerPrefs.SetInt("LastAdTime" + slot, seconds);
	}

	//----------CLOUD SAVE----------

	/// <summary>
	/// Applies a cloud copy of the save: UTF-8 text, one entry a line, "int KEY VALUE",
	/// "float KEY VALUE" or "string KEY VALUE". A null copy (the load failed) keeps the local save.
	/// </summary>
	public void App42LoadCallBack(byte[] data)
	{
		if (data == null)
			return;

		foreach (string line in Encoding.UTF8.GetString(data).Split('\n'))
		{
			string[] entry = line.TrimEnd('\r').Split(new char[] { ' ' }, 3);
			if (entry.Length < 3)
				continue;
			switch (entry[0])
			{
				case "int":
					PlayerPrefs.SetInt(entry[1], int.Parse(entry[2], CultureInfo.InvariantCulture));
					break;
				case "float":
					PlayerPrefs.SetFloat(entry[1], float.Parse(entry[2], CultureInfo.InvariantCulture));
					break;
				case "string":
					PlayerPrefs.SetString(entry[1], entry[2]);
					break;
			}
		}
		PlayerPrefs.Save();
	}

	//----------PLAYERPREFS----------

	private bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	private void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
