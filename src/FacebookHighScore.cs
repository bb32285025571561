using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Builds the friends leaderboard rows once SetScore supplies results, stacking each row below the
/// previous one.
/// </summary>
public class FacebookHighScore : MonoBehaviour {
	public static FacebookHighScore instance;
	public static bool friends = false;
	public GameObject scoreItem;
	public Transform startingPosition;
	public MenuScroll scroll;
	
	Vector2 lastBottom;

	List<GameObject> scoreList;
    HighScore[] game = null;
	
	void Awake(){
		game = null;
		scoreList = new List<GameObject>();
		
		App42FaceBook.Log("creating instance");
		instance = this;
		// Starts hidden; Awake still registers instance so SetScore can be called before the panel
		// opens.
		gameObject.SetActive(false);
	}

	void OnEnable(){
		for(int i=0; i < scoreList.Count; i++){
			Destroy(scoreList[i]);
		}
		scoreList.Clear();
		lastBottom = startingPosition.position;


		// Started by name so OnDisable can stop it by the same string.
		StartCoroutine("ScoreCallBack");
	}

	// Use this for initialization
	void Start () {

	}

    // Update is called once per frame
    void Update()
    {

    }

	void OnDisable()
	{
		lastBottom = startingPosition.position;
		StopCoroutine("ScoreCallBack");
	}

    public void SetScore(HighScore[] game)
    {
		print("set score");
        this.game = game;
    }

    IEnumerator ScoreCallBack()
    {
		App42FaceBook.Log("store callback");
		//store the last bottom
		lastBottom = startingPosition.position;
		//destroy all of the old friends
		for(int i = 0;i < scoreList.Count; i++)
		{
			Destroy(scoreList[i]);
		}
		scoreList.Clear();

		//wait for the scores to go through
		while (game == null)
		{
			// Polls every half second until SetScore delivers a non-null array.
			yield return new WaitForSeconds(.5f);
		}

		//go through all of the returned scores saved in the game class
		for(int i = 0; i < game.Length; i++)
		{
			GameObject scor = (GameObject)Instantiate(scoreItem, lastBottom, Quaternion.identity);
			scor.transform.parent = transform;
			scoreItem score = scor.GetComponent<scoreItem>();
			scor.transform.localScale = startingPosition.localScale;
			scoreList.Add(scor);
			
			//add the new bottom to the scroll
			if(i == 0)
				scroll.TopOfScroll = score.top;
			scroll.BottomOfScroll = score.bottom;
			// The next row is placed at this row's bottom edge, giving a downward stack.
			lastBottom = new Vector2 (lastBottom.x, score.bottom.position.y);
			
			//save the score
			score.name.text = game[i].name;
			score.place.text = string.Empty+(i+1);
			score.score.text = game[i].score;
			score.facebookId = game[i].facebookId;

			//hide the score and continue down the stack
			if(i <= 4){
				scor.SetActive(false);
			}
			
			//After the first x scores, dismiss loading and activate all scores
			if(i == 5)
			{
				for(int j = 0;j < 5;j++)
				{
					scoreList[j].SetActive(true);
				}
				LoadingNotification.instance.Dismiss();
			}

			yield return null;
		}
		
		//if there are less than x scores than show all of the scores
		if(game.Length <= 5)
		{
			for(int j = 0;j < game.Length;j++)
			{
				scoreList[j].SetActive(true);
			}
			LoadingNotification.instance.Dismiss();

		}
    }
}
