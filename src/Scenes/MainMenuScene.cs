using UnityEngine;

/// <summary>
/// The loader: the save (first, as everything after reads it), the music and the loading screen,
/// which loads GamePlay at once and stays over it until the pool is filled and the jingle is over.
/// </summary>
public static class MainMenuScene
{
	public static void Build()
	{
		GameObject save = GameScenes.Make("GameSaveManager", null, 0, 0);
		GameSaveManager gameSaveManager = save.AddComponent<GameSaveManager>();
		gameSaveManager.app42 = save.AddComponent<App42FaceBook>();

		GameScenes.Make("ChartBoost", null, 0, 0).AddComponent<ChartBoost>();

		// Where the GamePlay camera stands, which shows the loading screen once GamePlay is loaded.
		GameObject cameraObject = GameScenes.Make("LoadingCamera", null, 0, 0);
		cameraObject.transform.position = new Vector3(7.5f, 7.5f, -10);
		cameraObject.tag = "MainCamera";
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographicSize = 10;

		GameObject music = GameScenes.Make("MusicController", null, 0, 0);
		AudioSource musicSource = music.AddComponent<AudioSource>();
		musicSource.clip = Host.NewClip("SplashJingle", 1f);
		MusicController musicController = music.AddComponent<MusicController>();
		musicController.menuLoop = Host.NewClip("MenuLoop", 60f);
		musicController.gameWhole = Host.NewClip("GameWhole", 180f);

		SpriteRenderer screen = GameScenes.Picture("LoadingScreen", null, 7.5f, 7.5f);
		LoadingScreen loadingScreen = screen.gameObject.AddComponent<LoadingScreen>();
		loadingScreen.mainCamera = camera;
		loadingScreen.logo = GameScenes.Picture("LoadingLogo", screen.gameObject, 0, 1).gameObject;
		loadingScreen.funnyText = GameScenes.Text("LoadingText", screen.gameObject, 0, -3, "").gameObject;
		loadingScreen.funnyLoadingText = new string[] {
			"Collecting space junk",
			"Bending the turret barrels",
			"Counting asteroids",
			"Waking up the Metalmancers"
		};
	}
}
