/*
 * Polls PauseController each frame; on a pause-state change it stores and zeroes the Rigidbody2D
 * velocity and sleeps it, and it restores that velocity on unpause.
 */
using UnityEngine;


public class PauseRigidBody : MonoBehaviour 
{
	private bool isPaused;
	private Vector2 velocity;
	
	void Pause( bool paused )
	{
		if ( paused ) 
		{
			if ( rigidbody2D != null )
			{
				velocity = rigidbody2D.velocity;
				rigidbody2D.velocity = Vector2.zero;
				rigidbody2D.Sleep();
			}
		} 
		else 
		{
			if ( rigidbody2D != null )
			{
				rigidbody2D.WakeUp();
				rigidbody2D.velocity = velocity;
			}
		}
	}
	
	void Update()
	{
		CheckPausedState();
	}
	
	void OnEnable()
	{
		// Assumes unpaused on enable, so an active pause is applied on the next Update.
		isPaused = false;
	}
	
	void CheckPausedState()
	{
		if ( PauseController.instance != null && PauseController.instance.IsPaused() != isPaused )
		{
			Pause( PauseController.instance.IsPaused() );
			isPaused = PauseController.instance.IsPaused();
		}
	}
}
