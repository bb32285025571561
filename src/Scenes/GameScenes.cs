using UnityEngine;

/// <summary>
/// Registers the game's scenes by name and the layers the scripts look up by name; also the small
/// helpers the scene builders share.
/// </summary>
public static class GameScenes
{
	public static void Register()
	{
		Host.DefineLayer("Player", 8);
		Host.DefineLayer("Bullet", 9);
		Host.DefineLayer("MainCamera", 10);
		Host.DefineLayer("Astroid", 11);

		Host.RegisterScene("Splash", SplashScene.Build);
		Host.RegisterScene("MainMenu", MainMenuScene.Build);
		Host.RegisterScene("GamePlay", GamePlayScene.Build);
	}

	/// <summary>
	/// A new object under parent (none for a top-level one) at a local position.
	/// </summary>
	public static GameObject Make(string name, GameObject parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// An object showing a sprite (a blank placeholder).
	/// </summary>
	public static SpriteRenderer Picture(string name, GameObject parent, float x, float y)
	{
		SpriteRenderer spriteRenderer = Make(name, parent, x, y).AddComponent<SpriteRenderer>();
		spriteRenderer.sprite = new Sprite();
		return spriteRenderer;
	}

	public static TextMesh Text(string name, GameObject parent, float x, float y, string text)
	{
		TextMesh textMesh = Make(name, parent, x, y).AddComponent<TextMesh>();
		textMesh.text = text;
		return textMesh;
	}

	/// <summary>
	/// A clickable sprite: MenuMouseController finds it through its collider.
	/// </summary>
	public static MouseClicked Button(string name, GameObject parent, float x, float y, float width, float height)
	{
		SpriteRenderer spriteRenderer = Picture(name, parent, x, y);
		spriteRenderer.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		MouseClicked mouseClicked = spriteRenderer.gameObject.AddComponent<MouseClicked>();
		mouseClicked.button = true;
		mouseClicked.buttonBeep = Host.NewClip("ButtonBeep", 0.1f);
		mouseClicked.buttonDown = new Sprite();
		return mouseClicked;
	}

	public static Sprite[] Sprites(int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
			sprites[i] = new Sprite();
		return sprites;
	}
}
