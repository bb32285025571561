/*
 * Checks GameSaveManager rules, each test on its own fresh save booted to the main menu. The high
 * score only rises, and an enemy counts as new only the first time it is found. Per-tier progress
 * starts again only for the tier whose mission index changed. Stored values are read back after
 * the program restarts on the same save file.
 */
using Xunit;

public class SaveRulesTests
{
	[Fact]
	public void BestScoreIsKeptAndAnEnemyIsNewOnlyTheFirstTime()
	{
		TestGame.Boot();
		GameSaveManager save = GameSaveManager.instance;

		// A lower score after a higher one must leave 120 in place, and a higher one replaces it.
		save.SetHighScore(120);
		save.SetHighScore(80);
		Assert.Equal(120, save.GetHighScore());
		save.SetHighScore(300);
		Assert.Equal(300, save.GetHighScore());

		// EnemyFound returns true only on the first call for an enemy. IsEnemyFound reads the flag
		// without setting it, so Turret stays unfound.
		Assert.True(save.EnemyFound((int)Enemy.Gyre));
		Assert.False(save.EnemyFound((int)Enemy.Gyre));
		Assert.True(save.IsEnemyFound((int)Enemy.Gyre));
		Assert.False(save.IsEnemyFound((int)Enemy.Turret));
	}

	[Fact]
	public void OnlyTheTierWhoseMissionMovedStartsItsProgressAgain()
	{
		TestGame.Boot();
		GameSaveManager save = GameSaveManager.instance;
		save.AddCurrency(50);
		save.ReduceCurrency(20);
		save.AddEnemyDestroyed(Enemy.Gyre);
		save.AddAstroidDestroyed();
		save.AddDistance(40);

		// Setting tier 0 to its current index counts as no move, so only tier 1's counters are
		// expected back at zero. Money spent is 20, from ReduceCurrency, not the 50 added.
		save.SetMissionIndex(0, save.GetMissionIndex(0));
		save.SetMissionIndex(1, save.GetMissionIndex(1) + 1);

		foreach (int tier in new int[] { 0, 1, 2 })
		{
			int kept = tier == 1 ? 0 : 1;
			Assert.Equal(20 * kept, save.GetMoneySpent(tier));
			Assert.Equal(kept, save.GetEnemiesDestroy(tier, Enemy.Gyre));
			Assert.Equal(kept, save.GetTotalEnemiesDestroyed(tier));
			Assert.Equal(kept, save.GetTotalAstroidsDestroyed(tier));
			Assert.Equal(40 * kept, save.GetTotalDistance(tier));
		}
	}

	[Fact]
	public void SavedValuesSurviveARestart()
	{
		TestGame.Boot();
		GameSaveManager save = GameSaveManager.instance;
		save.AddCurrency(75);
		save.SetUpgradeStage(Upgrades.Rammer, 2);
		save.SetUtility(Utility.moneyMagnet);
		save.SetSFXVolume(0.25f);
		save.SetMute(true);
		save.SetUserName("Ace Pilot");

		TestGame.Restart();
		TestGame.ToMainMenu();
		save = GameSaveManager.instance;

		Assert.Equal(75, save.GetCurrency());
		Assert.Equal(2, save.GetUpgradeStage(Upgrades.Rammer));
		Assert.Equal(Utility.moneyMagnet, save.GetCurrentUtility());
		Assert.Equal(0.25f, save.GetSFXVolume());
		Assert.True(save.GetMute());
		Assert.Equal("Ace Pilot", save.GetUserName());
	}
}
