/*
 * Keeps the most recently awakened instance as a static reference whose Print forwards messages to
 * Unity's console.
 */
using UnityEngine;

public class DebugIt : MonoBehaviour {
	public static DebugIt instance;
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	
	public void Print(string message){
		print (message);
	}
}
