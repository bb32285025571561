using UnityEngine;

/// <summary>
/// The first scene: the splash sprite fades in and out, then MainMenu (the loader) loads; a click
/// skips it.
/// </summary>
public static class SplashScene
{
	public static void Build()
	{
		GameObject camera = GameScenes.Make("Main Camera", null, 0, 0);
		camera.transform.position = new Vector3(0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		SpriteRenderer splashSprite = GameScenes.Picture("SplashScreen", null, 0, 0);
		SplashScreen splash = splashSprite.gameObject.AddComponent<SplashScreen>();
		// In 0.2 s, fade in 0.4 s, hold 0.4 s, fade out 0.4 s, 0.2 s more: about 1.6 s.
		splash.startupDelay = 0.2f;
		splash.fadeSpeed = 2.5f;
		splash.displayDelay = 0.4f;
		splash.endDelay = 0.2f;
	}
}
