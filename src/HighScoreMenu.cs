/*
 * Shows the saved high score in metres and, at start, hides the Google, Apple, Facebook, Facebook
 * web and Amazon login objects, leaving psm visible.
 */
using UnityEngine;

public class HighScoreMenu : MonoBehaviour {
	public TextMesh highScore;
	public Transform facebookTitle;

	//login shtuff
	public GameObject google;
	public GameObject apple;
	public GameObject facebook;
	public GameObject facebookWebStuff;
	public GameObject amazon;
	public GameObject psm;

	public MouseClicked amazonHighScore;
	public MouseClicked amazonAchivement;
	public MouseClicked googlePlayHighScore;
	public MouseClicked gameCenterHighScore;
	public MouseClicked googlePlayAchivement;
	public MouseClicked gameCenterAchivement;

	// Use this for initialization
	void Start () {
		amazon.SetActive(false);
		apple.gameObject.SetActive(false);
		google.gameObject.SetActive(false);
		facebook.gameObject.SetActive(false);
		facebookWebStuff.SetActive(false);
		psm.SetActive(true);
	}

	void OnEnable(){
		// Read on every enable, so a score saved after a run appears the next time the menu opens.
		highScore.text = GameSaveManager.instance.GetHighScore() + "M";
	}
	// Update is called once per frame
	void Update () {
	
	}
}
