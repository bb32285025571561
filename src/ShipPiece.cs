/*
 * A broken-off ship piece that, once enabled, is pushed away from
 * ShipController.instance.shipPosition with an extra random push and spin. After 0.2 seconds it
 * starts fading its material's alpha, and it deactivates itself once alpha drops below zero.
 * OnEnable resets the timer and alpha so pooled pieces can play again.
 */
using UnityEngine;

public class ShipPiece : MonoBehaviour {

    private float time;
    private bool runOnce;

    private Vector2 direction;

    public float fadeScalar = 1;

    private float fadeValue = 1f;

    void OnEnable() {
        runOnce = false;
        fadeValue = 1f;
        time = 0;
        renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, fadeValue);
    }

    void FixedUpdate() {
        time += Time.deltaTime;
        if(time < 0.2f) {
            if(!runOnce) {
                runOnce = true;
                Explode();
            }
        } else {
            FadeAway();
        }
    }

    private void Explode() {
        direction = transform.position - ShipController.instance.shipPosition;
        direction.Normalize();
        rigidbody2D.AddForce(direction * 100);
        rigidbody2D.AddForce(Random.insideUnitCircle * 150);
        rigidbody2D.AddTorque(Random.Range(-500f, 500f));
    }

    private void FadeAway() {
        // With fadeScalar 1, the fade lasts about one second after the first 0.2.
        fadeValue -= Time.deltaTime * fadeScalar;
        renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, fadeValue);
        if(fadeValue < 0) {
            gameObject.SetActive(false);
        }
    }
}
