/*
 * Each frame, fades the explosion sprite in as health drops: alpha is 1 minus the health fraction,
 * so full health shows nothing.
 */
using UnityEngine;

public class HealthExplosion : MonoBehaviour {
	
	public GameObject healthExplosion;
	private SpriteRenderer spriteRendere;
	private Health health;
	private float alpha;
	
	
	void Awake(){
		spriteRendere = healthExplosion.GetComponent<SpriteRenderer>();
		health = GetComponent<Health>();
	}
	
	void Update(){
		alpha = (1-health.GetHealthPercent());
		UnityMissingFunctions.SetAlpha(spriteRendere, alpha);
	}
}
