using UnityEngine;

public class SoldaRioButtons : MonoBehaviour {

	public MouseClicked moreGames;
	public MouseClicked like;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Opens the links on the frame the button is pressed.
		if(moreGames.IsMouseDown())
		{
			Application.OpenURL("http://sponsor.example/MoreGames");
		}

		if(like.IsMouseDown())
		{
			Application.OpenURL("http://www.facebook.com/SponsorPage");
		}
	}
}
