using UnityEngine;

/*
Upgrade
This class handles upgrades, enumerating types and purchase price (and potentially options for upgrade levels.)
*/
public class UpgradeController : MonoBehaviour 
{	
	/// <summary>
	/// Names only; the int type field below is not typed by this enum.
	/// </summary>
	private enum UpgradeType// remember this applies to each turret 
	{
		WreackingBall, // Explodes with enemies! Sometimes they C4 it coming to lit it, sometimes the enemy gets close. Deals a lot of dmg.
		Rammer, // This thing will ram into stuff! Deals a lot of dmg, no AAR.
		JunkRadar, // Sometimes you see junk on screen, but inaccessible, circle appears and guides you to access junk.
		StealthMode, // Enables player to slip through enemy ships.
		EverlastingBullet, // Does not remove any bullets from inventory.
		Doubleshot, // Dubs your bullets 1:1.
	}
	private int type;
	
    private GameObject button;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
