using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Figures of the run under way: sector, distance, money, kills, the player's health and what the
/// player did (took damage, health, an upgrade, fought a boss). Kills, asteroids and the distance
/// of a finished run also go to the save.
/// </summary>
public class Stats : MonoBehaviour {

	public static Stats instance;

	/// <summary>
	/// The ship's most health; SetPlayerHealth replaces it with the armor stage's value.
	/// </summary>
	public float maxHealth = 100;

	private float playerHealth;
	private int sector;
	private int distance;
	private int money;
	private int enemiesDestroyed;
	private bool tookDamage;
	private bool tookHealth;
	private bool tookUpgrade;
	/// <summary>
	/// Set when health first reaches zero, once the run's distance has gone to the save.
	/// </summary>
	private bool runEnded;

	private HashSet<Enemy> bossFights = new HashSet<Enemy>();
	private HashSet<Enemy> bossFightsDamaged = new HashSet<Enemy>();
	private HashSet<Enemy> bossFightsNoDamage = new HashSet<Enemy>();

	//-------------------------------------------------------------------------
	void Awake() {
		instance = this;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Starts the figures of a new run. The maximum health is kept, so a value set from the armor
	/// stage just before stays.
	/// </summary>
	public void Start() {
		sector = 1;
		distance = 0;
		money = 0;
		enemiesDestroyed = 0;
		tookDamage = false;
		tookHealth = false;
		tookUpgrade = false;
		runEnded = false;
		bossFights.Clear();
		bossFightsDamaged.Clear();
		bossFightsNoDamage.Clear();
		playerHealth = maxHealth;
	}

	//-------------------------------------------------------------------------
	void Update() {
		// Measured from the centre SectorBoarders uses, this object's position.
		if(MenuController.instance.GamePlaying()) {
			distance = Mathf.FloorToInt(Vector2.Distance(transform.position, MenuController.instance.player.transform.position));
		}
	}

	//-------------------------------------------------------------------------
	public void SetSector(int sector) {
		this.sector = sector;
	}

	public int GetSector() {
		return sector;
	}

	//-------------------------------------------------------------------------
	public int GetDistance() {
		return distance;
	}

	/// <summary>
	/// The saved total plus this run's distance, until the run has ended and its distance is part
	/// of the saved total.
	/// </summary>
	public int GetTotalDistance(int tier) {
		if(runEnded) {
			return GameSaveManager.instance.GetTotalDistance(tier);
		}
		return GameSaveManager.instance.GetTotalDistance(tier) + distance;
	}

	//-------------------------------------------------------------------------
	public void AddMoney(int amount) {
		money += amount;
	}

	public int GetMoney() {
		return money;
	}

	public void ResetMoney() {
		money = 0;
	}

	//-------------------------------------------------------------------------
	public void SetPlayerHealth(int health) {
		maxHealth = health;
		playerHealth = health;
	}

	public float GetPlayerHealth() {
		return playerHealth;
	}

	public float GetMaxHealth() {
		return maxHealth;
	}

	public float GetHealthPercentage() {
		return playerHealth / maxHealth;
	}

	public void IncresePlayerHealth(float health) {
		playerHealth += health;
		if(playerHealth > maxHealth) {
			playerHealth = maxHealth;
		}
	}

	/// <summary>
	/// The first time health reaches zero in a run, the run ends: its distance goes to the save
	/// and the death menu comes up.
	/// </summary>
	public void DecreasePlayerHealth(float damage) {
		playerHealth -= damage;
		tookDamage = true;
		foreach(Enemy boss in bossFights) {
			bossFightsDamaged.Add(boss);
		}
		if(playerHealth <= 0) {
			playerHealth = 0;
			if(!runEnded) {
				runEnded = true;
				GameSaveManager.instance.AddDistance(distance);
				MenuController.instance.ChangeState(MenuController.MenuState.DeathMenu);
			}
		}
	}

	//-------------------------------------------------------------------------
	public void TakeHealth() {
		tookHealth = true;
	}

	public bool DidTakeHealth() {
		return tookHealth;
	}

	public void TakeUpgrade() {
		tookUpgrade = true;
	}

	public bool DidTakeUpgrade() {
		return tookUpgrade;
	}

	public bool DidTakeDamage() {
		return tookDamage;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Takes a pooled object's name ("Kamakazi(Clone)") or a boss's own word ("dragonsnake",
	/// "breathingboss"). Enemies count in the run and in the save, asteroids in the save; any
	/// other name counts nothing.
	/// </summary>
	public void AddObjectDestroyed(string objectName) {
		string prefabName = objectName.Replace("(Clone)", string.Empty).ToLower();
		if(prefabName.Equals("breathingboss")) {
			prefabName = Enemy.BreathingGuy.ToString().ToLower();
		}
		foreach(Enemy enemy in Enum.GetValues(typeof(Enemy))) {
			if(enemy.ToString().ToLower().Equals(prefabName)) {
				enemiesDestroyed++;
				GameSaveManager.instance.AddEnemyDestroyed(enemy);
				return;
			}
		}
		if(prefabName.Contains("astroid")) {
			GameSaveManager.instance.AddAstroidDestroyed();
		}
	}

	public int GetTotalEnemiesDestroyed() {
		return enemiesDestroyed;
	}

	//-------------------------------------------------------------------------
	public void StartBossFight(Enemy boss) {
		bossFights.Add(boss);
		bossFightsDamaged.Remove(boss);
	}

	public void EndBossFight(Enemy boss) {
		if(bossFights.Remove(boss) && !bossFightsDamaged.Contains(boss)) {
			bossFightsNoDamage.Add(boss);
		}
	}

	/// <summary>
	/// True once a fight with this boss has ended in this run without damage since it started.
	/// </summary>
	public bool BossFightNoDamage(Enemy boss) {
		return bossFightsNoDamage.Contains(boss);
	}
}
