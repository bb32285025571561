/*
 * Each physics step moves the camera toward a point projected ahead of its target, then keeps two
 * endlessly tiling background layers placed around it. A lagging point follows the target through
 * SmoothDamp. The gap between the target and that point is added half again ahead of the target,
 * and the Rigidbody2D velocity steers the camera there. Each layer uses one main tile plus three
 * neighbours spaced 40.96 apart, scrolled at a fraction of the camera position. When the main tile
 * drifts more than half a tile from the camera, the layer's offset jumps a whole tile and the main
 * tile swaps roles with a neighbour.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	public GameObject cameraTarget;
	float scale;
	/// <summary>
	/// Per-axis velocity that SmoothDamp carries from one step to the next; zeroing it stops any
	/// leftover motion of the lagging point.
	/// </summary>
	public Vector2 velocity;
	public float smoothTime = .1f;
	public GameObject farBackground;
	public GameObject closeBackground;
	/// <summary>
	/// Camera position with z forced to 20. It is refreshed only while a target exists and the game
	/// is unpaused, so the backgrounds hold still otherwise.
	/// </summary>
	Vector3 position;
	/// <summary>
	/// Accumulated whole-tile shifts (multiples of 40.96) for the far layer; offset2 does the same
	/// for the close layer.
	/// </summary>
	Vector3 offset = Vector3.zero;
	/// <summary>
	/// Neighbour tiles: index 0 is diagonal, 1 is horizontal and 2 is vertical relative to the main
	/// tile.
	/// </summary>
	public GameObject[] otherBackground = new GameObject[3];
	public GameObject[] otherCloseBackground = new GameObject[3];
	Vector3 offset2 = Vector3.zero;
	Vector3 oldCameraPosition;
	bool runOnce = false;
	public static CameraController instance;
	void Awake (){
		instance = this;
	}

	/// <summary>
	/// Puts the lagging point, the camera and the target at (7.5, 7.5). It also clears the
	/// smoothing velocity so the next step starts from rest.
	/// </summary>
	public void ResetOldCamera(){
		oldCameraPosition = new Vector3 (7.5f, 7.5f, -10);
		transform.position = new Vector3 (7.5f, 7.5f, -10);
		cameraTarget.transform.position = new Vector3 (7.5f, 7.5f, 0);
		velocity = new Vector2 (0, 0);
	}

	void Start () {
	
		runOnce = true; 
		// Seeds the lagging point so the first SmoothDamp starts from wherever the camera begins.
		oldCameraPosition = transform.position;

	}
	public void PrintStuff(){
	}
	void FixedUpdate () {
		
		if (cameraTarget != null && !PauseController.instance.IsPaused()) {
			PrintStuff ();
			// The z value is kept unchanged, so only x and y lag behind the target.
			oldCameraPosition = new Vector3 (Mathf.SmoothDamp (oldCameraPosition.x, cameraTarget.transform.position.x, ref velocity.x, smoothTime), 
			                                 Mathf.SmoothDamp (oldCameraPosition.y, cameraTarget.transform.position.y, ref velocity.y, smoothTime), 
			                                 oldCameraPosition.z);
			// Example: target at (10,0) and lagging point at (8,0) give a predicted point of 10 +
			// 2*0.5 = (11,0).
			Vector2 cameraPredict = (Vector2) cameraTarget.transform.position + ((Vector2) cameraTarget.transform.position - (Vector2)oldCameraPosition) * .5f;
			// Inside 0.1 the camera is stopped rather than nudged, which avoids jitter around the
			// goal. Example: camera at (9,0) and goal (11,0) give a velocity of (2,0)*8 = (16,0).
			if(Vector2.Distance(cameraPredict, transform.position) > .1f){
				Vector2 newCamera = cameraPredict - (Vector2)transform.position;
				rigidbody2D.velocity = newCamera * 8f;
			}
			else{
				rigidbody2D.velocity = Vector2.zero;
			}
			position = new Vector3(transform.position.x, transform.position.y, 20);
		}

		if(farBackground != null){
			// The 0.8 factor makes this layer move slower than the camera, and the z comes out as
			// 20*0.8 = 16.
			farBackground.transform.position = position * .8f + offset;
			// This equals offset - 0.2*camera, so it shrinks as the camera moves in a positive
			// direction.
			Vector2 displacement = farBackground.transform.position - position;
				// The neighbours are laid out toward the camera's side of the main tile, so the
				// 2x2 block covers the view. If either axis is exactly 0, no branch runs and the
				// neighbours keep their last positions.
				if(displacement.x > 0 && displacement.y > 0){
					otherBackground[0].transform.position = new Vector3(farBackground.transform.position.x - 40.96f, farBackground.transform.position.y - 40.96f, 16);
					otherBackground[1].transform.position = new Vector3(farBackground.transform.position.x - 40.96f, farBackground.transform.position.y, 16);
					otherBackground[2].transform.position = new Vector3(farBackground.transform.position.x, farBackground.transform.position.y - 40.96f, 16);

				}
				if(displacement.x > 0 && displacement.y < 0){
					otherBackground[0].transform.position = new Vector3(farBackground.transform.position.x - 40.96f, farBackground.transform.position.y + 40.96f, 16);
					otherBackground[1].transform.position = new Vector3(farBackground.transform.position.x - 40.96f, farBackground.transform.position.y, 16);
					otherBackground[2].transform.position = new Vector3(farBackground.transform.position.x, farBackground.transform.position.y + 40.96f, 16);
					
				}
				if(displacement.x < 0 && displacement.y > 0){
					otherBackground[0].transform.position = new Vector3(farBackground.transform.position.x + 40.96f, farBackground.transform.position.y - 40.96f, 16);
					otherBackground[1].transform.position = new Vector3(farBackground.transform.position.x + 40.96f, farBackground.transform.position.y, 16);
					otherBackground[2].transform.position = new Vector3(farBackground.transform.position.x, farBackground.transform.position.y - 40.96f, 16);
					
				}
				if(displacement.x < 0 && displacement.y < 0){
					otherBackground[0].transform.position = new Vector3(farBackground.transform.position.x + 40.96f, farBackground.transform.position.y + 40.96f, 16);
					otherBackground[1].transform.position = new Vector3(farBackground.transform.position.x + 40.96f, farBackground.transform.position.y, 16);
					otherBackground[2].transform.position = new Vector3(farBackground.transform.position.x, farBackground.transform.position.y + 40.96f, 16);
				}
			// Example: with offset 0, the camera passing x = 102.4 drives x displacement below
			// -20.48. Adding 40.96 then flips it to just under +20.48, and the horizontal
			// neighbour becomes the main tile.
			if(displacement.x > 20.48f){
				offset += new Vector3(-40.96f, 0);
				
				GameObject temp = farBackground;
				farBackground = otherBackground[1];
				otherBackground[1] = temp;
			}
			if(displacement.x < -20.48f){
				offset += new Vector3(40.96f, 0);
				
				GameObject temp = farBackground;
				farBackground = otherBackground[1];
				otherBackground[1] = temp;
			}
			// A vertical wrap promotes the vertical neighbour. The old diagonal then becomes the
			// new horizontal neighbour, so slots 0 and 1 are exchanged.
			if(displacement.y > 20.48f){
				offset += new Vector3(0, -40.96f);
			
				GameObject temp = farBackground;
				farBackground = otherBackground[2];
				GameObject temp2 = otherBackground[1];
				otherBackground[1] = otherBackground[0];
				otherBackground[0] = temp2;
				otherBackground[2] = temp;
				
			}
			if(displacement.y < -20.48f){
				offset += new Vector3(0, 40.96f);
			
				GameObject temp = farBackground;
				farBackground = otherBackground[2];
				GameObject temp2 = otherBackground[1];
				otherBackground[1] = otherBackground[0];
				otherBackground[0] = temp2;
				otherBackground[2] = temp;
			}
		}

		if(closeBackground != null){
			// Same tiling as the far layer with a 0.75 factor, so displacement2 is offset2 -
			// 0.25*camera and the first wrap comes at camera x = 81.92.
			closeBackground.transform.position = position * .75f + offset2;
			Vector2 displacement2 = closeBackground.transform.position - position;
			if(displacement2.x > 0 && displacement2.y > 0){
				otherCloseBackground[0].transform.position = new Vector3(closeBackground.transform.position.x - 40.96f, closeBackground.transform.position.y - 40.96f, 16);
				otherCloseBackground[1].transform.position = new Vector3(closeBackground.transform.position.x - 40.96f, closeBackground.transform.position.y, 16);
				otherCloseBackground[2].transform.position = new Vector3(closeBackground.transform.position.x, closeBackground.transform.position.y - 40.96f, 16);
				
			}
			if(displacement2.x > 0 && displacement2.y < 0){
				otherCloseBackground[0].transform.position = new Vector3(closeBackground.transform.position.x - 40.96f, closeBackground.transform.position.y + 40.96f, 16);
				otherCloseBackground[1].transform.position = new Vector3(closeBackground.transform.position.x - 40.96f, closeBackground.transform.position.y, 16);
				otherCloseBackground[2].transform.position = new Vector3(closeBackground.transform.position.x, closeBackground.transform.position.y + 40.96f, 16);
				
			}
			if(displacement2.x < 0 && displacement2.y > 0){
				otherCloseBackground[0].transform.position = new Vector3(closeBackground.transform.position.x + 40.96f, closeBackground.transform.position.y - 40.96f, 16);
				otherCloseBackground[1].transform.position = new Vector3(closeBackground.transform.position.x + 40.96f, closeBackground.transform.position.y, 16);
				otherCloseBackground[2].transform.position = new Vector3(closeBackground.transform.position.x, closeBackground.transform.position.y - 40.96f, 16);
				
			}
			if(displacement2.x < 0 && displacement2.y < 0){
				otherCloseBackground[0].transform.position = new Vector3(closeBackground.transform.position.x + 40.96f, closeBackground.transform.position.y + 40.96f, 16);
				otherCloseBackground[1].transform.position = new Vector3(closeBackground.transform.position.x + 40.96f, closeBackground.transform.position.y, 16);
				otherCloseBackground[2].transform.position = new Vector3(closeBackground.transform.position.x, closeBackground.transform.position.y + 40.96f, 16);
			}
			
			// The wrap checks and slot swaps mirror the far layer exactly, using offset2 and
			// otherCloseBackground.
			if(displacement2.x > 20.48f){
				offset2 += new Vector3(-40.96f, 0);
				
				GameObject temp = closeBackground;
				closeBackground = otherCloseBackground[1];
				otherCloseBackground[1] = temp;
			}
			if(displacement2.x < -20.48f){
				offset2 += new Vector3(40.96f, 0);
				
				GameObject temp = closeBackground;
				closeBackground = otherCloseBackground[1];
				otherCloseBackground[1] = temp;
			}
			if(displacement2.y > 20.48f){
				offset2 += new Vector3(0, -40.96f);
				
				GameObject temp = closeBackground;
				closeBackground = otherCloseBackground[2];
				GameObject temp2 = otherCloseBackground[1];
				otherCloseBackground[1] = otherCloseBackground[0];
				otherCloseBackground[0] = temp2;
				otherCloseBackground[2] = temp;
				
			}
			if(displacement2.y < -20.48f){
				offset2 += new Vector3(0, 40.96f);
				
				GameObject temp = closeBackground;
				closeBackground = otherCloseBackground[2];
				GameObject temp2 = otherCloseBackground[1];
				otherCloseBackground[1] = otherCloseBackground[0];
				otherCloseBackground[0] = temp2;
				otherCloseBackground[2] = temp;
			}
		}
	}



}
