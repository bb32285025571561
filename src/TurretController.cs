/*
 * Picks which of nine turret objects is shown and sends firing and aiming calls to the matching
 * controller. Each frame, Update reads the powerup state from powerUpController. When DoubleShot
 * or EverlastingBullet is on, it also reads the saved upgrade stage, shows one turret object and
 * stores the stage in upgradeNumber. Fire and both GetTurret overloads choose their controller
 * with the same powerup test and upgradeNumber, so they follow whatever the last Update set.
 * DoubleShot is tested before EverlastingBullet in every method, so it wins when both are on.
 */
using UnityEngine;

public class TurretController : MonoBehaviour 
{
	/*turret GameObjects*/
	public GameObject defaultTurret;
	/// <summary>
	/// Shown for DoubleShot stages 0 to 3 in order; the four ending in P are shown for the same
	/// EverlastingBullet stages.
	/// </summary>
	public GameObject upgradeTurret;
	public GameObject upgradeOneTurret;
	public GameObject upgradeTwoTurret;
	public GameObject upgradeThreeTurret;
	public GameObject upgradeTurretP;
	public GameObject upgradeOneTurretP;
	public GameObject upgradeTwoTurretP;
	public GameObject upgradeThreeTurretP;	

	/// <summary>
	/// Its DoubleShot and EverlastingBullet results choose the mode in Update, Fire and GetTurret
	/// alike.
	/// </summary>
	public PowerUpController powerUpController;
	public DefaultTurretController defaultTurretController;
	/// <summary>
	/// DoubleShot controllers by stage: upgradeOneController serves stage 0 and so on up to
	/// upgradeFourController for stage 3.
	/// </summary>
	public UpgradeOneTurretController upgradeOneController;
	public UpgradeTwoTurretController upgradeTwoController;
	public UpgradeThreeTurretController upgradeThreeController;
	public UpgradeFourTurretController upgradeFourController;
	/// <summary>
	/// EverlastingBullet controllers for stages 0 to 3, all of type DefaultTurretController.
	/// </summary>
	public DefaultTurretController upgradeOneControllerP;
	public DefaultTurretController upgradeTwoControllerP;
	public DefaultTurretController upgradeThreeControllerP;
	public DefaultTurretController upgradeFourControllerP;
	bool paused;
	
	/// <summary>
	/// -1 selects the default controller and 0 to 3 select an upgrade controller; only Start and
	/// Update write it.
	/// </summary>
	private int upgradeNumber;
	
	// Use this for initialization
	void Start () 
	{
		// Starting at -1 makes Fire and GetTurret use the default controller until Update has set
		// a stage.
		upgradeNumber = -1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Any exception in this block, such as from a null powerUpController or
		// GameSaveManager.instance, lands in the catch, which restores the default turret.
		try
		{
			if (powerUpController.DoubleShot())
			{
				// A stage outside 0 to 3 matches no case, so the shown objects stay as they were
				// while upgradeNumber still takes that value.
				upgradeNumber = GameSaveManager.instance.GetUpgradeStage(Upgrades.Doubleshot);
				// Each case shows exactly one upgrade object and hides the other eight, the
				// default included; these calls repeat every frame while the powerup lasts.
				switch(upgradeNumber)
				{
				case 0:
					defaultTurret.SetActive(false);
					upgradeTurret.SetActive(true);
					upgradeOneTurret.SetActive(false);
					upgradeTwoTurret.SetActive(false);
					upgradeThreeTurret.SetActive(false);
					upgradeTurretP.SetActive(false);
					upgradeOneTurretP.SetActive(false);
					upgradeTwoTurretP.SetActive(false);
					upgradeThreeTurretP.SetActive(false);	
					break;
				case 1:
					defaultTurret.SetActive(false);
					upgradeTurret.SetActive(false);
					upgradeOneTurret.SetActive(true);
					upgradeTwoTurret.SetActive(false);
					upgradeThreeTurret.SetActive(false);
					upgradeTurretP.SetActive(false);
					upgradeOneTurretP.SetActive(false);
					upgradeTwoTurretP.SetActive(false);
					upgradeThreeTurretP.SetActive(false);	
					break;
				case 2:
					defaultTurret.SetActive(false);
					upgradeTurret.SetActive(false);
					upgradeOneTurret.SetActive(false);
					upgradeTwoTurret.SetActive(true);
					upgradeThreeTurret.SetActive(false);		
					upgradeTurretP.SetActive(false);
					upgradeOneTurretP.SetActive(false);
					upgradeTwoTurretP.SetActive(false);
					upgradeThreeTurretP.SetActive(false);		
					break;
				case 3:
					defaultTurret.SetActive(false);
					upgradeTurret.SetActive(false);
					upgradeOneTurret.SetActive(false);
					upgradeTwoTurret.SetActive(false);
					upgradeThreeTurret.SetActive(true);	
					upgradeTurretP.SetActive(false);
					upgradeOneTurretP.SetActive(false);
					upgradeTwoTurretP.SetActive(false);
					upgradeThreeTurretP.SetActive(false);		
					break;
				}
			}
			else if(powerUpController.EverlastingBullet())
			{
				// Same layout scheme using the P objects, driven by the saved EverlastingBullet
				// stage.
				upgradeNumber = GameSaveManager.instance.GetUpgradeStage(Upgrades.EverlastingBullet);
				switch(upgradeNumber)
				{
				case 0:
					defaultTurret.SetActive(false);
					upgradeTurretP.SetActive(true);
					upgradeOneTurretP.SetActive(false);
					upgradeTwoTurretP.SetActive(false);
					upgradeThreeTurretP.SetActive(false);
					upgradeTurret.SetActive(false);
					upgradeOneTurret.SetActive(false);
					upgradeTwoTurret.SetActive(false);
					upgradeThreeTurret.SetActive(false);
					break;
				case 1:
					defaultTurret.SetActive(false);
					upgradeTurretP.SetActive(false);
					upgradeOneTurretP.SetActive(true);
					upgradeTwoTurretP.SetActive(false);
					upgradeThreeTurretP.SetActive(false);
					upgradeTurret.SetActive(false);
					upgradeOneTurret.SetActive(false);
					upgradeTwoTurret.SetActive(false);
					upgradeThreeTurret.SetActive(false);
					break;
				case 2:
					defaultTurret.SetActive(false);
					upgradeTurretP.SetActive(false);
					upgradeOneTurretP.SetActive(false);
					upgradeTwoTurretP.SetActive(true);
					upgradeThreeTurretP.SetActive(false);		
					upgradeTurret.SetActive(false);
					upgradeOneTurret.SetActive(false);
					upgradeTwoTurret.SetActive(false);
					upgradeThreeTurret.SetActive(false);
					break;
				case 3:
					defaultTurret.SetActive(false);
					upgradeTurretP.SetActive(false);
					upgradeOneTurretP.SetActive(false);
					upgradeTwoTurretP.SetActive(false);
					upgradeThreeTurretP.SetActive(true);		
					upgradeTurret.SetActive(false);
					upgradeOneTurret.SetActive(false);
					upgradeTwoTurret.SetActive(false);
					upgradeThreeTurret.SetActive(false);
					break;
				}
			}
			else if(defaultTurret.activeInHierarchy == false)
			{
				// Without a powerup, this reset runs only while the default turret is inactive in
				// the hierarchy, so it is not repeated every frame.
				defaultTurret.SetActive(true);
				upgradeTurretP.SetActive(false);
				upgradeOneTurretP.SetActive(false);
				upgradeTwoTurretP.SetActive(false);
				upgradeThreeTurretP.SetActive(false);
				upgradeTurret.SetActive(false);
				upgradeOneTurret.SetActive(false);
				upgradeTwoTurret.SetActive(false);
				upgradeThreeTurret.SetActive(false);	
				// Back to -1 so Fire and GetTurret use the default controller.
				upgradeNumber = -1;
								
			}
		}
		catch
		{
				// Same layout as the no-powerup reset.
				defaultTurret.SetActive(true);
				upgradeTurret.SetActive(false);
				upgradeOneTurret.SetActive(false);
				upgradeTwoTurret.SetActive(false);
				upgradeThreeTurret.SetActive(false);
				upgradeTurretP.SetActive(false);
				upgradeOneTurretP.SetActive(false);
				upgradeTwoTurretP.SetActive(false);
				upgradeThreeTurretP.SetActive(false);
				upgradeNumber = -1;					
		}
	}
	
	/// <summary>
	/// Fires through the controller chosen by the current mode and upgradeNumber. With a powerup on
	/// but upgradeNumber still -1, the default controller fires. A stage outside -1 to 3 matches no
	/// case, and nothing fires.
	/// </summary>
	public void Fire()
	{
		if(powerUpController.DoubleShot())
		{
			switch(upgradeNumber)
			{
				case(-1):
					defaultTurretController.Fire(0);
					break;
				case(0):
					upgradeOneController.Fire();
					break;
				case(1):
					upgradeTwoController.Fire();
					break;
				case(2):
					upgradeThreeController.Fire();
					break;
				case(3):
					upgradeFourController.Fire();	
					break;
			}	
		}
		else if(powerUpController.EverlastingBullet())
		{
			switch(upgradeNumber)
			{
				case(-1):
					defaultTurretController.Fire(0);
					break;
				case(0):
					// EverlastingBullet stages 0 to 3 pass 2 to 5 to DefaultTurretController.Fire;
					// the default turret always passes 0.
					upgradeOneControllerP.Fire(2);
					break;
				case(1):
					upgradeTwoControllerP.Fire(3);
					break;
				case(2):
					upgradeThreeControllerP.Fire(4);
					break;
				case(3):
					upgradeFourControllerP.Fire(5);	
					break;
			}	
		}
		else
		{
			defaultTurretController.Fire(0);
		}
	}
	
	/// <summary>
	/// Passes the aim direction to the controller that Fire would use and returns its turret; the
	/// upgrade controllers store the direction and fire along it on their next Fire, so call this
	/// before Fire. Unlike Fire, an unknown stage falls back to the default controller.
	/// </summary>
	public GameObject GetTurret(Vector3 direction)
	{
		if(powerUpController.DoubleShot())
		{
			switch(upgradeNumber)
			{
				case (-1):
					return defaultTurretController.GetTurret(direction);
				case (0):
					return upgradeOneController.GetTurret(direction);
				case (1):
					return upgradeTwoController.GetTurret(direction);
				case (2):
					return upgradeThreeController.GetTurret(direction);
				case (3):
					return upgradeFourController.GetTurret(direction);					
				default:
					return defaultTurretController.GetTurret(direction);
			}
		}
		else if(powerUpController.EverlastingBullet())
		{
			switch(upgradeNumber)
			{
				case (-1):
					return defaultTurretController.GetTurret(direction);
				case (0):
					return upgradeOneControllerP.GetTurret(direction);
				case (1):
					return upgradeTwoControllerP.GetTurret(direction);
				case (2):
					return upgradeThreeControllerP.GetTurret(direction);
				case (3):
					return upgradeFourControllerP.GetTurret(direction);					
				default:
					return defaultTurretController.GetTurret(direction);					
			}
		}
		else
		{
			return defaultTurretController.GetTurret(direction);		
		}
	}
	
	/// <summary>
	/// Same choice of controller, but no direction is passed, so the upgrade controllers keep their
	/// stored aim.
	/// </summary>
	public GameObject GetTurret()
	{		
		if(powerUpController.DoubleShot())
		{
			switch(upgradeNumber)
			{
				case (-1):
					return defaultTurretController.GetTurret();
				case (0):
					return upgradeOneController.GetTurret();
				case (1):
					return upgradeTwoController.GetTurret();
				case (2):
					return upgradeThreeController.GetTurret();
				case (3):
					return upgradeFourController.GetTurret();				
				default:
					return defaultTurretController.GetTurret();
			}
		}
		else if(powerUpController.EverlastingBullet())
		{
			switch(upgradeNumber)
			{
				case (-1):
					return defaultTurretController.GetTurret();
				case (0):
					return upgradeOneControllerP.GetTurret();
				case (1):
					return upgradeTwoControllerP.GetTurret();
				case (2):
					return upgradeThreeControllerP.GetTurret();
				case (3):
					return upgradeFourControllerP.GetTurret();	
				default:
					return defaultTurretController.GetTurret();
			}
		}
		else
		{
			return defaultTurretController.GetTurret();
		}
	}
}
