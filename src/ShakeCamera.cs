/*
 * During gameplay, asks PerlinShake for a shake with these settings, either when CameraShake is
 * called or, for bosses, when disabled.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour {
	public bool boss = false;

	public float duration = 0.5f;
	public float speed = 1f;
	public float magnitude = 0.1f;

	public void CameraShake() {
		if(MenuController.instance.GamePlaying()) {
			PerlinShake.instance.PlayShake(duration, speed, magnitude);
		}
	}

	void OnDisable() {
		if(boss && MenuController.instance.GamePlaying()) {
			PerlinShake.instance.PlayShake(duration, speed, magnitude);
		}
	}
}
