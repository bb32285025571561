/*
 * Shows an off-screen marker for this object. Each frame it casts a ray toward the player that
 * only hits the MainCamera layer. While the object's renderer is not visible, it places a separate
 * marker at the hit point, turns it and scales it. In every other case the marker is hidden.
 */
using UnityEngine;

public class EnemyNotification : MonoBehaviour {
	public GameObject target;
	private GameObject player;
	private GameObject targetInstantiated;
	private GameObject gameController;
	public float distance;
	public float targetDistance;
	public float percent;
	private Rect screenBoarder;

	// Use this for initialization
	void Awake () {
		player = GameObject.Find("Player");
		// The marker is made once here and only shown or hidden afterwards.
		targetInstantiated = Instantiate(target) as GameObject;
		targetInstantiated.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
			if(player != null && MenuController.instance.GamePlaying()) {
				Vector2 direction = player.transform.position - transform.position;
				direction.Normalize();
				RaycastHit2D hit = Physics2D.Raycast(transform.position, direction, distance, 1 << LayerMask.NameToLayer("MainCamera"));
				if(hit.collider != null) {
					if(renderer != null) {
						if(!renderer.isVisible) {
							targetInstantiated.SetActive(true);
							targetInstantiated.transform.position = hit.point;
							targetInstantiated.transform.rotation = Quaternion.AngleAxis( Mathf.Atan2(-direction.y, -direction.x) * Mathf.Rad2Deg - 90, Vector3.forward);
							Size(hit.point);
						} else {
							targetInstantiated.SetActive(false);
						}
					} else {
						targetInstantiated.SetActive(false);
					}
					
				} else {
					targetInstantiated.SetActive(false);
				}
			} else {
				targetInstantiated.SetActive(false);
			}
	}

	void Size(Vector3 cameraHit) {
		targetDistance = Vector3.Distance(transform.position, cameraHit);
		// The marker grows as the hit gets closer to this object: with distance 10 and the hit 2
		// units away, percent is 8/10 = 0.8.
		percent = Mathf.Abs(distance - targetDistance) / distance;
		targetInstantiated.transform.localScale = new Vector3(percent, percent, 1f);
	}

	void OnDisable () {
		if(targetInstantiated != null) {
			targetInstantiated.SetActive(false);	
		}
	}
}
