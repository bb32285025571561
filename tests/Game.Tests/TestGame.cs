using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game as the program does, on a fresh save file in a temporary place and a fixed seed.
/// </summary>
public static class TestGame
{
	static bool registered;

	public static string PrefsPath { get; private set; }

	/// <summary>Fresh engine and save, Splash loaded: nothing run yet.</summary>
	public static void Start()
	{
		if (!registered)
		{
			GameScenes.Register();
			registered = true;
		}
		if (PrefsPath != null)
			File.Delete(PrefsPath);
		PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".txt");
		Environment.SetEnvironmentVariable("GAME_PREFS", PrefsPath);
		Host.Reset();
		UnityEngine.Random.seed = 7;
		Host.LoadScene("Splash");
	}

	/// <summary>Restarts the program on the same save file.</summary>
	public static void Restart()
	{
		Host.Reset();
		Host.LoadScene("Splash");
	}

	/// <summary>Skips the splash and runs until the pool is filled and the main menu shows.</summary>
	public static void ToMainMenu()
	{
		Host.RunFrames(1);
		Host.Click("SplashScreen");
		RunUntil(() => SpawnPool.instance != null && SpawnPool.instance.doneLoading, 5);
		Host.RunSeconds(0.5f);
	}

	/// <summary>Fresh save, booted to the main menu.</summary>
	public static void Boot()
	{
		Start();
		ToMainMenu();
	}

	public static void RunUntil(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / 0.02f && !done(); i++)
			Host.RunFrames(1);
	}

	/// <summary>A click, then the frame in which scripts that run before the menu's mouse read it.</summary>
	public static void Click(string name)
	{
		Assert.True(Host.Click(name), name + " is not shown");
		Host.RunFrames(1);
	}

	/// <summary>Presses on a slider's ball, moves the mouse to the world point and lets go.</summary>
	public static void Drag(string ball, Vector2 to)
	{
		Host.SetMouseWorld(Find(ball).transform.position);
		Host.SetKey(KeyCode.Mouse0, true);
		Host.RunFrames(1);
		Host.SetMouseWorld(to);
		Host.RunFrames(1);
		Host.SetKey(KeyCode.Mouse0, false);
		Host.RunFrames(1);
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	public static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}
}
