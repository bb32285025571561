/*
 * Exposes a shake flag and magnitude as editable component fields.
 */
using UnityEngine;

public class CameraShakeController : MonoBehaviour {
	public bool cameraShaking;
	public float magnitude;
	void Start () {
	
	}
	
	void Update () {
	
	}
	public void ShakeCamera(){
	}
}
