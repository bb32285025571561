/*
 * Plays one randomly chosen dragon clip each time the sprite becomes visible, then re-arms once no
 * camera renders it.
 */
using UnityEngine;

public class DragonSnakeSFX : MonoBehaviour {

	public SFXController sfxController;
	public SpriteRenderer spriteRenderer;
	public AudioClip[] dragonSFX;
	public bool playSFX = true;
	// Use this for initialization
	void Awake () {
		sfxController = gameObject.GetComponent<SFXController> ();
	}

	void OnEnable () {
		playSFX = true;
	}

	// Update is called once per frame
	void Update () {
		if(spriteRenderer.isVisible && playSFX){
			// The int overload of Random.Range excludes its upper bound, so every index of
			// dragonSFX can be picked.
			sfxController.Play(dragonSFX[Random.Range(0, dragonSFX.Length)]);
			playSFX = false;
		}
		if (!spriteRenderer.isVisible && !playSFX) {
						playSFX = true;
				}
	}
}
