// Stand-in for the Soomla Store SDK (billing): the store assets interface and the item types
// the game's StoreImplementation builds. They only hold what they are given.
namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
		NonConsumableItem[] GetNonConsumableItems();
	}

	/// <summary>
	/// Empty here; Soomla's VirtualCurrency carries a name, description and item id.
	/// </summary>
	public class VirtualCurrency
	{
	}

	public class VirtualGood
	{
	}

	public class VirtualCurrencyPack
	{
	}

	public class VirtualCategory
	{
	}

	public class MarketItem
	{
		/// <summary>
		/// Only NONCONSUMABLE here; Soomla's enum also has CONSUMABLE and SUBSCRIPTION.
		/// </summary>
		public enum Consumable
		{
			NONCONSUMABLE
		}

		public string ProductId;
		public Consumable consumable;
		public double Price;

		public MarketItem(string productId, Consumable consumable, double price)
		{
			ProductId = productId;
			this.consumable = consumable;
			Price = price;
		}
	}

	public abstract class PurchaseType
	{
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(MarketItem marketItem)
		{
			MarketItem = marketItem;
		}
	}

	public class NonConsumableItem
	{
		public string Name;
		public string Description;
		public string ItemId;
		public PurchaseType PurchaseType;

		public NonConsumableItem(string name, string description, string itemId, PurchaseType purchaseType)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
			PurchaseType = purchaseType;
		}
	}
}
