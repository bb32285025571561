/*
 * Tracks this object's velocity each frame. When OnDead is called, it spawns its pooled death
 * effect at the same pose and passes the movement direction to any ExplosionParticleEffect on it.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour {
	public GameObject particles;
	
	private Vector2 oldPosition;
	private Vector2 newVelocity;
	private Vector2 velocity = Vector2.zero;
	
	void OnEnable (){
		oldPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update (){
		newVelocity = ((Vector2)transform.position - oldPosition)/Time.deltaTime;
		// A zero change is ignored, so a final still frame keeps the earlier direction.
		if (newVelocity != Vector2.zero) {
			velocity = newVelocity;
		}
		oldPosition = transform.position;
	}
	
	public void OnDead (){
		Vector3 position = new Vector3(transform.position.x, transform.position.y, -2.0f);
		GameObject temp = SpawnPool.instance.GetParticle(particles.name);
		temp.SetActive(true);
		temp.transform.position = transform.position;
		temp.transform.rotation = transform.rotation;
		velocity.Normalize();
		ExplosionParticleEffect particelEffect = temp.GetComponent<ExplosionParticleEffect>();
		if (particelEffect != null){
			particelEffect.SetVelocity(velocity);
		}
	}
}
