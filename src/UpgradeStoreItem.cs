/*
 * Shows one upgrade's level, price and description, and lets the player buy the next level with
 * currency. The level is read from the save at start, falling back to 0 if reading throws. Each
 * purchase spends cost[level], advances the level, saves it and redraws.
 */
using UnityEngine;

public class UpgradeStoreItem : MonoBehaviour {

    public Upgrades upgradeType;

    public GameObject titleName;
    public GameObject costObject;

    public string title;
    public int[] cost;
    
    public TextMesh descriptionLine;
    public string[] line;

    public GameObject buyButton;

    private int level;
	
	void Start ()
    {
        try
        {
            this.level = GameSaveManager.instance.GetUpgradeStage(this.upgradeType);
        }
        catch
        {
            this.level = 0;
        }

        DisplayLevel(this.level);
    }
	
	void Update ()
    {
        // IsMouseDown is tested first, so a click is consumed even when the price is more than the
        // currency.
        if (buyButton.GetComponent<MouseClicked>().IsMouseDown() &&
             this.cost[this.level] <= GameSaveManager.instance.GetCurrency())
        {
            GameSaveManager.instance.ReduceCurrency(this.cost[this.level]);

            level++;

            try
            {
                GameSaveManager.instance.SetUpgradeStage(this.upgradeType, this.level);
            }
            catch
            {
                print("Saving did not work");
            }

            this.DisplayLevel(this.level);
        }
	}

    private void DisplayLevel(int level)
    {
        this.level = level;

        // Example: with four costs, levels 0 to 2 show Level 1 to 3 and prices cost[0] to cost[2],
        // and level 3 hides the buy button. The last cost entry is only reached once the button is
        // hidden, and line needs as many entries as cost.
        if (level >= this.cost.Length - 1)
        {
            this.buyButton.SetActive(false);
            this.costObject.GetComponent<TextMesh>().text = "";
            this.titleName.GetComponent<TextMesh>().text = this.title + ": Full Level";
        }
        else
        {
            this.titleName.GetComponent<TextMesh>().text = this.title + ": Level " + (level + 1);
            this.costObject.GetComponent<TextMesh>().text = "" + this.cost[level];
        }

        this.descriptionLine.text = this.line[level];
    }

    public int GetCost()
    {
        return cost[level];
    }
}
