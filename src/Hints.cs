using UnityEngine;

/// <summary>
/// Hints toggle drawn as a checkbox or an on/off pair, read from and saved to GameSaveManager.
/// </summary>
public class Hints : MonoBehaviour {

	//Objects that are being clicked
	public MouseClicked mouseclick;
	//settings state game objects
	public GameObject check;
	public GameObject on;
	public GameObject off;

	//Button state
	private bool isChecked;

	//Type of Button
	public bool checkBox;
	
	void OnEnable()
	{
		isChecked = GameSaveManager.instance.GetHints();
		if(isChecked)
		{
			if(checkBox)
				check.SetActive(true);
			else
			{
				off.SetActive(false);
				on.SetActive(true);
			}
		}
		else
		{
			if(checkBox)
				check.SetActive(false);
			else
			{
				off.SetActive(true);
				on.SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Each click flips and saves the setting; the on, off and check objects refresh on the
		// next enable.
		if(mouseclick.IsMouseDown())
		{
			isChecked = !isChecked;
			if (isChecked)
			{
				GameSaveManager.instance.SetHints(true);
				print("Hints: ON");
			}
			else
			{
				GameSaveManager.instance.SetHints(false);
				print("Hints: OFF");
			}
		}
	}
}
