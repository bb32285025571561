using UnityEngine;

/// <summary>
/// On an asteroid: when it dies, its debris effect comes from the particle pool at its place and
/// size and plays the sound of what killed it. Health removes the asteroid itself afterwards.
/// </summary>
public class AstroidController : MonoBehaviour {

	/// <summary>
	/// The debris effect; its name is the key of the particle pool.
	/// </summary>
	public GameObject particles;

	/// <summary>
	/// soundEffect: 0 hit by the ship, 1 by the wrecking ball, 2 an explosion.
	/// </summary>
	public void OnDead(Vector3 localScale, int soundEffect) {
		GameObject debris = SpawnPool.instance.GetParticle(particles.name);
		debris.transform.position = transform.position;
		debris.transform.rotation = transform.rotation;
		debris.transform.localScale = localScale;
		debris.SetActive(true);
		debris.GetComponent<AstroidParticleController>().SoundEffectToPlay(soundEffect);
	}
}
