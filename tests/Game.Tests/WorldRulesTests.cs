/*
 * Drives the running game frame by frame through Host to check the grid, pooled objects, piercing
 * bullets and the boss spawner. StartRun boots a fresh save and starts play. Place adds a
 * SpawnableGameObject record to GridController, and one frame later Live finds the pooled object
 * whose ObjectTracker points at that record.
 */
using System;
using UnityEngine;
using Xunit;

public class WorldRulesTests
{
	static void StartRun()
	{
		TestGame.Boot();
		Host.Click("StartButton");
		Host.RunFrames(20);
		Assert.True(MenuController.instance.GamePlaying());
	}

	/// <summary>The live object the grid gave this record, or null while it sleeps.</summary>
	static GameObject Live(SpawnableGameObject record)
	{
		// Scans every ObjectTracker in the scene. A record that no tracker points at has no live
		// object.
		ObjectTracker tracker = Array.Find((ObjectTracker[])UnityEngine.Object.FindObjectsOfType(typeof(ObjectTracker)), t => t.spawnableGameObject == record);
		return tracker == null ? null : tracker.gameObject;
	}

	static GameObject Place(string prefabName, float x, float y)
	{
		SpawnableGameObject record = new SpawnableGameObject(new Vector2(x, y), Quaternion.identity, prefabName);
		GridController.instance.addToGrid(record);
		Host.RunFrames(1);
		return Live(record);
	}

	[Fact]
	public void PointsShareACellOnlyWithinTheSame15UnitSquareCentredOnTheStart()
	{
		TestGame.Boot();
		GridController grid = GridController.instance;
		Vector2 centre = new Vector2(7.5f, 7.5f);
		// With the centre at 7.5, 7.5, a step of 7.4 in any axis direction must stay in the start
		// cell and a step of 7.6 must leave it. So the cell edges sit 7.5 either side of the
		// centre, at 0 and 15.
		GridPosition start = grid.realWorldPositionToGridPosition(centre);

		foreach (Vector2 step in new Vector2[] { new Vector2(1, 0), new Vector2(-1, 0), new Vector2(0, 1), new Vector2(0, -1) })
		{
			Assert.Equal(start, grid.realWorldPositionToGridPosition(centre + step * 7.4f));
			Assert.NotEqual(start, grid.realWorldPositionToGridPosition(centre + step * 7.6f));
		}
	}

	[Fact]
	public void ARecordMovedBetweenCellsSleepsOrWakesAsItsNewCell()
	{
		StartRun();
		GridController grid = GridController.instance;
		SpawnableGameObject record = new SpawnableGameObject(new Vector2(12, 12), Quaternion.identity, "Astroid_3");
		grid.addToGrid(record);
		Host.RunFrames(1);
		GameObject rock = Live(record);
		Assert.True(rock.activeSelf);

		// At 400, 400 the record's new cell is expected to sleep, so its object is switched off
		// and unlinked from the record.
		rock.transform.position = new Vector3(400, 400, 0);
		grid.TransferToFromGrid(record);
		Host.RunFrames(1);
		Assert.False(rock.activeSelf);
		Assert.Null(Live(record));
		// Its copy goes to another record on screen, so it wakes in a fresh one.
		Assert.Same(rock, Place("Astroid_3", 9, 9));

		// Moving the record itself, not a GameObject, must wake it in a fresh object placed at the
		// record's position.
		record.position = new Vector2(12, 12);
		grid.TransferToFromGrid(record);
		Host.RunFrames(1);
		Assert.Equal(new Vector3(12, 12, 0), Live(record).transform.position);
	}

	[Fact]
	public void APiercingBulletHitsEachTargetOnceAndEndsAfterItsCount()
	{
		StartRun();
		GameObject[] rocks = { Place("Astroid_3", 2, 12), Place("Astroid_3", 7, 12), Place("Astroid_3", 12, 12) };
		GameObject bullet = SpawnPool.instance.Get("PiercingBullet");
		bullet.transform.position = new Vector3(7.5f, 2, 0);
		bullet.SetActive(true);
		BulletController shot = bullet.GetComponent<BulletController>();
		shot.EverlastingBullets(2);

		// AlreadyHit reports false the first time it sees a target and true afterwards, so the
		// call itself records the hit.
		Assert.False(shot.AlreadyHit(rocks[0]));
		Assert.True(shot.AlreadyHit(rocks[0]));
		Assert.False(shot.AlreadyHit(rocks[1]));

		// Each of the first two rocks is hit twice. Repeat hits must not use up the count of 2,
		// and only the third distinct rock ends the bullet.
		foreach (int i in new int[] { 0, 0, 1, 1 })
		{
			bullet.transform.position = rocks[i].transform.position;
			Host.RunFrames(1);
			bullet.transform.position = new Vector3(7.5f, 2, 0);
			Host.RunFrames(1);
			Assert.True(bullet.activeSelf);
		}
		bullet.transform.position = rocks[2].transform.position;
		Host.RunFrames(1);
		Assert.False(bullet.activeSelf);
	}

	[Fact]
	public void ABossComesOncePerRunUntilTheSpawnerIsReset()
	{
		StartRun();
		Transform player = MenuController.instance.player.transform;
		Vector3 sector3 = new Vector3(257.5f, 7.5f, 0);

		// Moving the player to 257.5, 7.5 must bring a DragonSnake within a frame. Leaving and
		// coming back must not spawn another until bossSpawner.Reset.
		player.position = sector3;
		Host.RunFrames(1);
		GameObject boss = GameObject.Find("DragonSnake(Clone)");
		Assert.NotNull(boss);
		boss.SetActive(false);

		player.position = new Vector3(7.5f, 7.5f, 0);
		Host.RunFrames(1);
		player.position = sector3;
		Host.RunFrames(1);
		Assert.Null(GameObject.Find("DragonSnake(Clone)"));

		MenuController.instance.bossSpawner.Reset();
		Host.RunFrames(1);
		Assert.NotNull(GameObject.Find("DragonSnake(Clone)"));
	}
}
