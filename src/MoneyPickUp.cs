/*
 * Moves a collected money pickup through a state machine driven by Update. Touching the player
 * starts a glide to the ship and then to the HUD sector display, where the pickup turns into a
 * burst of pooled coin pieces that fly to the money icon. Each coin that arrives adds one unit of
 * money through Stats. When none remain, the pickup resets its state and hands itself back through
 * objectTracker. Both the collision and trigger handlers start the sequence, guarded by pickedUp
 * so it runs once per pickup.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoneyPickUp : MonoBehaviour {
	public int amount;
	
	private GameObject player;
	private Transform moneyIcon;
	public Transform sectorMult;
	
	private bool pickedUp = false;
	private Vector3 pickupScale;
	private Vector3 goalScale;
	
	private Stats stats;
	
	public GameObject[] moneyPices;
	private List<Transform> currency = new List<Transform>();
	
	private float time = 0;
	private Dictionary<int, float> speeds = new Dictionary<int, float>();
	private Dictionary<int, Vector2> directions = new Dictionary<int, Vector2>();

	private enum State { idle, toShip, toSectorCountHUD, explodeMoney,toMoneyCountHUD }; 
	
	State state = State.idle;
	
	public AudioClip pickUpSfx;
	
	public ObjectTracker objectTracker;
	
	void Awake(){
		player = GameObject.Find("Player");
		sectorMult = HUD.instance.SectorPosition;
		moneyIcon = HUD.instance.MoneyIcon;
		pickupScale = new Vector3(1,1,1);
		goalScale = new Vector3(0.5f,0.5f,0.5f);
		stats = GameObject.Find("GameController").GetComponent<Stats>();
	}
	
	void OnEnable (){
		transform.localScale = new Vector3(1,1,1);
		gameObject.collider2D.enabled = true;
		// Pickup destroys the Rigidbody2D, so a reused object gets a new one here, with gravity
		// off.
		if (rigidbody2D == null) {
			
			gameObject.AddComponent("Rigidbody2D");
			GetComponent<Rigidbody2D>().gravityScale = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		switch (state) {
			case State.idle: break;
			case State.toShip:
				time += Time.deltaTime;
				// Because the interpolation factor is the growing elapsed time, movement speeds up
				// and lands on the player outright once time reaches 1.
				transform.position = Vector3.Lerp(transform.position, player.transform.position, time);
				if (Vector2.Distance(transform.position, player.transform.position) <= 0.3f) {
					time = 0;
					state = State.toSectorCountHUD;
					transform.localScale = pickupScale;
				}
				break; 
			case State.toSectorCountHUD:
				time += Time.deltaTime;
				if (transform.gameObject.activeInHierarchy == true) {
					transform.position = Vector3.Lerp(transform.position, sectorMult.position, time);
				}
				transform.localScale = Vector3.Lerp(transform.localScale, goalScale, time);
				if (Vector2.Distance(transform.position, sectorMult.position) <= 0.3f) {
					time = 0;
					state = State.explodeMoney;
					// The coin count is amount times the current sector; for example, amount 3 in
					// sector 2 gives 6 coins.
					for(int i = 0; i < amount*stats.GetSector(); i++ ){
						currency.Add(SpawnPool.instance.GetParticle(moneyPices[Random.Range(0,moneyPices.Length)].name).transform);
						currency[currency.Count-1].gameObject.SetActive(true);
						currency[currency.Count-1].parent = transform;
						currency[currency.Count-1].localScale = new Vector3(0.75f, 0.75f, 0.75f);
						// Dictionary.Add throws on a duplicate key, so each spawned coin transform
						// must be distinct within one burst.
						speeds.Add(currency[currency.Count-1].GetHashCode(), Random.Range(0.4f, 1.2f));
						// AngleToVector2 maps 160 to 180 degrees to vectors pointing left and
						// slightly down; for example, 170 gives about (-0.985, -0.174).
						directions.Add(currency[currency.Count-1].GetHashCode(), AngleToVector2(Random.Range(160,180)));
					}
				}
				break;
			case State.explodeMoney:
				time += Time.deltaTime;
				gameObject.GetComponent<SpriteRenderer>().SetAlpha(0.0f);
				transform.position = sectorMult.position;
				for (int i = 0; i < currency.Count; i++){
					// For the first 0.3 seconds coins spread toward a point 10 units from the
					// money icon along their direction, and after that they home in on the icon
					// itself.
					if (time < 0.3f){
						currency[i].gameObject.SetActive(true);
						currency[i].position = Vector3.Lerp(sectorMult.position, (Vector2)moneyIcon.position + directions[currency[i].GetHashCode()]*10f ,time*speeds[currency[i].GetHashCode()]);
					} else {
						currency[i].gameObject.SetActive(true);
						currency[i].position = Vector3.Lerp(currency[i].transform.position, moneyIcon.position, time*speeds[currency[i].GetHashCode()]*0.1f);
					}
				}
				
				// Iterating backwards keeps indices valid while RemoveAt shifts later items.
				for (int i = currency.Count-1; i >= 0; i--) {
					if (Vector2.Distance(currency[i].position, moneyIcon.position) < 0.2f){
						currency[i].gameObject.SetActive(false);
						currency.RemoveAt(i);
						stats.AddMoney(1);
					}
				}
				
				// Speeds and directions are cleared so the next pickup can add the same coin keys
				// again.
				if (currency.Count <= 0) {
					gameObject.GetComponent<SpriteRenderer>().SetAlpha(1.0f);
					state = State.idle;
					pickedUp = false;
					speeds.Clear();
					directions.Clear();
					time = 0;
					objectTracker.DestroyObject();
				}
				break;
			case State.toMoneyCountHUD: 
				time += Time.deltaTime*0.1f;
				transform.position = Vector3.Lerp(transform.position, moneyIcon.position, time);
				for (int i = 0; i < currency.Count; i++){
					currency[i].localPosition = Vector3.Lerp(currency[i].localPosition, Vector2.zero, time);
				}
				
				for (int i = currency.Count-1; i >= 0; i--) {
					currency.RemoveAt(i);
					audio.Play();
					stats.AddMoney(1);
				}
				break;
		}
	}
	
	void OnCollisionEnter2D(Collision2D other){
		if (other.transform != null){
			if (other.transform.tag != null){
				if (other.transform.tag.Equals(player.tag)) {
					if (pickedUp == false) {
						SFXHUDController.instance.Play(pickUpSfx);
						gameObject.collider2D.enabled = false;
						Destroy(rigidbody2D);
						gameObject.GetComponent<SpriteRenderer>().SetAlpha(0.5f);
						state = State.toShip;
						pickedUp = true;
					}
				}
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.transform != null){
			if (other.transform.tag != null){
				if (other.transform.tag.Equals(player.tag)) {
					if (pickedUp == false) {
						SFXHUDController.instance.Play(pickUpSfx);
						gameObject.collider2D.enabled = false;
						Destroy(rigidbody2D);
						gameObject.GetComponent<SpriteRenderer>().SetAlpha(0.5f);
						state = State.toShip;
						pickedUp = true;
					}
				}
			}
		}
	}
	
	private Vector2 AngleToVector2(float angle){
		Vector2 temp = new Vector2(Mathf.Cos(angle*Mathf.Deg2Rad),-Mathf.Sin(angle*Mathf.Deg2Rad));
		temp.Normalize();
		return temp;
	}
}
