/*
 * Animates run earnings flowing into the saved currency total. OnEnable clears leftover coins,
 * reads saved and earned amounts and resets the timers. Update then spawns one coin per unit of
 * money, moves each from starting to ending, and counts it on arrival. The lists Pices, Speed and
 * time stay aligned by index. Two seconds after the last coin lands, the counted amount is saved
 * once, CurrencyDone is triggered and earned money is reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurrencyDeathAnimation : MonoBehaviour {
	public Transform starting;
	public Transform ending;
	public GameObject[] 	moneyPices;
	public GameObject 		currency;
	public GameObject 		hudCurrency;
	public Animator			animator;
	List<Transform> Pices = new List<Transform>();
	List<float> 	Speed = new List<float>();
	List<float> 	time  = new List<float>();
	float timeD;
	TextMesh currencyText;
	TextMesh hudCrrencyText;
	float endTime;
	float spawnDelay;
	int countedCurrency;
	float currancyAnimation = 1.0f;
	int money;
	int storedMoney;
	float soundTime;
	bool runOnce;

	public AudioClip moneyCount;

	// Use this for initialization
	void Start () {
		currencyText = currency.GetComponent<TextMesh>();
		hudCrrencyText = hudCurrency.GetComponent<TextMesh>();
	}

	void OnEnable()
	{
		runOnce = true;
		// Coins still in flight when the panel went away are dropped with their speeds and times.
		foreach(Transform pice in Pices)
			Destroy(pice.gameObject);
		Pices = new List<Transform>();
		Speed.Clear();
		time.Clear();
		currencyText = currency.GetComponent<TextMesh>();
		hudCrrencyText = hudCurrency.GetComponent<TextMesh>();

		storedMoney = GameSaveManager.instance.GetCurrency();
		money = Stats.instance.GetMoney();
		currencyText.text = storedMoney.ToString();
		timeD = 0.0f;
		endTime = 0.0f;
		countedCurrency = 0;
		spawnDelay = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		currancyAnimation += Time.deltaTime;
		soundTime += Time.deltaTime;
		// Each arrival zeroes currancyAnimation, so the marker shrinks from 2.6 back to 2.0 over
		// 0.5 s; at 0.25 s it is halfway.
		ending.localScale = Vector3.Slerp(new Vector3(2.6f, 2.6f, 1.0f), new Vector3(2.0f, 2.0f, 1.0f),currancyAnimation * 2);


		timeD += Time.deltaTime;
		
		for(int i = 0; i < time.Count; i++)
			time[i] += Time.deltaTime;
		
		// spawnDelay stays 0 until money drops below 50, so with 100 earned, 51 coins spawn in one
		// frame; after that, each spawn sets the next 0 to 0.1 s ahead.
		while(money > 0 && timeD > spawnDelay)
		{
			money--;
			hudCrrencyText.text = money.ToString();
			Pices.Add((Instantiate(moneyPices[Random.Range(0, moneyPices.Length)]) as GameObject).transform);
			// Speed is the reciprocal of flight time: with 99 left the bound is 11.9, so a coin
			// lands in about 0.08 to 0.83 s.
			Speed.Add(Random.Range(1.2f, money/10.0f+2.0f));
			time.Add(0.0f);
			Pices[Pices.Count-1].transform.position = starting.position;

			if(money < 50)
				spawnDelay = Random.Range(0.0f, 0.1f) + timeD;
		}
		
		// Walks backwards so RemoveAt does not shift an unvisited coin into the current slot.
		for(int i = Pices.Count - 1; i >= 0; i--)
		{
			Pices[i].position = Vector3.Lerp(starting.position,ending.position, time[i]*Speed[i]);
			if(time[i]*Speed[i] >= 1.0f)
			{
				if (soundTime > 0.1f){
					SFXHUDController.instance.Play(moneyCount);
					soundTime = 0.0f;
				}
				currancyAnimation = 0.0f;
				
				Destroy(Pices[i].gameObject);
				Pices.RemoveAt (i);
				Speed.RemoveAt(i);
				time.RemoveAt(i);

				countedCurrency++;
				currencyText.text = (countedCurrency + storedMoney).ToString();
			}
		}

		if (Pices.Count <= 0 && money <= 0)
		{
			endTime += Time.deltaTime;

			// runOnce stops the currency being added again while endTime keeps growing.
			if (endTime > 2.0f && runOnce)
			{
				GameSaveManager.instance.AddCurrency(countedCurrency);
		
				animator.SetTrigger ("CurrencyDone");
				Stats.instance.ResetMoney();
				runOnce = false;
			}
		}
	}
}
