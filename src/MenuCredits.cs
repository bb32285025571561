/*
 * Scrolls the credits upward at 0.8 units per second from the position recorded in Awake (its
 * local x and y, with z forced to -16), wrapping back to y = -3 once y reaches 20 and restarting
 * from that position on each enable; the exit button deactivates the object.
 */
using UnityEngine;

public class MenuCredits : MonoBehaviour {

	public MouseClicked exit;
	private Vector3 startingPosition;

	void Awake()
	{
		startingPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -16);
	}

	void OnEnable()
	{
		transform.localPosition = startingPosition;
	}

	void Update()
	{
		if (exit.IsMouseDown())
		{
			gameObject.SetActive(false);
		}
		else
		{
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + Time.deltaTime * .8f, transform.localPosition.z);
		if (transform.localPosition.y >= 20)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, -3, transform.localPosition.z);
		}
	}
	}
}
