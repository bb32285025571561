/*
 * Runs the in-game tutorial as a state machine while the saved tutorial flag is set and gameplay
 * is running. Each state waits on a timer, a travelled-distance threshold (10, 20, 40, 60, 75,
 * then 85) or the notifier being idle. It then shows a numbered notification and spawns pooled
 * hints, asteroids, enemies or pickups around the ship. The last state clears the flag, calls
 * Reset and returns to the main menu. state starts at showClick, the enum default.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialController : MonoBehaviour {
	public static TutorialController instance;
	/// <summary>
	/// Holds every pooled object the tutorial spawned, so later states can count how many are
	/// inactive and RemoveOldHints can hide them.
	/// </summary>
	private List<GameObject> spawndHints;
	private State state;
	private enum State{
		showClick,
		showDistance,
		showAstroids,
		showEnemy,
		showCollectables,
		waitForMoney,
		waitForEnd,
		done
	}

	/// <summary>
	/// A countdown shared by several states: 1 second before the first hint, 3 seconds of money
	/// arrow in waitForEnd, and 2 seconds before leaving in done.
	/// </summary>
	float time =1;

	public GameObject distanceArrow;
	public GameObject moneyArrow;

	void Awake () {
		instance = this;
	}
	// Use this for initialization
	void Start () {
		spawndHints = new List<GameObject>();
	}
	
	// Update is called once per frame
	void Update () {
		if (GameSaveManager.instance.ShouldRunTutoial () && MenuController.instance.GamePlaying()) {
				switch (state) {
				case State.showClick:
						time -= Time.deltaTime;
						if (time <= 0 && !PowerUpNotifierContoller.instance.isNotifying()) {
								// A random direction, normalized so the hint sits 3 units from the
								// ship; if both components come out zero, the hint lands on the
								// ship.
								Vector2 temp = new Vector2 (Random.Range (-1.0f, 1.0f), Random.Range (-1.0f, 1.0f));
								temp.Normalize ();
								spawndHints.Add (SpawnPool.instance.Get ("Hint"));
								spawndHints [spawndHints.Count - 1].SetActive (true);
								spawndHints [spawndHints.Count - 1].transform.position = (Vector2)(ShipController.instance.shipPosition) + temp * 3.0f;
								state = State.showDistance;
						}				
						break;
				case State.showDistance:
		
			time -= Time.deltaTime;
			if (Stats.instance.GetDistance () > 10) {
				PowerUpNotifierContoller.instance.ShowCustomNotification(1);
				distanceArrow.SetActive (true);
				state = State.showAstroids;
			} 		
						break;
				case State.showAstroids:
					if(!PowerUpNotifierContoller.instance.isNotifying() && Stats.instance.GetDistance () > 20){
						// Stepping x and y over -1, 0 and 1 and skipping the centre gives eight
						// asteroids at the compass and diagonal directions, each 4 units out.
						for( float x = -1; x <= 1; x++){
							for( float y = -1; y <= 1; y++){
								if(x != 0 || y != 0){
									Vector2 temp = new Vector2(x,y);
									temp.Normalize();
									spawndHints.Add (SpawnPool.instance.Get ("Astroid_0"));
									spawndHints [spawndHints.Count-1].SetActive(true);
									spawndHints [spawndHints.Count-1].transform.position = (Vector2)(ShipController.instance.shipPosition) + temp*4.0f;
									GridController.instance.addToGrid(new SpawnableGameObject(spawndHints[spawndHints.Count -1]));
								}
							}
						}
						distanceArrow.SetActive(false);
						PowerUpNotifierContoller.instance.ShowCustomNotification(2);
						state = State.showEnemy;
					}
					break;
				case State.showEnemy:
					if(!PowerUpNotifierContoller.instance.isNotifying() && Stats.instance.GetDistance () > 40){
						// The eight asteroids are hidden and forgotten before the enemies appear.
						RemoveOldHints();
						// Steps of 2 visit only -1 and 1, giving four diagonal spawns; (1,1)
						// normalizes to about (0.71, 0.71), which puts the enemy near (2.83, 2.83)
						// from the ship.
						for( float x = -1; x <= 1; x+=2){
							for( float y = -1; y <= 1; y+=2){
								if(x != 0 || y != 0){
									Vector2 temp = new Vector2(x,y);
									temp.Normalize();
									spawndHints.Add (SpawnPool.instance.Get ("Kamakazi"));
									spawndHints [spawndHints.Count-1].SetActive(true);
									spawndHints [spawndHints.Count-1].transform.position = (Vector2)(ShipController.instance.shipPosition) + temp*4.0f;
									GridController.instance.addToGrid(new SpawnableGameObject(spawndHints[spawndHints.Count -1]));
								}
							}
						}
						distanceArrow.SetActive(false);	
						PowerUpNotifierContoller.instance.ShowCustomNotification(3);
						state = State.showCollectables;
					}
					break;
				case State.showCollectables:
					int numberInActive  = 0;
					for(int i =0; i < spawndHints.Count; i++){
						if(!spawndHints[i].activeInHierarchy){
							numberInActive++;
						}
					}
					// Goes on only when at most one spawned hint is still active; for example,
					// with four enemies, three inactive is enough.
					if(!PowerUpNotifierContoller.instance.isNotifying() && Stats.instance.GetDistance () > 60 && numberInActive >= spawndHints.Count-1){
						RemoveOldHints();
						// Four health pickups go on the diagonals at radius 4, then eight money
						// pickups ring the ship at radius 5.
						for( float x = -1; x <= 1; x+=2){
							for( float y = -1; y <= 1; y+=2){
								if(x != 0 || y != 0){
									Vector2 temp = new Vector2(x,y);
									temp.Normalize();
									spawndHints.Add (SpawnPool.instance.Get ("IncreaseHealth"));
									spawndHints [spawndHints.Count-1].SetActive(true);
									spawndHints [spawndHints.Count-1].transform.position = (Vector2)(ShipController.instance.shipPosition) + temp*4.0f;
									GridController.instance.addToGrid(new SpawnableGameObject(spawndHints[spawndHints.Count -1]));
								}
							}
						}
						for( float x = -1; x <= 1; x++){
							for( float y = -1; y <= 1; y++){
								if(x != 0 || y != 0){
									Vector2 temp = new Vector2(x,y);
									temp.Normalize();
									spawndHints.Add (SpawnPool.instance.Get ("JunkMoney"));
									spawndHints [spawndHints.Count-1].SetActive(true);
									spawndHints [spawndHints.Count-1].transform.position = (Vector2)(ShipController.instance.shipPosition) + temp*5.0f;
									GridController.instance.addToGrid(new SpawnableGameObject(spawndHints[spawndHints.Count -1]));
								}
							}
						}
						distanceArrow.SetActive(false);
						PowerUpNotifierContoller.instance.ShowCustomNotification(4);
						state = State.waitForMoney;
					}
					break;
				case State.waitForMoney:
						int moneyInActive = 0;
						for(int i =0; i < spawndHints.Count; i++){
								// Money pickups are recognised by name, and an inactive one is
								// counted as collected.
								if(!spawndHints[i].activeInHierarchy && spawndHints[i].name.Contains("Money")){
									moneyInActive++;
								}
						}
					
						// Collecting any money pickup, or travelling past 75, moves on.
						if(moneyInActive > 0 ||  Stats.instance.GetDistance () > 75){
								moneyArrow.SetActive (true);
								PowerUpNotifierContoller.instance.ShowCustomNotification(5);
								state = State.waitForEnd;
								time = 3.0f;
						}
					break;
				case State.waitForEnd:
					time -= Time.deltaTime;
					// The arrow hides once the 3 seconds run out, while the state keeps waiting
					// for distance 85.
					if(time <= 0){
						moneyArrow.SetActive(false);
					}
					if( Stats.instance.GetDistance () > 85){
						PowerUpNotifierContoller.instance.ShowCustomNotification(6);
						state = State.done;
						time = 2.0f;
					} 
					break;	
				case State.done:
					time -= Time.deltaTime;
					if(time <= 0 && !PowerUpNotifierContoller.instance.isNotifying()){
						// Clearing the flag makes Update's outer condition fail from now on; Reset
						// rewinds the state for a later run.
						GameSaveManager.instance.SetRunTurotial(false);
						Reset();
						MenuController.instance.ChangeState (MenuController.MenuState.MainMenu);
					}
					break;
				default:
					break;
				}
		}
		
		
	}

	/// <summary>
	/// Rewinds the machine to its first state and hides both arrows; spawndHints is left as it is.
	/// </summary>
	public void Reset(){
		state = State.showClick;
		time = 1;
		distanceArrow.SetActive (false);
		moneyArrow.SetActive (false);
	}

	private void RemoveOldHints(){
		// Deactivates every tracked object before the list is cleared.
		for (int i =0; i<spawndHints.Count; i++){ 
			spawndHints[i].SetActive(false);
		}
		spawndHints.Clear ();
	}

}
