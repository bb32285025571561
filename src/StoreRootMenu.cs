/*
 * Holds references to the skins, upgrades and utilities buttons; it has no behaviour of its own.
 */
using UnityEngine;

public class StoreRootMenu : MonoBehaviour {

    public Transform skinsButton;
    public Transform upgradesButton;
    public Transform utilitiesButton;

	// Use this for initialization
	void Start () {
	
	}
}
