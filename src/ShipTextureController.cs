/*
 * Chooses which sprite variant each of four hull sections shows. The choice depends on the
 * selected skin, the armor upgrade stage and, each frame during play, the health level. It also
 * fades the hull and turret for stealth mode. The skin array holds one variant index per section,
 * in the order bottom, middle-bottom, middle-top, top, and each section's GameObject array is
 * indexed by it. CheckShip sets those indices and, at game start, the starting health. Update then
 * calls CheckHealth, which triggers explosions or healing and keeps only the indexed part of each
 * section active, and GetStealthMode.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class ShipTextureController : MonoBehaviour
{
	public static ShipTextureController instance;
	public GameObject[] topShipParts;
	public GameObject[] middleTopParts;
	public GameObject[] middleBottomParts;
	public GameObject[] bottomParts;
	public List<ShipExplosions> shipExplosions;
	public SpriteRenderer[] topShipSprites;
	public SpriteRenderer[] middleTopSprites;
	public SpriteRenderer[] middleBottomSprites;
	public SpriteRenderer[] bottomSprites;
	public SpriteRenderer turretRendererDefault;
	public List<SpriteRenderer> turretBarrelSprites;
	public PowerUpController powerUpController;
	public Skin currentSkin;
	/// <summary>
	/// Indexed by armor upgrade stage to give the player's starting health.
	/// </summary>
	public int[] totalHealthIncrease;
	public int[] skin;
	public int[] currentSkins;
	private float healthPercet;
	public float currentShipHealth;
	public float healthPercetage;
	public float maxShipHealth;

	public enum Skin
	{
		regular,
		starWars
	}

	void Awake()
	{
		instance = this;
		skin = new int[4];
		skin[0] = 0;
		skin[1] = 0;
		skin[2] = 0;
		skin[3] = 0;

	}

	void OnEnable()
	{
		// A saved index of 0 selects regular and 1 selects starWars. Any other value leaves
		// currentSkin unchanged.
		switch (GameSaveManager.instance.GetSkinIndex())
		{
		case 0:
			currentSkin = Skin.regular;
			break;

		case 1:
			currentSkin = Skin.starWars;
			break;
		}
		
		// CheckShip needs Stats.instance to set the health.
		if(Stats.instance != null)
		CheckShip(true);
	}

	void Update()
	{
		if(MenuController.instance.GamePlaying())
			{CheckHealth();
			GetStealthMode();}
	}
	
	public int GetCurrentSkin()
	{
		// Maps the skin back to its saved index: 0 for regular and 1 for starWars.
		switch (currentSkin)
		{
		case Skin.regular:
			return 0;
			
		case Skin.starWars:
			return 1;
			
		default:
			return 0;
		}
	}
	
	public void CheckShip(bool startGame)
	{

		//Sets zero if current skin is regular
		if(currentSkin == Skin.regular)
		{
			skin[0] = 0;
			skin[1] = 0;
			skin[2] = 0;
			skin[3] = 0;
		}
		else
		{
			skin[0] = 2;
			skin[1] = 2;
			skin[2] = 2;
			skin[3] = 2;
		}
      
        // Armor stage n moves the first n sections, bottom first, to the next variant. For
        // example, starWars at stage 2 gives skin = {3, 3, 2, 2}.
        switch (GameSaveManager.instance.GetUpgradeStage(Upgrades.Armor))
        {
            
            case 0://first upgrade
			// Parts are switched here only at game start. Otherwise only the indices change, and
			// CheckHealth shows the new parts on its next frame.
			if(startGame)
			{
				for(int i = 0; i < bottomParts.Length; i++)
				{
				
					if (i == skin[0])
					{
						bottomParts[i].SetActive(true);
						middleBottomParts[i].SetActive(true);
						middleTopParts[i].SetActive(true);
						topShipParts[i].SetActive(true);
					}
					else
					{
						bottomParts[i].SetActive(false);
						middleBottomParts[i].SetActive(false);
						middleTopParts[i].SetActive(false);
						topShipParts[i].SetActive(false);
					}
				}
			}
                break;
            
            case 1://first+ upgrade
			if(startGame)
			{
				for (int i = 0; i < bottomParts.Length; i++)
				{
					{bottomParts[i].SetActive(false);}
					
					if(i == skin[0])
					{
						middleBottomParts[i].SetActive(true);
						middleTopParts[i].SetActive(true);
						topShipParts[i].SetActive(true);
					}
					else
					{
						middleBottomParts[i].SetActive(false);
						middleTopParts[i].SetActive(false);
						topShipParts[i].SetActive(false);
					}
				}
				// This activates the variant after the base index, which the increment below then
				// records in skin[0].
				bottomParts[skin[0]+1].SetActive(true);
			}
			skin[0]++;
                break;
            
            case 2://second upgrade
			if(startGame)
			{
				for (int i = 0; i < bottomParts.Length; i++)
				{
					{bottomParts[i].SetActive(false);
						middleBottomParts[i].SetActive(false);}
					
					if (i == skin[0])
					{
						middleTopParts[i].SetActive(true);
						topShipParts[i].SetActive(true);
					}
					else
					{
						middleTopParts[i].SetActive(false);
						topShipParts[i].SetActive(false);
					}
				}
				bottomParts[skin[0]+1].SetActive(true);
				middleBottomParts[skin[1]+1].SetActive(true);
			}
			skin[0]++;
			skin[1]++;
                break;
            
            case 3://third upgrade
			if(startGame)
			{
				for (int i = 0; i < bottomParts.Length; i++)
				{
					{bottomParts[i].SetActive(false);
						middleBottomParts[i].SetActive(false);
						middleTopParts[i].SetActive(false);
					}
					
					if (i == skin[0])
					{
						topShipParts[i].SetActive(true);
					}
					else
					{
						topShipParts[i].SetActive(false);
					}
				}
				bottomParts[skin[0]+1].SetActive(true);
				middleBottomParts[skin[1]+1].SetActive(true);
				middleTopParts[skin[2]+1].SetActive(true);
			}
			skin[0]++;
			skin[1]++;
			skin[2]++;
                break;
            
            case 4://fourth upgrade
			if(startGame)
			{
				for (int i = 0; i < bottomParts.Length; i++)
				{
					bottomParts[i].SetActive(false);
					middleBottomParts[i].SetActive(false);
					middleTopParts[i].SetActive(false);
					topShipParts[i].SetActive(false);
				}
				bottomParts[skin[0]+1].SetActive(true);
				middleBottomParts[skin[1]+1].SetActive(true);
				middleTopParts[skin[2]+1].SetActive(true);
				topShipParts[skin[3]+1].SetActive(true);
			}
			skin[0]++;
			skin[1]++;
			skin[2]++;
			skin[3]++;
                break;
        }
	// Stage 0 uses totalHealthIncrease[0], so the array needs an entry for every stage in use.
	if(startGame)
		{
		Stats.instance.SetPlayerHealth( totalHealthIncrease[
                                                           GameSaveManager.instance.GetUpgradeStage(Upgrades.Armor)]);
		}
	}

	private void CheckHealth()
	{
		// Converts health to a percentage, so 0.6 becomes 60.
		healthPercet = Stats.instance.GetHealthPercentage()* 100;
		currentShipHealth = Stats.instance.GetPlayerHealth();
		maxShipHealth = Stats.instance.GetMaxHealth();
		healthPercetage = healthPercet;
		try
		{   
			// The bands are: 75 and above heals with level 3; from 50 up to 75 explodes with level
			// 2; above 25 and below 50 explodes with level 1; 25 and below explodes with level 0.
			// A value of exactly 25 falls into the last band.
			if (healthPercet >=75)
			{
				PercentHealth(3, false);
			}
			if (healthPercet < 75 && healthPercet >=50)
			{
				PercentHealth(2, true);
			}
			if (healthPercet < 50 && healthPercet >25)
			{
				PercentHealth(1, true);
			}
			if (healthPercet <= 25)
			{
				PercentHealth(0, true);
			}
			// Every frame, each section shows only its variant from skin, and any other active
			// part is turned off.
			for (int i = 0; i < bottomParts.Length; i++)
			{
				if (i != skin[0])
				{
					bottomParts[i].SetActive(false);
				
				}
				else
				{bottomParts[i].SetActive(true);}

				if (i != skin[1])
				{
					middleBottomParts[i].SetActive(false);
				}
				else
				{middleBottomParts[i].SetActive(true);}

				if (i != skin[2])
				{ 
					middleTopParts[i].SetActive(false);
				}
				else
				{middleTopParts[i].SetActive(true);}

				if (i != skin[3])
				{
					topShipParts[i].SetActive(false);
				}
				else
				{topShipParts[i].SetActive(true);}
				
			}
		}
		catch (Exception e)
		{
			// Any exception here is printed and not rethrown, so Update carries on in the next
			// frame.
			print (e.Message);
		}
	}

	private void PercentHealth(int percent, bool explode)
	{
		//sets explosions on the ship if it is damaged and heal if it is healing
		for (int i = 0; i<shipExplosions.Count; i++)
		{
			// Explosions whose parent object is inactive in the hierarchy are skipped.
			if(shipExplosions[i].parent.activeInHierarchy)
			{
				if(explode)
					shipExplosions[i].Explode(percent);
				else
					shipExplosions[i].Heal(percent);
			}
		}
	}

	private void GoStealth(SpriteRenderer[] SpriteSet)
	{
		for (int i = 0; i <SpriteSet.Length; i ++)
		{
			// Alpha drops by 0.5 per second of frame time.
			UnityMissingFunctions.SetAlpha(SpriteSet[i], SpriteSet[i].color.a - Time.deltaTime *.5f);
		}
	}

	private void GoRego(SpriteRenderer[] SpriteSet)
	{
		for (int i = 0; i < SpriteSet.Length; i ++)
		{
			UnityMissingFunctions.SetAlpha(SpriteSet[i], SpriteSet[i].color.a + Time.deltaTime *.5f);
		}
	}

	private void GetStealthMode()
	{
		if (powerUpController.StealthMode())
		{
			// Stealth stages 0 to 3 set the target alpha to 0.85, 0.7, 0.55 or 0.4, and any other
			// stage uses 0.85.
			float alpha = (100f);
			switch (GameSaveManager.instance.GetUpgradeStage(Upgrades.StealthMode))
			{
			
			case 0:
				alpha = 0.85f;
				break;
			
			case 1:
				alpha = 0.7f;
				break;
			
			case 2:
				alpha = 0.55f;
				break;

			case 3:
				alpha = 0.4f;
				break;

			default:
				alpha = 0.85f;
				break;

			}
            // Only the default turret's alpha decides when the fade stops, and every set fades by
            // the same amount each frame meanwhile. For example, going from 1 to 0.7 at 0.5 per
            // second takes about 0.6 seconds, and the last step can end just below the target.
            if (turretRendererDefault.color.a > alpha)
            {
                GoStealth(topShipSprites);
                GoStealth(middleTopSprites);
                GoStealth(middleBottomSprites);
                GoStealth(bottomSprites);
                UnityMissingFunctions.SetAlpha(turretRendererDefault, turretRendererDefault.color.a - Time.deltaTime * .5f);
				for (int i = 0; i < turretBarrelSprites.Count; i++)
				{
					UnityMissingFunctions.SetAlpha(turretBarrelSprites[i], turretBarrelSprites[i].color.a - Time.deltaTime * .5f);
				}

            }
		}
		else if (!powerUpController.StealthMode())
        {
            // Out of stealth everything fades back up at the same rate while the turret's alpha is
            // below 1, which takes about 1.2 seconds from 0.4.
            if (turretRendererDefault.color.a < 1)
            {
                GoRego(topShipSprites);
                GoRego(middleTopSprites);
                GoRego(middleBottomSprites);
                GoRego(bottomSprites);
                UnityMissingFunctions.SetAlpha(turretRendererDefault, turretRendererDefault.color.a + Time.deltaTime * .5f);
				for (int i = 0; i < turretBarrelSprites.Count; i++)
				{
					UnityMissingFunctions.SetAlpha(turretBarrelSprites[i], turretBarrelSprites[i].color.a + Time.deltaTime * .5f);
				}
            }
			
		}
    }
}
