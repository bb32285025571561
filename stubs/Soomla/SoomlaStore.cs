// Stand-in for the Soomla Store SDK (billing): SoomlaStore and StoreEvents. There is no market
// here: Initialize keeps the assets, the billing service calls do nothing, RestoreTransactions
// restores nothing, and OnItemPurchased is raised by nobody but a caller invoking it directly.
using System;

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		public static IStoreAssets StoreAssets;

		public static void Initialize(IStoreAssets storeAssets)
		{
			StoreAssets = storeAssets;
		}

		public static void StartIabServiceInBg()
		{
		}

		public static void StopIabServiceInBg()
		{
		}

		public static void RestoreTransactions()
		{
		}
	}

	public static class StoreEvents
	{
		// Arguments: the purchased item and the developer payload.
		public static Action<NonConsumableItem, string> OnItemPurchased = delegate { };
	}
}
