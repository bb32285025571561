/*
 * Shows a pause card that describes a power-up or shows one of several custom notifications,
 * slides it onto the screen, and slides it away when the resume button is clicked. A caller places
 * a request through PowerUp or ShowCustomNotification. Update picks the request up while the card
 * is Idle and starts the LoadText coroutine, which fills the card over several frames, pauses the
 * game, clears the request and sets the state to Down. RunState then runs Down, Display and Up
 * each frame, and the card returns to Idle once it is off screen. A request value of 10 marks a
 * custom notification rather than an index into the power-up list.
 */
using UnityEngine;
using System.Collections;

public class PowerUpNotifierContoller : MonoBehaviour {
	/// <summary>
	/// Awake sets this static, so other scripts reach the notifier through it once the object has
	/// woken.
	/// </summary>
	public static PowerUpNotifierContoller instance;
	public TextMesh titleText;
	public TextMesh line1Text;
	public TextMesh line2Text;
	public TextMesh line3Text;
	public TextMesh line4Text;
	public TextMesh line5Text;
	public SpriteRenderer powerUpSprite;
	private Vector2 bottom;
	private Vector2 top;
	private State state;
	public HUD hud;
	public MouseClicked resumeButton;
	public CheckBox showAgain;
	public Sprite[] powerUpSprites;
	/// <summary>
	/// Holds one text provider per power-up. A request number indexes both this array and
	/// powerUpSprites, so the two must keep the same order, from 0 for PiercingBullet to 6 for
	/// BeginningHint.
	/// </summary>
	private IPowerUp[] powerUpArray = new IPowerUp[7];
	/// <summary>
	/// -1 means no request is pending, 0 to 6 pick a power-up, and 10 picks the custom notification
	/// named by CustonNotificationIndex.
	/// </summary>
	private int foundPowerUp;
	private enum State {Idle, Loading, Down, Up, Display};
	private float time;
	public BoxCollider2D resumeCollider;
	public BoxCollider2D checkBoxCollider;
	public GameObject powerUpNotification;
	public GameObject[] customNotification;
	public GameObject showNotificationCheckBox;
	private int CustonNotificationIndex;
	/// <summary>
	/// Filling the array in the constructor makes it ready before Awake runs or any request
	/// arrives.
	/// </summary>
	public PowerUpNotifierContoller()
	{
		powerUpArray[0] = new PiercingBullet();
		powerUpArray[1] = new JunkRadar();
		powerUpArray[2] = new StealthMode();
		powerUpArray[3] = new WreckingBall();
		powerUpArray[4] = new Rammer();
		powerUpArray[5] = new MultiShot();
		powerUpArray[6] = new BeginningHint();
	}
	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {
		foundPowerUp = -1;
	}

	void OnEnable()
	{
		// Stores the card's position and the world point at the centre of the screen whenever the
		// object is enabled.
		top = transform.position;
		bottom = Camera.main.ViewportToWorldPoint(new Vector3(.5f,.5f));
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only an Idle card picks up a request. While the card is Loading, moving or displayed,
		// the request waits in foundPowerUp until the card is Idle again.
		if(foundPowerUp > -1 && state == State.Idle)
		{
			// Setting the state to Loading before starting the coroutine keeps the next Update
			// from starting a second one.
			state = State.Loading;
			StartCoroutine(LoadText());
		}
		RunState();
	}

	public void PowerUp(int powerUp)
	{
		foundPowerUp = powerUp;
	}

	public void ShowCustomNotification(int custom)
	{
		// Sets the 10 marker so LoadText takes its custom branch, and stores the chosen index
		// separately for that branch.
		foundPowerUp = 10;
		CustonNotificationIndex = custom;
	}
	
	public bool isNotifying()
	{
		// Returns true only while the card is in place and waiting for the resume click, not while
		// it slides.
		return state == State.Display;
	}

	private IEnumerator LoadText()
	{
		// The request is read once here, so one made while the card loads waits its turn.
		int loading = foundPowerUp;
		//uses the index that was sent to get the right strings to right text mesh
		if(GameSaveManager.instance.ShouldRunTutoial())
		{	
			// The "show again" checkbox is hidden while the tutorial runs and shown at all other
			// times.
			showNotificationCheckBox.SetActive(false);
		}
		else
		{
			showNotificationCheckBox.SetActive(true);
		}
		// Hides every custom notification first, so at most the one chosen below is visible.
		for(int i = 0; i < customNotification.Length; i++)
				{
					customNotification[i].SetActive(false);
				}
		// Both buttons stay unclickable until RunState reaches Display.
		resumeCollider.enabled = false;
		checkBoxCollider.enabled = false;
		if(loading != 10)
		{
			powerUpNotification.SetActive(true);
			// For example, PowerUp(2) fills the card with the Stealth Mode strings and, three
			// frames later, sets the sprite to powerUpSprites[2].
			titleText.text = powerUpArray[loading].GetTitle();
			line1Text.text = powerUpArray[loading].GetLine1();
			
			// Each yield waits one frame, so filling the card takes several frames. RunState has
			// no case for Loading, so the card does not move in the meantime.
			yield return null;
			
			line2Text.text = powerUpArray[loading].GetLine2();
			line3Text.text = powerUpArray[loading].GetLine3();
			
			yield return null;
			
			line4Text.text = powerUpArray[loading].GetLine4();
			line5Text.text = powerUpArray[loading].GetLine5();
			
			yield return null;
			
			powerUpSprite.sprite = powerUpSprites[loading];
		}
		else
		{
			// The custom branch shows the chosen object and hides the power-up layout instead of
			// filling in text.
			customNotification[CustonNotificationIndex].SetActive(true);

			powerUpNotification.SetActive(false);
		}
		// The game pauses only after the card content is set, and it stays paused until the resume
		// click in Display.
		PauseController.instance.Pause();
		// Clearing the request before the state leaves Loading keeps Update from loading the same
		// card again once it is back to Idle; a newer request is kept.
		if(foundPowerUp == loading)
			foundPowerUp = -1;
		// Resetting time starts the slide-in with a Lerp fraction of zero.
		time = 0;
		state = State.Down;
	}

	private void RunState()
	{
		switch (state)
		{
		case State.Idle:
			time = 0;
			break;
		case State.Down:
			// The Lerp fraction grows by a quarter of the frame time, and each frame blends from
			// the current position, so the card eases in. Within four seconds at most the fraction
			// reaches 1 and Lerp lands exactly on the target.
			time += Time.deltaTime * .25f;
			transform.position = Vector2.Lerp(transform.position, Camera.main.ViewportToWorldPoint(new Vector3(.5f, .5f)), time);
			// The card counts as arrived once it is within 0.1 world units of the screen centre.
			if(Vector2.Distance(transform.position,Camera.main.ViewportToWorldPoint(new Vector3(.5f,.5f))) < .1f)
			{
				// The HUD receives NoPause(true) while the card is shown and NoPause(false) when
				// the player resumes.
				hud.NoPause(true);
				state = State.Display;
			}
			break;
		case State.Up:
			time += Time.deltaTime * .25f;
			// The target is half a viewport height above the top edge, so the card ends fully off
			// screen.
			transform.position = Vector2.Lerp(transform.position, Camera.main.ViewportToWorldPoint(new Vector3(.5f, 1.5f)), time);
			if(Vector2.Distance(transform.position,Camera.main.ViewportToWorldPoint(new Vector3(.5f,1.5f))) < .1f)
			{
				state = State.Idle;
				// This is called once as the card turns Idle, and its result is not used.
				resumeButton.IsMouseDown();
			}
			break;
		case State.Display:
			// Both colliders are enabled every frame during Display, so the resume button and the
			// checkbox accept clicks.
			resumeCollider.enabled = true;
			checkBoxCollider.enabled = true;
			if(resumeButton.IsMouseDown())
			{
				// A resume click resets time for the slide-out, unpauses the game and turns off
				// both colliders before the card moves.
				time = 0;
				state = State.Up;
				PauseController.instance.UnPause();
				hud.NoPause(false);
				resumeCollider.enabled = false;
				checkBoxCollider.enabled = false;
			}
			break;
		}
	}
	#region AvailablePowerUps

	/// <summary>
	/// Each power-up supplies a title and five lines, one for each TextMesh on the card.
	/// </summary>
	private interface IPowerUp
	{
		//like a header file in c*, all of theese need to be implemented to return the appropriate string
		string GetTitle();
		string GetLine1();
		string GetLine2();
		string GetLine3();
		string GetLine4();
		string GetLine5();
	}

	/// <summary>
	/// Each implementation returns fixed strings, and its fields line up with titleText and
	/// line1Text to line5Text.
	/// </summary>
	private class PiercingBullet: IPowerUp
	{
		private string title = "Piercing Bullet";
		private string line1 = "attaches a turret to the player";
		private string line2 = "that shoots bullets that can";
		private string line3 = "hit multiple targets.";
		/// <summary>
		/// The leading spaces set the indent of this line on the card.
		/// </summary>
		private string line4 = "        Standard version:";
		private string line5 = "hits two enemies max";
		
		public string GetTitle()
		{return title;}
		public string GetLine1()
		{return line1;}
		public string GetLine2()
		{return line2;}
		public string GetLine3()
		{return line3;}
		public string GetLine4()
		{return line4;}
		public string GetLine5()
		{return line5;}
	}

	private class JunkRadar: IPowerUp
	{
		private string title = "Junk Radar";
		private string line1 = "Discription";
		private string line2 = "Here";
		private string line3 = "Discription";
		private string line4 = "        Standard version:";
		private string line5 = "Here";
		
		public string GetTitle()
		{return title;}
		public string GetLine1()
		{return line1;}
		public string GetLine2()
		{return line2;}
		public string GetLine3()
		{return line3;}
		public string GetLine4()
		{return line4;}
		public string GetLine5()
		{return line5;}
	}

	private class StealthMode: IPowerUp
	{
		private string title = "Stealth Mode";
		private string line1 = "makes the player transparent";
		private string line2 = "which decreases the range";
		private string line3 = "needed for enemy detection.";
		private string line4 = "        Standard version:";
		private string line5 = "stage decrease range by 15%";
		
		public string GetTitle()
		{return title;}
		public string GetLine1()
		{return line1;}
		public string GetLine2()
		{return line2;}
		public string GetLine3()
		{return line3;}
		public string GetLine4()
		{return line4;}
		public string GetLine5()
		{return line5;}
	}

	private class WreckingBall: IPowerUp
	{
		private string title = "Wrecking Ball";
		private string line1 = "attaches a ball and chain on";
		private string line2 = "the back of the player";
		private string line3 = "to enable wreckage!";
		private string line4 = "        Standard version:";
		private string line5 = "Effects common enemies / astroids";
		
		public string GetTitle()
		{return title;}
		public string GetLine1()
		{return line1;}
		public string GetLine2()
		{return line2;}
		public string GetLine3()
		{return line3;}
		public string GetLine4()
		{return line4;}
		public string GetLine5()
		{return line5;}
	}

	private class Rammer: IPowerUp
	{
		private string title = "Rammer";
		private string line1 = "attaches a plow on the player so";
		private string line2 = "that the player can ram through";
		private string line3 = "both and enmies and astroids.";
		private string line4 = "        Standard version:";
		private string line5 = "Effects common enemies / astroids";
		
		public string GetTitle()
		{return title;}
		public string GetLine1()
		{return line1;}
		public string GetLine2()
		{return line2;}
		public string GetLine3()
		{return line3;}
		public string GetLine4()
		{return line4;}
		public string GetLine5()
		{return line5;}
	}

	private class MultiShot: IPowerUp
	{
		private string title = "MultiShot";
		private string line1 = "attaches a turret to the player";
		private string line2 = "that shoots multiple bullets!";
		/// <summary>
		/// An empty third line leaves that row of the card blank.
		/// </summary>
		private string line3 = string.Empty;
		private string line4 = "        Standard version:";
		private string line5 = "Standard version shoots two";
		
		public string GetTitle()
		{return title;}
		public string GetLine1()
		{return line1;}
		public string GetLine2()
		{return line2;}
		public string GetLine3()
		{return line3;}
		public string GetLine4()
		{return line4;}
		public string GetLine5()
		{return line5;}
	}

	private class BeginningHint: IPowerUp
	{
		/// <summary>
		/// This is index 6. Its five lines hold story text instead of the standard-version layout
		/// the other cards use.
		/// </summary>
		private string title = "Beginning";
		private string line1 = "YOUR SHIP'S ENGINE'S ARE busted and";
		private string line2 = "you are straded in the Metalmancers terretory";
		private string line3 = "with little hope of sruviving.";
		private string line4 = "the only thing you can do is fire the turret";
		private string line5 = "and hope to make it with only recolie to move.";
		
		public string GetTitle()
		{return title;}
		public string GetLine1()
		{return line1;}
		public string GetLine2()
		{return line2;}
		public string GetLine3()
		{return line3;}
		public string GetLine4()
		{return line4;}
		public string GetLine5()
		{return line5;}
	}
	#endregion
}
