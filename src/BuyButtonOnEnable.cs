/*
 * Tells the linked UtilitiesStore whenever this button becomes active or inactive.
 */
using UnityEngine;

public class BuyButtonOnEnable : MonoBehaviour {
	public UtilitiesStore utilitiesStoreScript;

	void OnEnable()
	{
		utilitiesStoreScript.Enabled(true);
	}
	
	void OnDisable()
	{
		utilitiesStoreScript.Enabled(false);
	}
}
