/*
 * Shows an edge-of-screen marker pointing at this object while the junk radar power-up is on.
 * Awake spawns a private copy of the target prefab. Each frame, Update casts a ray from this
 * object toward the player, limited to the MainCamera layer. When that ray hits a
 * MainCamera-tagged collider while this object's renderer is off screen, the marker is placed at
 * the hit point, turned back toward this object, and scaled by Size. OnDisable hides the marker
 * and takes this object off the radar list.
 */
using UnityEngine;

public class JunkRadarNotification : MonoBehaviour {
    public GameObject target;
    private GameObject player;
    private GameObject targetInstantiated;
    private GameObject gameController;
    public float distance;
    public float targetDistance;
    public float percent;

    private Rect screenBoarder;

    void Awake() {
        player = GameObject.Find("Player");
        targetInstantiated = Instantiate(target) as GameObject;
        targetInstantiated.SetActive(false);
        gameController = GameObject.Find("GameController");
    }

    void Update() {
        if(player != null) {
            if(gameController.GetComponent<PowerUpController>().GetJunkRadar()) {
                Show(gameController.GetComponent<PowerUpController>().JunkRadar(gameObject));
                Vector2 direction = player.transform.position - transform.position;
                direction.Normalize();
                RaycastHit2D hit = Physics2D.Raycast(transform.position, direction, distance, 1 << LayerMask.NameToLayer("MainCamera"));
                if(hit.collider != null) {
                    if(hit.collider.tag.Equals("MainCamera") && !renderer.isVisible) {
                        targetInstantiated.transform.position = hit.point;
                        targetInstantiated.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(-direction.y, -direction.x) * Mathf.Rad2Deg - 90, Vector3.forward);
                        Size(hit.point);
                    } else {
                        targetInstantiated.SetActive(false);
                    }
                } else {
                    targetInstantiated.SetActive(false);
                }
            } else {
                Show(false);
            }
        }
    }

    void Size(Vector3 cameraHit) {
        targetDistance = Vector3.Distance(transform.position, cameraHit);
        // Scale is the share of the ray length left beyond the hit: with distance 10 and the hit 4
        // away, percent is 0.6, so nearer junk gets a bigger marker.
        percent = Mathf.Abs(distance - targetDistance) / distance;
        targetInstantiated.transform.localScale = new Vector3(percent, percent, 1);
    }

    void OnDisable() {
        if(targetInstantiated != null) {
            targetInstantiated.SetActive(false);
        }
        if(gameController != null) {
            gameController.GetComponent<PowerUpController>().RemoveFromJunkRadarList(gameObject);
        }
    }

    /// <summary>
    /// Toggles the marker only when its active state differs from show.
    /// </summary>
    public void Show(bool show) {
        if(targetInstantiated != null) {
            if(!targetInstantiated.activeInHierarchy && show) {
                targetInstantiated.gameObject.SetActive(show);
            }
            if(targetInstantiated.activeInHierarchy && !show) {
                targetInstantiated.gameObject.SetActive(show);
            }
        }
    }

}
