// Stand-in for the Unity engine (UnityEngine): Application, Debug, SystemInfo and the bit of
// immediate-mode GUI the game uses (one text field, typed into by the host).
using System;

namespace UnityEngine
{
	public static class Application
	{
		// Takes effect at the end of the current frame (see Host.LoadScene).
		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		public static string loadedLevelName { get { return Engine.currentScene; } }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void ExternalCall(string functionName, params object[] args)
		{
			Console.WriteLine("ExternalCall: " + functionName + "(" + string.Join(", ", args) + ")");
		}
		public static string persistentDataPath
		{
			get { return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".spacegame"); }
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "stand-in-device-0001"; } }
	}

	[Serializable]
	public class GUIStyle
	{
		public int fontSize;
		public float fixedWidth;
		public float fixedHeight;
	}

	public enum EventType { Repaint = 7 }

	public sealed class Event
	{
		static readonly Event repaint = new Event();
		public static Event current { get { return repaint; } }
		public EventType type { get { return EventType.Repaint; } }
	}

	public static class GUI
	{
		static string nextName;
		internal static string focused;   // a field takes the focus when it is first drawn
		internal static string typed;     // text from Host.Type, given to the focused field's next draw

		public static void SetNextControlName(string name) { nextName = name; }
		public static string GetNameOfFocusedControl() { return focused ?? ""; }

		public static string TextField(Rect position, string text, GUIStyle style)
		{
			string name = nextName ?? "";
			nextName = null;
			if (focused == null) focused = name;
			if (name == focused && typed != null)
			{
				text += typed;
				typed = null;
			}
			return text;
		}

		internal static void Reset() { nextName = null; focused = null; typed = null; }
	}
}
