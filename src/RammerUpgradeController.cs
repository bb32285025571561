/*
 * Each time the object is enabled, shows exactly one of four rammer models, chosen by the saved
 * rammer upgrade stage.
 */
using UnityEngine;

public class RammerUpgradeController : MonoBehaviour {

    public GameObject rammerOne;
    public GameObject rammerTwo;
    public GameObject rammerThree;
    public GameObject rammerFour;

    private int rammerPowerUp;

    void OnEnable() {
        try {
            rammerPowerUp = GameSaveManager.instance.GetUpgradeStage(Upgrades.Rammer);
            // The stages pick one model each: stage 0 shows rammerOne alone and stage 3 shows
            // rammerFour alone. Any other value matches no case and leaves the models as they
            // were.
            switch(rammerPowerUp) {
                case 0:
                    rammerOne.SetActive(true);
                    rammerTwo.SetActive(false);
                    rammerThree.SetActive(false);
                    rammerFour.SetActive(false);
                    break;
                case 1:
                    rammerOne.SetActive(false);
                    rammerTwo.SetActive(true);
                    rammerThree.SetActive(false);
                    rammerFour.SetActive(false);
                    break;
                case 2:
                    rammerOne.SetActive(false);
                    rammerTwo.SetActive(false);
                    rammerThree.SetActive(true);
                    rammerFour.SetActive(false);
                    break;
                case 3:
                    rammerOne.SetActive(false);
                    rammerTwo.SetActive(false);
                    rammerThree.SetActive(false);
                    rammerFour.SetActive(true);
                    break;
            }
        } catch {
            // A throw, such as from a missing save manager or an unassigned model, ends here with
            // only this log line, and the remaining models are left untouched.
            print("Didnt get rammer upgrade");
        }
    }


}
