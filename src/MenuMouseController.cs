/*
 * Turns left-button presses and releases into calls on a MouseClicked component. A press records
 * the first hit object that has one. A release fires button-up only if that same object is still
 * under the cursor, then always sends exit and up and clears it.
 */
using UnityEngine;
public class MenuMouseController : MonoBehaviour {
	int hitId;
	MouseClicked mouseClicked;
	RaycastHit2D[] hit;
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			// A zero direction makes the cast a point query at the cursor's world position.
			hit = Physics2D.RaycastAll( Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 5f);
			for (int i =0; i < hit.Length; i++)
			{
				if(hit[i].collider.gameObject.GetComponent<MouseClicked>() != null)
				{
					mouseClicked = hit[i].collider.gameObject.GetComponent<MouseClicked>();
					mouseClicked.SetMouseDown(hit[i].point);
					break;
				}
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			hit = Physics2D.RaycastAll( Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 5f);
			for (int i =0; i < hit.Length; i++)
			{
				if(hit[i].collider.gameObject.GetComponent<MouseClicked>() != null && mouseClicked != null && mouseClicked.gameObject.GetInstanceID() == hit[i].collider.gameObject.GetInstanceID())
				{
					mouseClicked.SetMouseUpAsButton();
					break;
				}
			}
			if(mouseClicked != null)
			{
				mouseClicked.SetMouseExit();
				mouseClicked.SetMouseUp();
				mouseClicked = null;
			}
		}
	}
}
