/*
 * Runs the buy button for one utility. Each frame it reads from the save data whether any utility
 * is equipped. When none is and currency covers the cost, a click buys this one, and once one is
 * equipped the button is dimmed.
 */
using UnityEngine;

public class UtilitiesStore : MonoBehaviour {
	
	public enum State{noUtility, equippedUtility} ;
	public int cost;
	public GameObject buyButton;
	public Utility utility;
	public SpriteRenderer buySprite;
	
	public MouseClicked buy;
	
	public bool affordable = false;
	
	public State currentState;
	
	void OnEnable() {
		CheckState();
	}
	
	/// <summary>
	/// The argument is ignored, and the call only re-reads the state.
	/// </summary>
	public void Enabled (bool enabled){
		CheckState();
	}
	
	private void CheckState(){
		// Utility.empty means nothing is equipped.
		if (GameSaveManager.instance.GetCurrentUtility() == Utility.empty) {
			currentState = State.noUtility;
		} else {
			currentState = State.equippedUtility;
		}
	}
	
	public void Affordable (bool affordable){
		this.affordable = affordable;
	}
	
	void Update () {
		CheckState();
		switch (currentState) {
			case State.noUtility:	NoUtility(); break;
			case State.equippedUtility:	EquippedUtility(); break;
		}
	}
	
	private void NoUtility() {
		SetButton(true);
		
		if (GameSaveManager.instance.GetCurrentUtility() != Utility.empty) {
			CheckState();
		} else if (buy.IsMouseDown() && cost <= GameSaveManager.instance.GetCurrency()) {
			// For example, a cost of 100 with 150 held leaves 50. The next frame sees a utility
			// equipped, so a held click is not charged again.
			GameSaveManager.instance.ReduceCurrency(cost);
			GameSaveManager.instance.SetUtility(utility);
		}
	}
	
	private void EquippedUtility() {
		SetButton(false);
		
		if (GameSaveManager.instance.GetCurrentUtility() == Utility.empty ) {
			CheckState();
		} 
	}
	
	private void SetButton(bool active) {
		// Nothing changes on the button unless Affordable(true) has been called.
		if (affordable) {
			buy.PlaySoundEffect(active);
			if (active) {
				buySprite.SetAlpha(1.0f);
			} else {
				buySprite.SetAlpha(0.5f);
			}
		}
	}
}
