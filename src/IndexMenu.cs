/*
 * Pages through IndexItem one entry at a time with the right and left buttons, wrapping at both
 * ends, and shows the first entry on each enable.
 */
using UnityEngine;

public class IndexMenu : MonoBehaviour {
	public GameObject[] IndexItem;
	public MouseClicked right;
	public MouseClicked left;
	int index;
	// Use this for initialization
	void OnEnable () {
		disableAll();
		index = 0;

		IndexItem[0].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		if(right.IsMouseDown()){
			disableAll();
			incrementIndex();
			IndexItem[index].SetActive(true);
		}
		else if(left.IsMouseDown()){
			disableAll();
			decrementIndex();
			IndexItem[index].SetActive(true);
		}
	}

	void disableAll(){
		for(int i=0;i<IndexItem.Length;i++)
		{
			IndexItem[i].SetActive(false);
		}
	}

	void incrementIndex()
	{
		index++;
		if(index >= IndexItem.Length)
			index = 0;
	}

	void decrementIndex()
	{
		index--;
		// Wraps to the last entry; with five items, 0 goes to 4.
		if(index < 0)
			index = IndexItem.Length-1;
	}
}
