/*
 * Drives the in-game overlay from the shared Stats and PowerUpController state on gameController.
 * It lays the HUD out per screen size, toggles pause from input, and scales and blinks the health
 * bar. It also swaps power-up sprites, sizes the power-up and utility bars, and rewrites the
 * money, sector and distance text only when a value changes. Start must run before Update, because
 * Update uses the components Start looks up.
 */
using UnityEngine;
using System.Text;

public class HUD : MonoBehaviour {
	
	public static HUD instance;

	public SpawnPool spawnPool;
	public Camera mainCamera;
	public Transform pauseTopCorner;
	public GameObject currencyCounter;
	public GameObject currencyAmountText;
	public GameObject sectorCounter;
	public GameObject sectorCounterText;
	public GameObject distanceCounter;
	public GameObject utility;
	public GameObject Notifier;
	public Transform healthBar;
	public Transform hudButton;
	public Transform powerUpBar;
	public Transform utilityBar;
	public Transform powerUpIcon;
	public Transform powerUpNotifier;
	public Transform SectorPosition;
	public Transform MoneyIcon;
	public Animator pauseAnimator;
	public Sprite[] powerUpIconSprite;
	public Sprite[] powerUpBarSprite;
	public int currentPowerup;
	public MouseClicked pauseButton;
	public GameObject gameController;
	public Transform player;
	private string scoreSuffix = "M";
	private string sectorPrefix = "Sector: ";
	public enum HealthBarTint {normal, warning};
	
	private TextMesh currencyAmount;
	private TextMesh sector;
	private TextMesh distance;
	
	private PowerUpController powerUpController;
	
	private SpriteRenderer powerUpIconRenderer;
	private SpriteRenderer powerUpBarRenderer;
	public SpriteRenderer utilityRenderer;
	public SpriteRenderer healthBarSprite;
	
	private Stats stats;
	private int currency;

	private float timer;
	public float blinkTime;
	private int oldDistance;
	private int oldSector;
	public HealthBarTint currentTint;
	/// <summary>
	/// The warning colour is entered on a 0–255 scale. Start divides it by 255 once to get Color's
	/// 0–1 range.
	/// </summary>
	public float healthWarningR = 216f;
	public float healthWarningG;
	public float healthWarningB;
	public float healthWarningA = 255f;

	public AudioClip warning;
	public AudioClip pauseOpen;
	public AudioClip pauseClose;
	private float nextTimePlay;
	public float currentTime;
	private float newHeight;
	public bool noPause = false;

	/// <summary>
	/// Spaces warning plays by the clip's length plus 0.5 s, so repeated calls don't overlap it.
	/// </summary>
	void AudioTimeCount() {
		if (nextTimePlay < Time.time)
		{
			SFXHUDController.instance.Play(warning);
			nextTimePlay = Time.time + warning.length + 0.5f;
		}    
	}

	void Awake () {
		instance = this;
		nextTimePlay = Time.time;
	}
	
	/// <summary>
	/// Pins each HUD group to a screen corner or edge by converting pixel points to world points.
	/// The powerUpNotifier is placed at 1.5× screen height, above the top edge. The scale follows
	/// aspect relative to 16:9: at 1920×1200 (1.6) with modifier 1, ratioMod is 0.9 and the scale
	/// is 1.485.
	/// </summary>
	public void AdjustForResolution (float scaleModifier) {
		Vector2 c;
        c = (Vector2)mainCamera.ScreenToWorldPoint(Vector3.zero);
        transform.position = new Vector3(c.x, c.y, transform.position.z);
        float ratioMod = (float)Screen.width / (float)Screen.height / (16f/9f) * scaleModifier;
        transform.localScale = new Vector3(1.65f * ratioMod, 1.65f * ratioMod, 1f);
        c = (Vector2)mainCamera.ScreenToWorldPoint(new Vector3(0f, Screen.height));
        currencyCounter.transform.position = new Vector3(c.x, c.y, currencyCounter.transform.position.z);
        c = (Vector2)mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
        sectorCounter.transform.position = new Vector3(c.x, c.y, sectorCounter.transform.position.z);
        c = (Vector2)mainCamera.ScreenToWorldPoint(new Vector3(Screen.width * .5f, Screen.height));
        distanceCounter.transform.position = new Vector3(c.x, c.y, distanceCounter.transform.position.z);
        Notifier.transform.position = new Vector3(c.x, c.y, Notifier.transform.position.z);
        c = (Vector2)mainCamera.ScreenToWorldPoint(new Vector3(Screen.width * .5f, Screen.height * 1.5f));
        powerUpNotifier.position = new Vector3(c.x, c.y, powerUpNotifier.position.z);
        c = (Vector2)mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0f));
        utility.transform.position = new Vector3(c.x, c.y, utility.transform.position.z);
		
	}
	
	// Use this for initialization
	void Start () {
		noPause = false;
		pauseAnimator = hudButton.GetComponent<Animator>();
		stats = gameController.GetComponent<Stats>();
		
		currencyAmount = currencyAmountText.GetComponent<TextMesh>();
		sector = sectorCounterText.GetComponent<TextMesh>();
		distance = distanceCounter.GetComponent<TextMesh>();
		
		powerUpController = gameController.GetComponent<PowerUpController>();
		
		powerUpIconRenderer = powerUpIcon.GetComponent<SpriteRenderer>();
		powerUpBarRenderer = powerUpBar.GetComponent<SpriteRenderer>();
		
		timer = Time.time;
		currentTint = HealthBarTint.normal;
		healthWarningR = healthWarningR / 255f;
		healthWarningG = healthWarningG / 255f;
		healthWarningB = healthWarningB / 255f;
		healthWarningA = healthWarningA / 255f;
	}

	void Update () {
		if(!noPause) {
			// The animator's Pause bool serves as the pause state, so the same input opens or
			// closes the menu.
			if(pauseButton.IsMouseDown() || Input.GetKeyDown("p") || Input.GetKeyDown(KeyCode.Escape)) {
				if(!pauseAnimator.GetBool("Pause")) {
					Pause(true);
				} else if(pauseAnimator.GetBool("Pause")) {
					Pause(false);
				}
			}
		}
		
		#region HealthBar
		// A health of zero or below pins the bar at zero width instead of scaling it negative.
		if(stats.GetPlayerHealth() <= 0f ) {
			healthBar.localScale = new Vector3(0f, 1f, 1f);
		} else {
			healthBar.localScale = new Vector3(stats.GetPlayerHealth()/Stats.instance.GetMaxHealth(), 1f, 1f);
		}
		CheckHealth();
		// The warning sound runs only while the tint is in its warning phase during play.
		if(currentTint == HealthBarTint.warning && MenuController.instance.GamePlaying()) {
			AudioTimeCount();	
		}
		#endregion
		
		#region UtilityBar
		PowerUpIcon();
		PowerUpBar();
		UtilityBar();
		#endregion
		
		#region Counters
		// Cached values keep the text from being rebuilt every frame.
		if(currency != stats.GetMoney()) {
			currency = stats.GetMoney();
			currencyAmount.text = stats.GetMoney().ToString();
		}
		
		if(stats.GetSector() != oldSector) {
			oldSector = stats.GetSector();
			StringBuilder sectorNumber = new StringBuilder(string.Empty);
			sectorNumber.Append(sectorPrefix);
			sectorNumber.Append(stats.GetSector());
			sector.text = sectorNumber.ToString();
		}
		
		if(stats.GetDistance() != oldDistance) {
			oldDistance = stats.GetDistance();
			StringBuilder scoreNumber = new StringBuilder(string.Empty);
			scoreNumber.Append(stats.GetDistance());
			scoreNumber.Append(scoreSuffix);
			distance.text = scoreNumber.ToString();
		}
		#endregion
	}
	
	/// <summary>
	/// At 25% health or less, the bar switches between the warning colour and white every blinkTime
	/// seconds. Above that, it returns to white at once.
	/// </summary>
	void CheckHealth() {
		currentTime = Time.time;
		if(Stats.instance.GetHealthPercentage() <= 0.25) {
			if(Time.time > timer) {
				switch (currentTint) {
					case HealthBarTint.normal: 
						healthBarSprite.color = new Color(healthWarningR, healthWarningG, healthWarningB);
						currentTint = HealthBarTint.warning;
						timer = (Time.time + blinkTime);
						break;
					case HealthBarTint.warning: 
						healthBarSprite.color = new Color(1f,1f,1f);
						currentTint = HealthBarTint.normal;
						timer = (Time.time + blinkTime);
						break;
				}
			}
		} else {
			if(currentTint != HealthBarTint.normal) {
				healthBarSprite.color = new Color(1f,1f,1f);
				currentTint = HealthBarTint.normal;
			}
		}
	}
	
	/// <summary>
	/// CloseNow is cleared so the closing animation can play, which UnPauseSkipAnimation avoids.
	/// The music is muffled only during gameplay.
	/// </summary>
	public void Pause(bool doIt) {
		
			pauseAnimator.SetBool("CloseNow", false);
			pauseAnimator.SetBool("Pause", doIt);
			pauseAnimator.SetBool("UnPause", !doIt);
		
		if(doIt) {
			SFXHUDController.instance.Play(pauseOpen);
		} else {
			print ("pauseClose");
			SFXHUDController.instance.Play(pauseClose);
		}
		
		if(MenuController.instance.GamePlaying()) {
			MusicController.instance.MuffleMusic(doIt);
		}
		
		if(doIt) {
			PauseController.instance.Pause();
		}	else {
			PauseController.instance.UnPause();
		}
	}
	
	/// <summary>
	/// Unpauses without the close animation or sound, and unmuffles the music whatever the game
	/// state.
	/// </summary>
	public void UnPauseSkipAnimation() {
		pauseAnimator.SetBool("CloseNow", true);
		pauseAnimator.SetBool("Pause", false);
		MusicController.instance.MuffleMusic(false);
		PauseController.instance.UnPause();
	}
	
	public void PowerUpIcon() {
		// The power-up number indexes both sprite arrays, so each array needs an entry for every
		// value it can return.
		if(currentPowerup != powerUpController.GetPowerUpInt()) {
			currentPowerup = powerUpController.GetPowerUpInt();
			powerUpIconRenderer.sprite = powerUpIconSprite[currentPowerup];
			powerUpBarRenderer.sprite = powerUpBarSprite[currentPowerup];
		}
	}
	
	public void PowerUpBar() {
		if(powerUpController.GetPowerUpTime() > 0f) {
			// Remaining time maps to 180–360 degrees: half the timer left gives 270.
			powerUpBar.transform.Rotation2D(180f + (180f * (powerUpController.GetPowerUpTime()/powerUpController.powerUpTimer)));
		} else {
			powerUpBar.transform.Rotation2D(-180f);
		}
	}
	
	public void UtilityBar() {
		if(powerUpController.GetUtilityTime() > 0f) {
			utilityRenderer.enabled = true;
			// The bar's height is 1.5 times the fraction left: 3 of 6 seconds gives 0.75.
			newHeight = (powerUpController.GetUtilityTime()/powerUpController.maxUtilityTIme);
			utilityBar.transform.localScale = new Vector3(utilityBar.transform.localScale.x, 1.5f * newHeight, utilityBar.transform.localScale.z);
		} else {
			utilityRenderer.enabled = true;
			utilityBar.transform.localScale = new Vector3(utilityBar.transform.localScale.x, 1.5f, utilityBar.transform.localScale.z);
		}
	}

	/// <summary>
	/// When set, Update ignores the pause inputs.
	/// </summary>
	public void NoPause(bool noPause) {
		this.noPause = noPause;
	}
}
