using UnityEngine;

/// <summary>
/// On the camera: shakes it around its place with Perlin noise for a while, then lets it rest.
/// The shake is an offset added to the camera's local position each frame and taken off again the
/// next, so the camera's own follow keeps its place underneath.
/// </summary>
public class PerlinShake : MonoBehaviour {

	public static PerlinShake instance;

	private float duration;
	private float speed;
	private float magnitude;
	private float elapsed;
	private float randomStart;
	private Vector3 offset = Vector3.zero;

	//-------------------------------------------------------------------------
	void Awake() {
		instance = this;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Shakes for duration seconds; speed is how far the noise runs over the shake, magnitude the
	/// largest offset in world units. A new shake replaces one under way.
	/// </summary>
	public void PlayShake(float duration, float speed, float magnitude) {
		this.duration = duration;
		this.speed = speed;
		this.magnitude = magnitude;
		elapsed = 0.0f;
		randomStart = Random.Range(-1000.0f, 1000.0f);
	}

	//-------------------------------------------------------------------------
	void Update() {
		transform.localPosition -= offset;
		offset = Vector3.zero;

		if(elapsed < duration) {
			elapsed += Time.deltaTime;
			float percentComplete = elapsed / duration;

			// Full strength for the first half, then fading out to rest.
			float fade = 2.0f * percentComplete - 1.0f;
			if(fade < 0.0f) {
				fade = 0.0f;
			}
			if(fade > 1.0f) {
				fade = 1.0f;
			}
			float damper = 1.0f - fade;

			float alpha = randomStart + speed * percentComplete;
			float x = Mathf.PerlinNoise(alpha, 0.0f) * 2.0f - 1.0f;
			float y = Mathf.PerlinNoise(0.0f, alpha) * 2.0f - 1.0f;

			offset = new Vector3(x * magnitude * damper, y * magnitude * damper, 0.0f);
			transform.localPosition += offset;
		}
	}
}
