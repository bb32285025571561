// Stand-in for the Unity engine: this file is NOT Unity's API. It is the host API of this stand-in,
// used by the scene builders (src/Scenes), the console start (player/) and the tests, never by the
// game's scripts: register and load scenes, make templates and clips, run frames, set input, list
// what the screen shows.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		// ---- scenes ----
		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

		// Loads now: destroys every object not DontDestroyOnLoad, runs the builder with messages held
		// back, then Awake/OnEnable for the new active objects in creation order.
		public static void LoadScene(string name) { Engine.LoadScene(name); }
		public static string CurrentScene { get { return Engine.currentScene; } }

		// ---- making things in builders ----
		// A template outside the scene: never found, never updated; Instantiate copies it.
		public static GameObject NewPrefab(string name) { return new GameObject(name) { templateRoot = true }; }
		public static AudioClip NewClip(string name, float seconds) { return new AudioClip { objName = name, seconds = seconds }; }
		public static void DefineLayer(string name, int index) { LayerMask.names[name] = index; }
		public static void OnAnimator(Animator animator, string parameter, Action action)
		{
			animator.actions.TryGetValue(parameter, out Action before);
			animator.actions[parameter] = before + action;
		}

		// ---- running ----
		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Engine.RunFrame(); }
		public static void RunSeconds(float seconds) { RunFrames((int)Math.Round(seconds / 0.02)); }

		// ---- input ----
		public static void SetKey(KeyCode key, bool held)
		{
			if (held) Input.held.Add(key); else Input.held.Remove(key);
		}
		public static void SetMouseScreen(Vector3 pixels) { Input.mouse = new Vector3(pixels.x, pixels.y, 0f); }
		public static void SetMouseWorld(Vector2 world)
		{
			Camera cam = Camera.main;
			SetMouseScreen(cam != null ? cam.WorldToScreenPoint(world) : (Vector3)world);
		}
		public static bool Click(string name)
		{
			GameObject g = GameObject.Find(name);
			if (g == null) return false;
			SetMouseWorld(g.transform.position);
			SetKey(KeyCode.Mouse0, true);
			RunFrames(1);
			SetKey(KeyCode.Mouse0, false);
			RunFrames(1);
			return true;
		}
		public static void Type(string text) { GUI.typed = (GUI.typed ?? "") + text; }
		public static void SetScreen(int width, int height) { Screen.w = width; Screen.h = height; }

		// ---- reading ----
		// "name: text" for each active object with a visible TextMesh, then "panel: NAME" for each active
		// object with children that stands at the top or straight under the camera (the menus
		// travel with it), leaving out bodies (the ship), copies (pooled things) and the camera itself.
		public static List<string> Show()
		{
			var lines = new List<string>();
			foreach (GameObject g in Engine.objects)
			{
				if (!g.activeInHierarchy) continue;
				TextMesh t = g.GetComponent<TextMesh>();
				Renderer r = g.GetComponent<Renderer>();
				// A text faded out, switched off or out of the camera's view shows nothing.
				if (t != null && r.isVisible && r.material.color.a > 0f) lines.Add(g.objName + ": " + t.text);
			}
			foreach (GameObject g in Engine.objects)
			{
				Transform parent = g.transform.parentT;
				if (g.transform.kids.Count > 0 && g.activeInHierarchy && (parent == null || parent.go.GetComponent<Camera>() != null)
					&& !g.copy && g.GetComponent<Rigidbody2D>() == null && g.GetComponent<Camera>() == null) lines.Add("panel: " + g.objName);
			}
			return lines;
		}

		// ---- tests ----
		// Destroys all objects (persistent ones and templates too, without messages), forgets the loaded
		// scene, sets Time to 0, clears input, typed text and the screen size, and makes PlayerPrefs
		// re-read GAME_PREFS. Registered scenes and layer names stay.
		public static void Reset()
		{
			Engine.Reset();
			Input.Reset();
			GUI.Reset();
			Screen.w = 1280; Screen.h = 720;
			PlayerPrefs.Forget();
		}
	}
}
