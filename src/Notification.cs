using UnityEngine;

// class for the notification. containes a short text and a picture tells the player a small bit of info about the game
public struct Notification{
	public string text;
	/// <summary>
	/// Struct copies share one Sprite reference, not separate images.
	/// </summary>
	public Sprite icon;

}
