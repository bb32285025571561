/*
 * Drives a pooled bullet-impact burst. Fragment local poses are captured once in Awake and
 * restored on each enable, the fragments are pushed apart one frame later, and their alpha fades
 * until the object deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class BulletParticle : MonoBehaviour {
	public GameObject[] particles;
	
	private Vector2[] oldPosition;
	private Quaternion[] oldRotation;
	
	private float alpha = 1.0f;
	
	void Awake() {
		oldPosition = new Vector2[particles.Length];
		oldRotation = new Quaternion[particles.Length];
		
		for (int i=0; i < particles.Length; i++) {
			oldPosition[i] = particles[i].transform.localPosition;
			oldRotation[i] = particles[i].transform.localRotation;
		}
	}
	
	void OnEnable () {
		alpha = 1.0f;
		for (int i=0; i < particles.Length; i++) {
			particles[i].transform.localPosition = oldPosition[i];
			particles[i].transform.localRotation = oldRotation[i];
			particles[i].renderer.material.color = new Color(particles[i].renderer.material.color.r, particles[i].renderer.material.color.g, particles[i].renderer.material.color.b, alpha);
		}
	
		StartCoroutine(addForce());
	}
	
	IEnumerator addForce() {
		// Forces start on the frame after OnEnable. Each fragment gets a random push of up to 110
		// plus 50 to 90 along this object's up direction.
		yield return null;
		for (int i=0; i < particles.Length; i++) {
			particles[i].rigidbody2D.AddForce( Random.insideUnitCircle*110.0f);
			particles[i].rigidbody2D.AddForce((Vector2)transform.up*Random.Range(50f,90f));
		}
	}
	
	// Update is called once per frame
	void Update () {
		// At 5 per second, alpha goes from 1 to 0 in about 0.2 seconds.
		alpha -= Time.deltaTime*5;
		for (int i=0; i < particles.Length; i++) {
			particles[i].renderer.material.color = new Color(particles[i].renderer.material.color.r, particles[i].renderer.material.color.g, particles[i].renderer.material.color.b, alpha);
		}
		
		if (alpha <= 0) {
			gameObject.SetActive(false);
		}
	}
}
