/*
 * Runs the restart sequence behind a full-screen sprite each time it is enabled. Fade raises the
 * alpha at five per second. Once the screen is black, it steps the menu to Reset, restarts
 * power-ups, unpauses the HUD, re-runs Start on grid, ship and stats, and switches to GamePlay,
 * one call per frame. It then fades back out and deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class FadeToBlack : MonoBehaviour 
{
	enum State
	{
		fadein,
		beBlack,
		fadeout
	}
	public GameObject player;
	public GameObject mainCamera;
	public GameObject HUD;
	public GameObject MainMenu;

	SpriteRenderer spriterenderer;
	float time;
	State state = State.fadein;
	
	GridController gridController;
	ShipController shipController;
	PowerUpController powerUpController;
	HUD hud;
	Stats stats;
	// Use this for initialization
	void Start () 
	{
		gridController = GameObject.Find("GameController").GetComponent<GridController>();
		stats = GameObject.Find("GameController").GetComponent<Stats>();
		powerUpController = GameObject.Find("GameController").GetComponent<PowerUpController>();
		shipController = player.GetComponent<ShipController>();
		hud = HUD.GetComponent<HUD>();
		spriterenderer = gameObject.GetComponent<SpriteRenderer>();
		spriterenderer.SetAlpha(0.0f);
	}

	void OnEnable()
	{   
		StartCoroutine("Fade");
	}
	
	private IEnumerator Fade()
	{
		time = 0.0f;
		yield return null;
		while(spriterenderer.color.a<1.0f)
		{
			time +=  Time.deltaTime * 5.0f;
			spriterenderer.SetAlpha(time);
			yield return null;
		}
		// The loop can overshoot past 1; pinning time to 1.0 makes the fade-out start fully opaque
		// and last 0.2 s.
		time = 1.0f;
		spriterenderer.SetAlpha(1.0f);
		//handle death state
		yield return null;
		MenuController.instance.ChangeState(MenuController.MenuState.Reset);
		yield return null;
		powerUpController.Restart();
		yield return null;
		//reset hud
		hud.UnPauseSkipAnimation();
		yield return null;
		gridController.Start();
		yield return null;
		shipController.Start();
		yield return null;
		stats.Start();
		yield return null;
		//change the state to game play
		MenuController.instance.ChangeState(MenuController.MenuState.GamePlay);

		yield return null;
		while(spriterenderer.color.a>0.0f)
		{
			time -= Time.deltaTime * 5.0f;
			spriterenderer.SetAlpha(time);
			yield return null;
		}
		
		gameObject.SetActive(false);
	}
}
