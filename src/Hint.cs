using UnityEngine;

public class Hint : MonoBehaviour {
	public TextMesh text;
	public string mobileString;
	public string webString;

	void OnEnable()
	{
		// Always shows mobileString; webString is not read here.
		text.text = mobileString;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
