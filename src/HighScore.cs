using UnityEngine;

// class for saving all data about a highscore
public struct HighScore{
	public string name;
	/// <summary>
	/// Score is text, so direct comparison orders it by characters, not numbers.
	/// </summary>
	public string score;
	public string facebookId;
}
