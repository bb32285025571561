using UnityEngine;

/// <summary>
/// Shows the run distance and blinks a new-best banner when it beats the stored high score.
/// </summary>
public class DeathMenu : MonoBehaviour {
	public TextMesh distanceText;
	public GameObject NewHighScore;
	
	bool display;
	bool show;
	float time;

	void OnEnable(){
		//Load High Scores in background
		MainMenuController.instance.ShowHighscores();
		//Load Score that was just earned
		int distanceTraveled = Stats.instance.GetDistance();
		distanceText.text = distanceTraveled + "M";
		// Compared before SetHighScore so the old best decides whether the banner shows.
		if(GameSaveManager.instance.GetHighScore() < distanceTraveled){
			//If it was a high score then display animation for new high score
			show = true;
		}
		else{
			//Turn off animation
			NewHighScore.SetActive(false);
			show = false;
		}
		//set score if it is a high score
		GameSaveManager.instance.SetHighScore(distanceTraveled);

		display = false;
		time = 0.0f;
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(show){
			time += Time.deltaTime;
			
			//Make text blink
			if(time > 0.5f || display){
				display = true;
				if(time > 0.1f && time < 0.4f){
					NewHighScore.SetActive(true);
				}
				else if(time > 0.4f){
					NewHighScore.SetActive(false);
					time = 0.0f;
				}
			}
		}
	}
}
