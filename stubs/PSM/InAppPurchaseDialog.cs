// Stand-in for the PlayStation Mobile in-app purchase dialog (UnityEngine.PSM, billing).
// There is no store behind it, so it always answers unpaid: its one product's ticket is never
// valid, and Purchase finishes at once with a result that is not OK.
using System.Collections.Generic;

namespace UnityEngine.PSM.Environment
{
	public enum CommonDialogResult
	{
		OK,
		Cancelled,
		Error
	}

	public enum CommonDialogState
	{
		None,
		Running,
		Finished
	}
}

namespace UnityEngine.PSM
{
	using UnityEngine.PSM.Environment;

	public class InAppPurchaseProduct
	{
		public string Label;
		public string Price;
		public bool IsTicketValid;
	}

	public class InAppPurchaseDialog
	{
		public CommonDialogResult Result = CommonDialogResult.Cancelled;
		public CommonDialogState State = CommonDialogState.None;
		public List<InAppPurchaseProduct> ProductList = new List<InAppPurchaseProduct>
		{
			new InAppPurchaseProduct { Label = "galactic_wars", Price = "$0.99", IsTicketValid = false }
		};
		public bool IsProductInfoComplete = true;
		public bool IsTicketInfoComplete = true;

		public void Purchase(string label)
		{
			Debug.Log("InAppPurchaseDialog.Purchase(" + label + "): not paid");
			Result = CommonDialogResult.Cancelled;
			State = CommonDialogState.Finished;
		}
	}
}
