using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: does the engine's part and no more. Registers the game's scenes, loads Splash, and runs
/// frames while reading typed commands from standard input, one a line.
/// </summary>
public static class Program
{
	public static void Main()
	{
		GameScenes.Register();
		Host.LoadScene("Splash");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			string argument = words.Length > 1 ? words[1] : "";
			switch (words[0])
			{
			case "wait":
				Host.RunSeconds(float.Parse(argument, CultureInfo.InvariantCulture));
				break;
			case "click":
				if (!Host.Click(argument))
					Console.WriteLine("no active object named " + argument);
				break;
			case "mouse":
				string[] xy = argument.Split(' ');
				Host.SetMouseWorld(new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
				Host.RunFrames(1);
				break;
			case "hold":
			case "release":
				Host.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), argument, true), words[0] == "hold");
				Host.RunFrames(1);
				break;
			case "type":
				Host.Type(argument);
				Host.RunFrames(1);
				break;
			case "show":
				foreach (string shown in Host.Show())
					Console.WriteLine(shown);
				break;
			case "quit":
				return;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
			}
		}
	}
}
