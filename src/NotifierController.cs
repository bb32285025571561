/*
 * Shows queued notices one at a time by sliding a panel down from above the top of the camera
 * view, holding it, then sliding it back up. Callers enqueue either plain title strings or
 * Notification items, and titles are served first. Update starts a loader coroutine only while the
 * state is Idle. The coroutine sets the layout and text and then hands over to RunState, which
 * moves the panel through Down, Display and Up back to Idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NotifierController : MonoBehaviour
{
	public static NotifierController instance;
	
	public TextMesh titleText;
	public TextMesh achivementText;
	public SpriteRenderer achivementSprite;
	
	/// <summary>
	/// Both queues are created in Start, so anything enqueued before Start runs hits a null queue.
	/// </summary>
	public Queue<string> stringBuffer;
	public Queue<Notification> notificationBuffer;
	
	public GameObject justText;
	public GameObject iconAndText;
	
	/// <summary>
	/// Loading covers the loader coroutine's run; Down, Display and Up are the panel motion steps,
	/// timed by time.
	/// </summary>
	private State state = State.Idle;
	private	enum State{
		Idle,
		Loading,
		Down,
		Up,
		Display
	};
	private float time = 0;


	private void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	private void Start ()
	{
		stringBuffer = new Queue<string> ();
		notificationBuffer = new Queue<Notification> ();
		// Viewport y of 1.05 is just above the top edge, so the panel starts hidden.
		transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (.5f, 1.05f));
	}
	
	private void OnEnable ()
	{
		
	}

	private IEnumerator LoadText ()
	{
		// The work is spread over several frames. The state stays Loading meanwhile, so Update
		// starts no second loader.
		yield return null;
		justText.SetActive (true);
		yield return null;
		iconAndText.SetActive (false);
		yield return null;

		// The item is removed here rather than in Update, so it stays counted until the loader
		// reaches this point.
		titleText.text = stringBuffer.Dequeue ();
		yield return null;
		state = State.Down;
		time = 0;
	}
	
	private IEnumerator LoadAchivement ()
	{
		yield return null;
		justText.SetActive (false);
		yield return null;
		iconAndText.SetActive (true);
		yield return null;
		
		Notification notification = notificationBuffer.Dequeue ();
		yield return null;
		achivementText.text = notification.text;
		yield return null;
		achivementSprite.sprite = notification.icon;
		yield return null;
		state = State.Down;
		time = 0;
	}

	private void Update ()
	{
		// Strings are checked first, so queued notifications wait until the string queue is empty.
		if (stringBuffer.Count > 0) {
			if (state == State.Idle) {
				state = State.Loading;
				StartCoroutine (LoadText ());
			}
		} else if (notificationBuffer.Count > 0) {
			if (state == State.Idle) {
				state = State.Loading;
				StartCoroutine (LoadAchivement ());
			}
		}
		RunState ();
	}
	
	private void RunState ()
	{
		switch (state) {
		case State.Idle:
			time = 0;
			break;
		case State.Down:
			time += Time.deltaTime;
			// time is the lerp fraction. At 0.5 s the panel sits halfway between viewport y 1.05
			// and 0.85, about 0.95, and it arrives at 1 s.
			transform.position = Vector2.Lerp (Camera.main.ViewportToWorldPoint (new Vector3 (.5f, 1.05f)),
		                               Camera.main.ViewportToWorldPoint (new Vector3 (.5f, .85f)), time); 
			
			if (time >= 1.0f) {
				time = 0;
				state = State.Display;
			}
			break;
		case State.Up:
			time += Time.deltaTime;
			transform.position = Vector2.Lerp (Camera.main.ViewportToWorldPoint (new Vector3 (.5f, .85f)),
		                               Camera.main.ViewportToWorldPoint (new Vector3 (.5f, 1.05f)), time);
			
			// time is not reset here; the Idle case zeroes it on the next frame.
			if (time >= 1.0f) {
				state = State.Idle;
			}
			break;
		case State.Display:
			time += Time.deltaTime;
			// Recomputed every frame so the held panel follows the camera, keeping its own z.
			transform.position = new Vector3 (Camera.main.ViewportToWorldPoint (new Vector3 (.5f, .85f)).x,
			                                 Camera.main.ViewportToWorldPoint (new Vector3 (.5f, .85f)).y, transform.position.z);
			// The panel holds for just over 2 s before sliding up.
			if (time > 2.0f) {
				time = 0;
				state = State.Up;
			}
			break;
		}
	}
}
