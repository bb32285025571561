/*
 * Runs a pooled explosion: fragment and light poses are captured in Awake and restored with full
 * alpha on each enable. SetVelocity must be called after activation, since OnEnable zeros the
 * velocity, and ParticleController.OnDead does this in that order. In FixedUpdate the first 0.2
 * seconds apply the forces once and grow the lights quickly. After that everything fades, and the
 * object deactivates when fully transparent and any audio has stopped.
 */
using UnityEngine;

public class ExplosionParticleEffect : MonoBehaviour {
	public GameObject[] particles;
	public GameObject[] centerLight;
	
	private Vector3[] particlePositions;
	private Quaternion[] particleRotation;
	
	private Vector3 oldCenterLightPosition;
	private Quaternion oldCenterLightRotation;
	private Vector3 oldCenterLightScale;

	private bool runOnce = false;
	
	private float time= 0;
	
	private Vector2 velocity = Vector2.zero;
	
	private float fadeValue = 1.0f;
	public float fadeScalar = 1.0f;
	
	void Awake() {
		particlePositions = new Vector3[particles.Length];
		particleRotation = new Quaternion[particles.Length];
		for (int i=0; i < particles.Length; i++) {
			particlePositions[i] = particles[i].transform.localPosition;
			particleRotation[i] = particles[i].transform.localRotation;
		}
		// Only one saved pose is kept for the lights, so with several lights each is reset to the
		// last one's pose.
		for (int i=0; i < centerLight.Length; i++) {
			oldCenterLightPosition = centerLight[i].transform.localPosition;
			oldCenterLightRotation = centerLight[i].transform.localRotation;
			oldCenterLightScale = centerLight[i].transform.localScale;
		}
	}
	
	void OnEnable () {
		runOnce = false;
		fadeValue = 1.0f;
		time = 0;
		velocity = Vector2.zero;
		
		for (int i=0; i < centerLight.Length; i++) {
			centerLight[i].transform.localPosition = oldCenterLightPosition;
			centerLight[i].transform.localRotation = oldCenterLightRotation;
			centerLight[i].transform.localScale = oldCenterLightScale;
			
			if (centerLight[i].renderer != null) {
				centerLight[i].renderer.material.color = new Color(centerLight[i].renderer.material.color.r, centerLight[i].renderer.material.color.g, centerLight[i].renderer.material.color.b, fadeValue);
			}
		}
		
		for (int i=0; i < particles.Length; i++) {
			particles[i].renderer.material.color = new Color(particles[i].renderer.material.color.r, particles[i].renderer.material.color.g, particles[i].renderer.material.color.b, fadeValue);
			particles[i].transform.localRotation = particleRotation[i];
			particles[i].transform.localPosition = particlePositions[i];
		}
	}
	
	public void SetVelocity(Vector2 velocity){
		this.velocity = velocity;
	}
	
	void FixedUpdate () {
		time += Time.deltaTime;
		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so time counts physics steps
		// in seconds.
		if (time < 0.2f) {
			if (!runOnce) {
				runOnce = true;
				Explode();
			}
			
			for (int i=0; i < centerLight.Length; i++) {
				// Growth per step rises with time: with a 0.02 step, the step at time 0.1 adds
				// 0.06 to each axis.
				centerLight[i].transform.localScale = new Vector2(centerLight[i].transform.localScale.x + time*0.6f,centerLight[i].transform.localScale.y + time*0.6f);
			}
		} else {
			FadeAway();
			for (int i=0; i < centerLight.Length; i++) {
				centerLight[i].transform.localScale = new Vector2(centerLight[i].transform.localScale.x + time*0.01f,centerLight[i].transform.localScale.y + time*0.01f);
			}
		}
	}
	
	private void Explode(){
		for (int i=0; i < centerLight.Length; i++) {
			centerLight[i].rigidbody2D.AddForce(velocity);
		}
		
		for (int i=0; i < particles.Length; i++) {
			// The velocity arrives normalized from ParticleController, so each fragment gets a
			// push of 100 along the movement direction, a random push of up to 150 and a random
			// spin.
			particles[i].rigidbody2D.AddForce(velocity*100f);
			particles[i].rigidbody2D.AddForce( Random.insideUnitCircle*150.0f);
			particles[i].rigidbody2D.AddTorque(Random.Range(-500f, 500f));
		}
	}
	
	private void FadeAway(){
		// With fadeScalar 1, the alpha falls from 1 to below 0 in just over a second after the
		// burst phase.
		fadeValue -= Time.deltaTime*fadeScalar;
		for (int i=0; i < particles.Length; i++) {
			particles[i].renderer.material.color = new Color(particles[i].renderer.material.color.r, particles[i].renderer.material.color.g, particles[i].renderer.material.color.b, fadeValue);
		}
		for (int i=0; i < centerLight.Length; i++) {
			centerLight[i].renderer.material.color = new Color(centerLight[i].renderer.material.color.r, centerLight[i].renderer.material.color.g, centerLight[i].renderer.material.color.b, fadeValue);
		}
		if (fadeValue < 0) {
			// If an AudioSource exists, the object stays active, still fading, until its clip
			// ends.
			if (audio != null) {
				if (!audio.isPlaying) {
					gameObject.SetActive(false);
				}
			} else {
				gameObject.SetActive(false);
			}
		}
	}
}
