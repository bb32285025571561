/*
 * Dims and mutes store buy buttons the player cannot afford, for upgrade items or utility items
 * depending on upgrades. Start hides the ad item, moves the next item into its slot, and gathers
 * each button's component, sprite and price. Update runs every frame outside gameplay and compares
 * each price with the current currency.
 */
using UnityEngine;

public class BuyButtonsController : MonoBehaviour {

	public GameObject[] buyButtons;
	public MouseClicked[] buyButtonsScripts;
	public UpgradeStoreItem[] upgradeScripts;
	public UtilitiesStore[] utilitiesScripts;
	public SpriteRenderer[] buyButtonSprites;
	public int[] price;

	public bool upgrades = false;
	public GameObject adItem;
	public Transform nextTopItem;

	// Use this for initialization
	void Start () {
		adItem.SetActive(false);
		// The next item takes the vertical position of the hidden ad item.
		nextTopItem.GetComponent<StoreItem>().topPosition = null;
		nextTopItem.localPosition = new Vector3(nextTopItem.localPosition.x,adItem.transform.localPosition.y,nextTopItem.localPosition.z);
		// These arrays are rebuilt here. buyButtonsScripts is not, so it must come set with the
		// same order as buyButtons.
		price = new int[6];
		upgradeScripts = new UpgradeStoreItem[buyButtons.Length];
		utilitiesScripts = new UtilitiesStore[buyButtons.Length];
		buyButtonSprites = new SpriteRenderer[buyButtons.Length];

		for(int i = 0; i< price.Length;i++)
		{
			buyButtonsScripts[i].PlaySoundEffect(true);

			if(upgrades)
			{
				upgradeScripts[i] = buyButtons[i].GetComponent<UpgradeStoreItem>();
				buyButtonSprites[i] = upgradeScripts[i].buyButton.GetComponent<SpriteRenderer>();

				price[i] = upgradeScripts[i].GetCost();
			}else
			{
				utilitiesScripts[i] = buyButtons[i].GetComponent<UtilitiesStore>();
				buyButtonSprites[i] = utilitiesScripts[i].buyButton.GetComponent<SpriteRenderer>();
				
				price[i] = utilitiesScripts[i].cost;
				
			}


			UnityMissingFunctions.SetAlpha(buyButtonSprites[i],1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!MenuController.instance.GamePlaying())
		{

			for(var i = 0; i < buyButtons.Length ;i++)
			{
				if(upgrades)
				{
					// Prices are read again every frame, so a changed cost shows on the next
					// frame.
					price[i] = upgradeScripts[i].GetCost();
				}else
				{
					price[i] = utilitiesScripts[i].cost;
				}

				// Example: with 90 currency and a price of 100, the button goes to half alpha, its
				// sound is turned off, and a utility item is marked unaffordable.
				if(GameSaveManager.instance.GetCurrency() < price[i])
				{
					buyButtonsScripts[i].PlaySoundEffect(false);
					UnityMissingFunctions.SetAlpha(buyButtonSprites[i],0.5f);
					if(!upgrades)
						utilitiesScripts[i].Affordable(false);
				}else
				{
					buyButtonsScripts[i].PlaySoundEffect(true);
					UnityMissingFunctions.SetAlpha(buyButtonSprites[i],1);
					if(!upgrades)
						utilitiesScripts[i].Affordable(true);
				}
			}

		}
	}
}
