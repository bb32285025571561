// Stand-in for the Unity engine (UnityEngine): renderers, sprites, textures, text, camera, screen,
// animator, animation and particle system, kept as plain state (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Material : Object
	{
		internal Material() { }
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		public Texture mainTexture { get; set; }
	}

	public class Texture : Object
	{
		internal int w, h;
		public virtual int width { get { return w; } }
		public virtual int height { get { return h; } }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { w = width; h = height; pixels = new Color[width * height]; }
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		public void Apply() { }
	}

	public sealed class Sprite : Object
	{
		public Sprite() { }
		/// <summary>
		/// Texture, rect, pivot and pixels-to-units are ignored and the sprite is empty, unlike
		/// Unity's, which is cut from the texture.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsToUnits) { return new Sprite(); }
	}

	public class Renderer : Component
	{
		Material mat;
		public Material material
		{
			// Made blank on first read; Unity's material property instead gives a copy of the
			// renderer's shared material.
			get { return mat ?? (mat = new Material()); }
		}
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }

		// Enabled, and its object's position inside the main camera's view.
		public bool isVisible
		{
			get
			{
				// Unity's isVisible asks whether the renderer's bounds are seen by any camera, the
				// scene view included; here only the main camera and the object's position count.
				Camera cam = Camera.main;
				if (!enabled || cam == null || !go.activeInHierarchy) return false;
				// A point on the edge of the view counts as in it, whatever the rounding.
				const float edge = 0.001f;
				Vector3 v = cam.WorldToViewport(transform.position);
				return v.x >= -edge && v.x <= 1f + edge && v.y >= -edge && v.y <= 1f + edge;
			}
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			var s = (Renderer)src;
			if (s.mat != null) mat = new Material { color = s.mat.color, mainTexture = s.mat.mainTexture, objName = s.mat.objName };
			enabled = s.enabled; sortingLayerName = s.sortingLayerName; sortingOrder = s.sortingOrder;
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			var s = (SpriteRenderer)src;
			sprite = s.sprite; color = s.color;
		}
	}

	// Adding a TextMesh also adds a Renderer when the object has none (as Unity's MeshRenderer).
	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { text = ((TextMesh)src).text; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 from the start, where Unity reports the actual screen size.
		/// </summary>
		internal static int w = 1280, h = 720;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
	}

	// Orthographic, looking along +z; rotation is ignored.
	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.cameras)
					if (!c.destroyed && c.isEnabled && c.go.tag == "MainCamera" && c.go.activeInHierarchy) return c;
				return null;
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * 2f * HalfWidth, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 v)
		{
			return ViewportToWorldPoint(new Vector3(v.x / Screen.width, v.y / Screen.height, v.z));
		}
		internal Vector3 WorldToViewport(Vector3 w)
		{
			Vector3 p = transform.position;
			return new Vector3((w.x - p.x) / (2f * HalfWidth) + 0.5f, (w.y - p.y) / (2f * orthographicSize) + 0.5f, w.z - p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 v = WorldToViewport(w);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			orthographicSize = ((Camera)src).orthographicSize;
		}
	}

	// Parameters are kept; an action the host attached to a parameter runs on SetTrigger / SetBool(true).
	public sealed class Animator : Behaviour
	{
		internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
		internal Dictionary<string, Action> actions = new Dictionary<string, Action>();

		public float speed { get; set; } = 1f;
		public void SetTrigger(string name) { Run(name); }
		public void SetBool(string name, bool value)
		{
			bools[name] = value;
			if (value) Run(name);
		}
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }

		void Run(string name)
		{
			if (actions.TryGetValue(name, out Action a)) a();
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			var s = (Animator)src;
			speed = s.speed;
			bools = new Dictionary<string, bool>(s.bools);
			actions = new Dictionary<string, Action>(s.actions);
		}
	}

	public sealed class Animation : Behaviour
	{
		/// <summary>
		/// Both plays do nothing and answer true, whereas Unity's return false when there is no
		/// clip to play.
		/// </summary>
		public bool Play() { return true; }
		public bool Play(string animation) { return true; }
		public bool isPlaying { get { return false; } }
	}

	public sealed class ParticleSystem : Component
	{
		internal bool playing;
		public float emissionRate { get; set; } = 10f;
		public bool playOnAwake { get; set; } = true;
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Clear() { }

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			var s = (ParticleSystem)src;
			emissionRate = s.emissionRate; playOnAwake = s.playOnAwake;
		}
	}

	public struct Particle { }
}
