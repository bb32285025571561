/*
 * Checks whether this object's world position projects inside the screen rectangle. When it is
 * enabled on screen during gameplay and has no AstroidController, it logs its name and instance
 * id.
 */
using UnityEngine;

public class OnEnableScript : MonoBehaviour {

	private AstroidController astroidController;
	private Camera mainCamera;
	private Vector3 screenPos;
	public bool test = false;
	void Awake(){
		mainCamera = Camera.main;
		astroidController = GetComponent<AstroidController> ();
	}

	public bool OnScreen(){
		screenPos = mainCamera.WorldToScreenPoint (transform.position);
		// Both screen axes are checked inclusively against the pixel size of the screen; a point
		// outside either range counts as off screen.
		if( screenPos.x >= 0 && screenPos.x <= Screen.width){
			if( screenPos.y >= 0 && screenPos.y <= Screen.height){
				return true;
			}
			return false;
		}
		return false;
	}

	void OnEnable () {
		screenPos = mainCamera.WorldToScreenPoint (transform.position);
		// Repeats the OnScreen test inline, adding the gameplay and AstroidController conditions
		// before logging.
		if( MenuController.instance.GamePlaying() && screenPos.x >= 0 && screenPos.x <= Screen.width){
			if( screenPos.y >= 0 && screenPos.y <= Screen.height  && astroidController == null){
				print (name + " Enabled: " + transform.GetInstanceID() +" ON Screen");
			}

		}  
	}

	void OnDisable () {
 	}
	// Update is called once per frame
	void Update () {

	}
}
