/*
 * Holds text fields and a sprite for one score entry, with a coroutine that loads the profile
 * picture for facebookId into that sprite.
 */
using UnityEngine;
using System.Collections;

public class scoreItem : MonoBehaviour {
	public TextMesh name;
	public TextMesh score;
	public TextMesh place;
	public Transform bottom;
	public Transform top;
	public SpriteRenderer renderer;
	
	public string facebookId;
	
	public GameObject pictureFrame;
	
	private Texture2D texture;
	
	private bool worked;
	
	// Use this for initialization
	void OnEnable () {
		pictureFrame.SetActive(true);
		worked = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	IEnumerator LoadThumbnail (){		

		WWW pic = null;
		
		do{
	    	// Requests repeat 0.5 to 1 second apart until one succeeds with more than 323 bytes.
	    	// That response becomes a 50 by 50 sprite centered on its pivot at 16 pixels per unit.
	    	pic = new WWW("http://graph.facebook.com/" + facebookId + "/picture");
	    	yield return pic;
			
			if (pic.error == null) {
				if (pic.size > 323) {
					Sprite sprite = new Sprite();
					sprite = Sprite.Create(pic.texture, new Rect(0,0,50, 50), new Vector2(0.5f, 0.5f), 16f);
					renderer.sprite = sprite;
					worked = true;
				} else {
					yield return new WaitForSeconds(Random.Range(0.5f,1f));
				}
			} else {
				yield return new WaitForSeconds (Random.Range(0.5f,1f));
			}
		} while (!worked);
		
		
	
	}	
}
