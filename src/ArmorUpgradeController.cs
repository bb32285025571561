/*
 * Shows the armor pieces for the saved armor upgrade stage and sets the player's health from a
 * per-stage table. StartGame reads the stage from GameSaveManager, turns on that many armor
 * objects in order, and passes the matching totalHealthIncrease entry to Stats.
 */
using UnityEngine;

public class ArmorUpgradeController : MonoBehaviour {

    public GameObject armorOne;
    public GameObject armorTwo;
    public GameObject armorThree;
    public GameObject armorFour;

    /// <summary>
    /// Health value per armor stage, indexed by the stage number, so it needs an entry for every
    /// stage the save can hold.
    /// </summary>
    public int[] totalHealthIncrease;

    public void StartGame() {
        try {
            // Pieces add up: stage N shows the first N pieces, so stage 3 shows one to three and
            // hides four. Any stage outside 0 to 4 leaves the pieces unchanged.
            switch(GameSaveManager.instance.GetUpgradeStage(Upgrades.Armor)) {
                case 0:
                    armorFour.SetActive(false);
                    armorThree.SetActive(false);
                    armorTwo.SetActive(false);
                    armorOne.SetActive(false);
                    break;
                case 1:
                    armorFour.SetActive(false);
                    armorThree.SetActive(false);
                    armorTwo.SetActive(false);
                    armorOne.SetActive(true);
                    break;
                case 2:
                    armorFour.SetActive(false);
                    armorThree.SetActive(false);
                    armorTwo.SetActive(true);
                    armorOne.SetActive(true);
                    break;
                case 3:
                    armorFour.SetActive(false);
                    armorThree.SetActive(true);
                    armorTwo.SetActive(true);
                    armorOne.SetActive(true);
                    break;
                case 4:
                    armorFour.SetActive(true);
                    armorThree.SetActive(true);
                    armorTwo.SetActive(true);
                    armorOne.SetActive(true);
                    break;
            }
            Stats.instance.SetPlayerHealth(totalHealthIncrease[GameSaveManager.instance.GetUpgradeStage(Upgrades.Armor)]);
        } catch {
            // Any throw in the block lands here with only this log line, so health may not be set.
            print("Didnt get armor upgrade");
        }
    }

}
