/*
 * Switches a ship's body, turret-barrel and chain sprites between a regular skin and a starWars
 * skin. OnEnable applies the saved skin index, and Update polls the current skin every frame. Any
 * exception while reading the index falls back to skin 0. Sprites are reassigned only when the
 * requested skin differs from currentSkin.
 */
using UnityEngine;

public class SpriteController : MonoBehaviour {

	public Sprite regular;
	public Sprite[] regularTurretBarrels;
	public Sprite regularHorizonalChain;
	public Sprite regularVertialChain;
	public Sprite starWars;
	public Sprite[] starWarsTurretBarrels;
	public Sprite starWarsHorizonalChain;
	public Sprite starWarsVertialChain;
	public SpriteRenderer currentSprite;
	public SpriteRenderer[] currentBarrels;
	public SpriteRenderer[] currentVerticalChains;
	public SpriteRenderer[] currentHorizontalChains;
	public Skin currentSkin;
	public Skin newSkin; 
	public ShipTextureController shipTextureController;
	public Vector2 regoLocation;
	public Vector2 starWarsLocation;
	public bool changeLocation;

	public enum Skin{
		regular,
		starWars
	}
	// Use this for initialization
	void OnEnable () {
		try{
			// Any failure reading the saved index, for example a missing manager, falls back to
			// the regular skin.
			UpdateSkin(GameSaveManager.instance.GetSkinIndex());
		}catch(System.Exception){
			UpdateSkin(0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		try {
						// Polled every frame; this is cheap because UpdateSkin does nothing unless
						// the skin changes.
						UpdateSkin (ShipTextureController.instance.GetCurrentSkin ());
				} catch (System.Exception) {
			UpdateSkin(0);
		}
	}

	public void UpdateSkin(int skin){
		// Indices other than 0 and 1 leave newSkin as it was, so the current skin stays in place.
		switch (skin) {
		case 0:
			newSkin = SpriteController.Skin.regular;
			break;
		case 1: 
			newSkin = SpriteController.Skin.starWars;
			break;
		}
		// currentSkin starts as regular, the enum default, unless it is set in the inspector, so a
		// first request for regular reassigns no sprites.
		if(newSkin != currentSkin){
			ChangeSkin(newSkin);
			currentSkin = newSkin;
		}
	}

	private void ChangeSkin(Skin changeTo){
		switch (changeTo) {
		case Skin.starWars:
			currentSprite.sprite = starWars;
			for (int i =0; i< currentBarrels.Length;i++){
				// The barrel sprite arrays are indexed in parallel with currentBarrels, so each
				// must have at least as many entries.
				currentBarrels[i].sprite = starWarsTurretBarrels[i];
			}
			for (int i =0; i< currentVerticalChains.Length;i++){
				currentVerticalChains[i].sprite = starWarsVertialChain;
			}
			for (int i =0; i< currentHorizontalChains.Length;i++){
				currentHorizontalChains[i].sprite = starWarsHorizonalChain;
			}
			if(changeLocation){
				// Converting the Vector2 to a position sets local z to 0.
				transform.localPosition = new Vector2(starWarsLocation.x, starWarsLocation.y);
			}
			break;
		case Skin.regular:
			currentSprite.sprite = regular;
			for (int i =0; i< currentBarrels.Length;i++){
				currentBarrels[i].sprite = regularTurretBarrels[i];
			}
			for (int i =0; i< currentVerticalChains.Length;i++){
				currentVerticalChains[i].sprite = regularVertialChain;
			}
			for (int i =0; i< currentHorizontalChains.Length;i++){
				currentHorizontalChains[i].sprite = regularHorizonalChain;
			}
			if(changeLocation){
				transform.localPosition = new Vector2(regoLocation.x, regoLocation.y);
			}
			break;
		default:
			break;
		}
	}
}
