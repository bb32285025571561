/*
 * Keeps a single instance alive across scene loads and destroys any later duplicate.
 */
using UnityEngine;

public class ChartBoost : MonoBehaviour {
	public static ChartBoost instance;
	void Awake () 
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(transform.gameObject);
		}
		else
		{
			Destroy(transform.gameObject);
		}
	}
}
