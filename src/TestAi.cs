/*
 * Steers a physics-driven enemy toward the player's ship each physics step and fires pooled
 * bullets once it is in range. FixedUpdate chooses between chasing and shooting by the distance to
 * ShipController's ship position. Shoot counts down a timer that OnEnable resets, so the first
 * shot waits a full bulletRate after each enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TestAi : MonoBehaviour
{
	public Transform frontPosition;
	
	// Shooting
	public Transform bulletSpawn;
	public float acceleration;
	public float maxSpeed;
	public float targetDistance;
	public float bulletRate;
	public float bulletForce;
	
	private Vector2 direction;
	private float time;
	
	private Queue<Vector2> collision = new Queue<Vector2>();
	
	void OnEnable()
	{
		// Starting at the full interval means the first shot comes bulletRate seconds after
		// enabling, not at once.
		time = bulletRate;
	}
	
	void FixedUpdate() {
		direction = ShipController.instance.shipPosition - frontPosition.position;
		direction.Normalize();
		// Beyond targetDistance the enemy chases the ship; within it, the enemy shoots and its
		// speed cap shrinks with distance.
		if(Vector2.Distance(ShipController.instance.shipPosition, transform.position) > targetDistance)
		{
			Vector2 force = frontPosition.position - transform.position;
			force.Normalize();
			rigidbody2D.AddForceAtPosition(direction * acceleration * Time.deltaTime, frontPosition.position);
			// This unit push runs along the body's own facing, from its centre to the front point,
			// and is not scaled by time.
			rigidbody2D.AddForceAtPosition(force, frontPosition.position);
			
			rigidbody2D.velocity = Vector3.ClampMagnitude(rigidbody2D.velocity, maxSpeed);
			transform.GetComponent<Animator>().SetBool("Shoot", false);
		}
		else
		{
			transform.GetComponent<Animator>().SetBool("Shoot", true);
			Shoot();
			rigidbody2D.AddForceAtPosition(direction * Vector2.Distance(ShipController.instance.shipPosition, frontPosition.position) * acceleration * Time.deltaTime, frontPosition.position);
			// The cap scales with distance, so at distance 0.5 and maxSpeed 10 the speed is held
			// to 5, and the enemy nearly stops as it closes in.
			rigidbody2D.velocity = Vector3.ClampMagnitude(rigidbody2D.velocity, maxSpeed * Vector2.Distance(ShipController.instance.shipPosition, frontPosition.position));
		}
	}
	
	private void Shoot()
	{
		time -= Time.deltaTime;
		
		if(time <= 0)
		{
			// The bullet flies along the body's facing, not straight at the ship; this local hides
			// the direction field.
			Vector2 direction = (frontPosition.position - transform.position);
			
			time = bulletRate;
			
			GameObject bullet = SpawnPool.instance.Get("EnemyBullet");
			// Every enemy bullet is in flight: this shot is skipped.
			if (bullet == null)
				return;
			
			bullet.transform.position = bulletSpawn.transform.position;
			bullet.SetActive(true);
			// Subtracting 90 degrees from the atan2 angle lines the bullet's local up axis, rather
			// than its right axis, along the shot.
			bullet.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg - 90, Vector3.forward);
			// The force is not normalized, so a longer front offset gives a faster bullet.
			bullet.rigidbody2D.AddForce(direction * bulletForce);
		}
	}
}
