/*
 * Supplies the Soomla store's asset catalogue: one non-consumable market item, the skin sold under
 * product id "galactic_wars" at 0.99, and empty lists for every other asset kind.
 */
using UnityEngine;
using Soomla.Store;

public class StoreImplementation : IStoreAssets  {

    /// <summary>
    /// Same string as the default storeId in MenuSkinItem.
    /// </summary>
    public const string GALACTIC_WARS_PRODUCT_ID = "galactic_wars";
    public static NonConsumableItem GALACTIC_WARS_NONCONS = new NonConsumableItem(
        "Galactic Wars Skin",
        "The Galactic Wars Skin for Galactic Junk",
        GALACTIC_WARS_PRODUCT_ID,
        new PurchaseWithMarket(
            new MarketItem(
                GALACTIC_WARS_PRODUCT_ID,
                MarketItem.Consumable.NONCONSUMABLE,
                0.99
            )
        )
    );


    public int GetVersion()
    {
        return 0;
    }

    public VirtualCurrency[] GetCurrencies()
    {
        return new VirtualCurrency[] { };
    }

    public VirtualGood[] GetGoods()
    {
        return new VirtualGood[] { };
    }

    public VirtualCurrencyPack[] GetCurrencyPacks()
    {
        return new VirtualCurrencyPack[] { };
    }

    public VirtualCategory[] GetCategories()
    {
        return new VirtualCategory[] { };
    }

    /// <summary>
    /// The only non-empty list, so this item is the whole catalogue.
    /// </summary>
    public NonConsumableItem[] GetNonConsumableItems()
    {
        return new NonConsumableItem[] { GALACTIC_WARS_NONCONS };
    }


}
