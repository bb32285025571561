/*
 * Checkbox for the hints setting: OnEnable shows the saved value, and each click flips it and
 * saves the new value.
 */
using UnityEngine;

public class CheckBox : MonoBehaviour {
	public MouseClicked mouseclick;
	public GameObject check;
	
	private bool isChecked;

	void OnEnable()
	{
		isChecked = GameSaveManager.instance.GetHints();

		if(isChecked)
		{
			check.SetActive(true);
		}else
		{
			check.SetActive(false);
		}
	}
	// Update is called once per frame
	void Update () 
	{
		if(mouseclick.IsMouseDown())
		{
			isChecked = !isChecked;
			if(isChecked)
			{
				check.SetActive(true);
				GameSaveManager.instance.SetHints(true);
				print ("CHECK: ON");
			}else
			{
				check.SetActive(false);
				GameSaveManager.instance.SetHints(false);
				print ("CHECK: OFF");
			}
		}
	}

	public bool GetState()
	{
		return isChecked;
	}

	/// <summary>
	/// This changes only the field and the check mark; the saved hints setting is left unchanged.
	/// </summary>
	public void SetState (bool state)
	{
		isChecked = state;
		if(isChecked)
		{
			check.SetActive(true);
		}else
		{
			check.SetActive(false);
		}
	}
}
