/*
 * Reveals one enemy entry with a flicker on each enable: all content is hidden, then Transition
 * shows, hides and shows it again over about 0.35 s. A found enemy gets its title, a white icon
 * and its description objects. An unfound one gets a black icon and the unknown objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IndexEntry : MonoBehaviour {
	public int EnemyType;
	public GameObject title;
	public GameObject[] unknown;
	public GameObject[] description;
	public SpriteRenderer icon;
	float time;
	
	// Use this for initialization
	void OnEnable () {
		time = 0.0f;
		hideStuff();
		StartCoroutine(Transition());
	}

	IEnumerator Transition()
	{
		bool done = false;


		while(!done)
		{
			time += Time.deltaTime;
			// Each window is 0.05 s wide; whatever frames land in them, the time > 0.35 branch
			// always ends the loop with content shown.
			if(time > 0.2f && time < 0.25f){
				displayStuff();
			}
			if(time > 0.3f && time < 0.35f){
				hideStuff();
			}
			if(time > 0.35f){
				displayStuff();
				done = true;
			}

			yield return null;
		}

	}

	void displayStuff()
	{

		if(GameSaveManager.instance.IsEnemyFound(EnemyType))
		{
			title.SetActive(true);
			icon.gameObject.SetActive(true);
			icon.color = new Color(255,255,255);
			for(int i=0;i < description.Length;i++)
					description[i].SetActive(true);
		}
		else
		{
			icon.gameObject.SetActive(true);
			icon.color = new Color(0,0,0);
			for(int i=0;i < unknown.Length;i++)
				unknown[i].SetActive(true);
		}
	}

	void hideStuff(){
		title.SetActive(false);
		icon.gameObject.SetActive(false);
		for(int i=0;i < unknown.Length;i++)
			unknown[i].SetActive(false);
		for(int i=0;i < description.Length;i++)
			description[i].SetActive(false);
	}
}
