/*
 * Checks how Stats turns destroyed object names and health loss into saved counts and run state,
 * each test on a fresh booted save.
 */
using UnityEngine;
using Xunit;

public class StatsRulesTests
{
	[Fact]
	public void DestroyedNamesCountEnemiesBossesAndAsteroidsOnly()
	{
		TestGame.Boot();
		Stats stats = Stats.instance;
		GameSaveManager save = GameSaveManager.instance;

		// A name carrying the "(Clone)" suffix must still count as Kamakazi, both in Stats and in
		// tier 0 of the save.
		stats.AddObjectDestroyed("Kamakazi(Clone)");
		Assert.Equal(1, stats.GetTotalEnemiesDestroyed());
		Assert.Equal(1, save.GetEnemiesDestroy(0, Enemy.Kamakazi));

		// Lower-case boss names must count as enemies too, taking the total to 3.
		stats.AddObjectDestroyed("dragonsnake");
		stats.AddObjectDestroyed("breathingboss");
		Assert.Equal(1, save.GetEnemiesDestroy(0, Enemy.DragonSnake));
		Assert.Equal(1, save.GetEnemiesDestroy(0, Enemy.BreathingGuy));
		Assert.Equal(3, stats.GetTotalEnemiesDestroyed());

		stats.AddObjectDestroyed("Astroid_2(Clone)");
		Assert.Equal(1, save.GetTotalAstroidsDestroyed(0));
		Assert.Equal(3, stats.GetTotalEnemiesDestroyed());

		// A name that is neither enemy nor asteroid must change no count.
		stats.AddObjectDestroyed("JunkMoney(Clone)");
		Assert.Equal(3, stats.GetTotalEnemiesDestroyed());
		Assert.Equal(3, save.GetTotalEnemiesDestroyed(0));
		Assert.Equal(1, save.GetTotalAstroidsDestroyed(0));
	}

	[Fact]
	public void TheRunEndsOnceWhenHealthReachesZero()
	{
		TestGame.Boot();
		Host.Click("StartButton");
		Host.RunFrames(20);
		Assert.Equal(MenuController.MenuState.GamePlay, MenuController.instance.currentState);
		// The player moves from the start at x 7.5 to 37.5. The saved distance of 30 expected
		// after death matches that gap.
		MenuController.instance.player.transform.position = new Vector3(37.5f, 7.5f, 0);
		Host.RunFrames(1);

		Stats.instance.DecreasePlayerHealth(Stats.instance.GetPlayerHealth());
		Assert.Equal(MenuController.MenuState.DeathMenu, MenuController.instance.currentState);
		Assert.Equal(30, GameSaveManager.instance.GetTotalDistance(0));

		// Damage after death must not end the run a second time, so the distance stays 30 and the
		// play count stays 1.
		Stats.instance.DecreasePlayerHealth(10);
		Assert.Equal(30, GameSaveManager.instance.GetTotalDistance(0));
		Assert.Equal(30, Stats.instance.GetTotalDistance(0));
		Assert.Equal(1, GameSaveManager.instance.GetPlayCount());
	}

	[Fact]
	public void OnlyABossFightWithoutDamageSinceItStartedCounts()
	{
		TestGame.Boot();
		Stats stats = Stats.instance;

		stats.StartBossFight(Enemy.BreathingGuy);
		stats.DecreasePlayerHealth(1);
		stats.EndBossFight(Enemy.BreathingGuy);
		Assert.False(stats.BossFightNoDamage(Enemy.BreathingGuy));

		// Damage taken before StartBossFight must not spoil the fight.
		stats.DecreasePlayerHealth(1);
		stats.StartBossFight(Enemy.BreathingGuy);
		stats.EndBossFight(Enemy.BreathingGuy);
		Assert.True(stats.BossFightNoDamage(Enemy.BreathingGuy));
	}
}
