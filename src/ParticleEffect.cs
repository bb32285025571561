/*
 * Plays a pooled burst whose fragments fly apart and then gather onto the player object. Awake
 * caches each fragment's pose, Rigidbody2D and ParticleSystem with emission off, and OnEnable
 * restores them and starts emitting. Update applies one random outward push on its first frame.
 * After 0.2 seconds it pulls the effect toward the player each frame, shrinking fragments and
 * turning each off as it arrives, and when all are off the object deactivates.
 */
using UnityEngine;

public class ParticleEffect : MonoBehaviour {
	public GameObject[] particles;
	
	private Rigidbody2D[] particleRigidbodys;
	private ParticleSystem[] particleParticleSystem;
	
	private Vector2 [] position;
	private Vector3 [] scale;
	private Quaternion [] rotations;
	private bool runOnce = false;
	private GameObject target;
	
	private float time= 0;
	
	private int inactiveCount =0;
	
	private float fadeValue = 0.5f;
	
	void Awake() {
		position = new Vector2[particles.Length];
		rotations = new Quaternion[particles.Length];
		scale = new Vector3[particles.Length];
		particleRigidbodys = new Rigidbody2D[particles.Length];
		particleParticleSystem = new ParticleSystem[particles.Length];
		inactiveCount = 0;
		target = GameObject.Find("Player");
		for (int i=0; i < particles.Length; i++) {
			position[i] = particles[i].transform.localPosition;
			rotations[i] = particles[i].transform.localRotation;
			scale[i] = particles[i].transform.localScale;
			particleRigidbodys[i] = particles[i].GetComponent<Rigidbody2D>();
			particleParticleSystem[i] = particles[i].GetComponent<ParticleSystem>();
			particleParticleSystem[i].playOnAwake = false;
			particleParticleSystem[i].Stop();
			particleParticleSystem[i].Clear();
			particleParticleSystem[i].emissionRate = 0;
		}
	}
	
	void OnEnable () {
		inactiveCount = 0;
		time =0;
		runOnce = false;
		fadeValue = 0.5f;
		for (int i=0; i < particles.Length; i++) {
			particles[i].SetActive(true);
			particles[i].transform.localScale = scale[i];
			particles[i].transform.localPosition = position[i];
			particles[i].transform.localRotation = rotations[i];
			particleParticleSystem[i].Clear();
			particleParticleSystem[i].Play();
			particleParticleSystem[i].emissionRate = 100f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if (time < 0.2f) {
			if (!runOnce) {
				runOnce = true;
				Explode();
			}
		} else {
			MoveToPlayer();
		}
	}
	
	private void Explode(){
		for (int i=0; i < particles.Length; i++) {
			Vector2 velocity = UnityEngine.Random.insideUnitCircle;
			velocity.Normalize();
			// Each fragment gets the same force size of 400 in a random direction, since the
			// random vector is normalized first.
			particleRigidbodys[i].AddForce(velocity*400f);
		}
	}
	
	private void MoveToPlayer(){
		// The factor is the elapsed time, so the move lands on the player outright once time
		// reaches 1.
		transform.position = Vector3.Slerp(transform.position, target.transform.position, time);
		inactiveCount = 0;
		for (int i=0; i < particles.Length; i++) {
			particleRigidbodys[i].rigidbody2D.velocity = Vector2.zero;
			// This runs once per fragment per frame, so the shrink rate scales with the count:
			// five fragments take the scale from 0.5 to 0 in one second.
			fadeValue -= Time.deltaTime*0.1f;
			if (fadeValue < 0) {
				fadeValue = 0;
			}
			particles[i].transform.localScale = new Vector3(fadeValue, fadeValue, 1.0f);
			particles[i].transform.localPosition = Vector3.Slerp(particles[i].transform.localPosition, Vector3.zero, 0.1f);
			if (Vector2.Distance(particles[i].transform.position , target.transform.position) <= 0.2f) {
				particleParticleSystem[i].emissionRate = 0;
				particleParticleSystem[i].Stop();
				particleParticleSystem[i].Clear();
				particles[i].SetActive(false);
			}
			
			if (particles[i].activeInHierarchy == false) {
				inactiveCount ++;
			}
		}
		
		// The count is rebuilt on each call from the fragments' active flags.
		if (inactiveCount >= particles.Length) {
			gameObject.SetActive(false);
		}
	}
}
