/*
 * Drives one skin's buy/activate button. On enable it works out whether the skin is owned, using
 * the purchase dialog result, the saved flag, or an empty storeId (which counts as free). It then
 * derives one of three states and sets the label and button alpha to match. Update polls a
 * purchase started from the notBought state until the dialog finishes, and moves between states on
 * clicks. The selected skin lives in the shared GameSaveManager skin index, so activating one item
 * pushes any other active item out of that state.
 */
using UnityEngine;
using System;
using Soomla.Store;

public class MenuSkinItem : MonoBehaviour {

    /// <summary>
    /// notBought shows "buy", inActive is owned but not selected ("activate"), and active is the
    /// selected skin, drawn at alpha 0.1.
    /// </summary>
    private enum State
    {
        notBought, active, inActive
    }

    public MouseClicked buttonClick;
    public TextMesh priceText;
    public TextMesh buttonText;
    public Skin item;
    /// <summary>
    /// An empty storeId marks a skin with nothing to buy; OnEnable, Update and GetCurrentState all
    /// treat it as purchased.
    /// </summary>
    public string storeId = "galactic_wars";
    public bool ItemPurchased;

    private State currentState;
    /// <summary>
    /// True from the Purchase call until the dialog reports Finished, so Update reads the result
    /// once per purchase.
    /// </summary>
    private bool dialogIsBusy;

    private void Start()
    {
        // Runs for every store purchase event without looking at pvi; the flag is then picked up
        // by the notBought branch of Update on a later frame.
        StoreEvents.OnItemPurchased += (pvi, payload) => {
            LoadingNotification.instance.Dismiss();

            ItemPurchased = true;
        };
    }

    private void OnEnable()
    {
        if (storeId != String.Empty)
        {

            if (GameSaveManager.instance.GetInAppPurchaseDialog().Result == UnityEngine.PSM.Environment.CommonDialogResult.OK)
            {

                // With an OK dialog result, ownership and price come from the first product, so
                // ProductList must hold at least one entry.
                ItemPurchased = GameSaveManager.instance.GetInAppPurchaseDialog().ProductList[0].IsTicketValid;

                priceText.text = GameSaveManager.instance.GetInAppPurchaseDialog().ProductList[0].Price;
            }
            else
            {
                ItemPurchased = GameSaveManager.instance.IsBoughtSkin();
            }
        }
        else
        {
            ItemPurchased = true;
        }

        currentState = GetCurrentState();

        switch (currentState)
        {
            case State.notBought:

                buttonText.text = "buy";
                UnityMissingFunctions.SetAlpha(buttonClick.gameObject.GetComponent<SpriteRenderer>(), 1);

                break;
            case State.active:

                buttonText.text = "active";
                UnityMissingFunctions.SetAlpha(buttonClick.gameObject.GetComponent<SpriteRenderer>(), 0.1F);

                break;
            case State.inActive:

                buttonText.text = "activate";
                UnityMissingFunctions.SetAlpha(buttonClick.gameObject.GetComponent<SpriteRenderer>(), 1);

                break;
            default:
                break;
        }
    }

    void Update()
    {

        // The dialog is polled every frame rather than awaited; the loading notification shown at
        // the click stays up until this point.
        if (dialogIsBusy && GameSaveManager.instance.GetInAppPurchaseDialog().State == UnityEngine.PSM.Environment.CommonDialogState.Finished)
        {

            LoadingNotification.instance.Dismiss();

            dialogIsBusy = false;
            Debug.Log("Dialog result is \"" + GameSaveManager.instance.GetInAppPurchaseDialog().Result.ToString() + "\"");

            if (GameSaveManager.instance.GetInAppPurchaseDialog().Result == UnityEngine.PSM.Environment.CommonDialogResult.OK)
            {
                GameSaveManager.instance.SetBoughtSkin();
                ItemPurchased = true;
            }
        }

        switch (currentState)
        {
            case State.notBought:

                // IsMouseDown consumes the click, so it is tested before the ownership branches.
                if (buttonClick.IsMouseDown())
                {

                    LoadingNotification.instance.Display();

                    // A purchase is only attempted when both product and ticket info are loaded;
                    // otherwise the spinner is taken down and "error" is queued for the notifier.
                    if (GameSaveManager.instance.GetInAppPurchaseDialog().IsProductInfoComplete
                        && GameSaveManager.instance.GetInAppPurchaseDialog().IsTicketInfoComplete)
                    {

                        GameSaveManager.instance.GetInAppPurchaseDialog().Purchase(GameSaveManager.instance.GetInAppPurchaseDialog().ProductList[0].Label);

                        dialogIsBusy = true;
                    }
                    else
                    {
                        LoadingNotification.instance.Dismiss();

                        NotifierController.instance.stringBuffer.Enqueue("error");
                    }
                }

                else if (storeId == String.Empty)
                {

                    buttonText.text = "activate";
                    UnityMissingFunctions.SetAlpha(buttonClick.gameObject.GetComponent<SpriteRenderer>(), 1);

                    currentState = State.inActive;
                }

                else if (ItemPurchased)
                {
                    buttonText.text = "activate";
                    UnityMissingFunctions.SetAlpha(buttonClick.gameObject.GetComponent<SpriteRenderer>(), 1);

                    currentState = State.inActive;
                }

                break;
            case State.active:

                // Example: skin 2 is active and the player activates skin 3; skin 2 sees index 3,
                // drops to notBought, and if it is owned it moves on to inActive ("activate") on
                // the next frame.
                if (GameSaveManager.instance.GetSkinIndex() != (int)this.item)
                {
                    currentState = State.notBought;
                }

                break;
            case State.inActive:
                if (buttonClick.IsMouseDown())
                {
                    // Writes the shared skin index that each MenuSkinItem compares against while
                    // in its active state.
                    GameSaveManager.instance.SetSkinIndex((int)this.item);

                    buttonText.text = "active";
                    UnityMissingFunctions.SetAlpha(buttonClick.gameObject.GetComponent<SpriteRenderer>(), 0.1F);

                    currentState = State.active;
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Item 0 is treated as always owned, so it is only ever active or inActive; any other item
    /// needs ItemPurchased or an empty storeId, or it is notBought.
    /// </summary>
    private State GetCurrentState()
    {
        if ((int)this.item == 0)
        {
            if (GameSaveManager.instance.GetSkinIndex() == (int)this.item)
            {
                return State.active;
            }
            else
            {
                return State.inActive;
            }
        }
        else if (ItemPurchased || storeId == String.Empty)
        {

            if (GameSaveManager.instance.GetSkinIndex() == (int)this.item)
            {
                return State.active;
            }
            else
            {
                return State.inActive;
            }
        }
        else
        {
            return State.notBought;
        }
    }
}
