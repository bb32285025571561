// Stand-in for the Unity engine (UnityEngine): Input (state set by the host), KeyCode, Touch and Time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
	}

	public struct Touch
	{
		public Vector2 position { get; internal set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();   // as the host set it
		static HashSet<KeyCode> frameHeld = new HashSet<KeyCode>();               // as seen this frame
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static Vector3 mouse;

		// Down/up edges are the changes since the previous frame, seen during this frame only.
		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			foreach (KeyCode k in held) if (!frameHeld.Contains(k)) down.Add(k);
			foreach (KeyCode k in frameHeld) if (!held.Contains(k)) up.Add(k);
			frameHeld = new HashSet<KeyCode>(held);
		}
		internal static void Reset()
		{
			held.Clear(); frameHeld.Clear(); down.Clear(); up.Clear();
			mouse = Vector3.zero;
		}

		public static bool GetKey(KeyCode key) { return frameHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyDown(string name) { return down.Contains(KeyFromName(name)); }

		public static bool GetMouseButton(int button) { return frameHeld.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }

		public static Vector3 mousePosition { get { return mouse; } }

		public static float GetAxis(string axisName)
		{
			// The axis jumps straight to -1, 0 or 1 from the keys held, while Unity's keyboard
			// axes ramp with sensitivity and gravity. An unknown axis name gives 0 here, where
			// Unity throws.
			switch (axisName)
			{
				case "Horizontal": return Axis(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A);
				case "Vertical": return Axis(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S);
				default: return 0f;   // "Mouse ScrollWheel" and others
			}
		}
		static float Axis(KeyCode plus1, KeyCode plus2, KeyCode minus1, KeyCode minus2)
		{
			float v = 0f;
			if (GetKey(plus1) || GetKey(plus2)) v += 1f;
			if (GetKey(minus1) || GetKey(minus2)) v -= 1f;
			return v;
		}

		/// <summary>
		/// No touches ever occur in this stub.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }

		// Unity's key names: "p", "1", "space", "escape", "return", "up", "left shift"...
		internal static KeyCode KeyFromName(string name)
		{
			string n = name.ToLowerInvariant();
			if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return KeyCode.A + (n[0] - 'a');
			if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
			switch (n)
			{
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "enter": return KeyCode.Return;
			}
			// An unknown name gives KeyCode.None, so GetKeyDown returns false, while Unity throws
			// for an unknown key name.
			return Enum.TryParse(n.Replace(" ", ""), true, out KeyCode k) ? k : KeyCode.None;
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}
}
