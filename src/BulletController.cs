using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On a pooled bullet. A shot ends, going back to the pool, at the first target it touches, or
/// passes through as many targets as EverlastingBullets allowed and ends at the next one. A target
/// is an object with Health, or the player ship.
/// </summary>
public class BulletController : MonoBehaviour {

	public int bulletDamage;

	/// <summary>
	/// Targets this shot may still pass through.
	/// </summary>
	private int passesLeft;

	/// <summary>
	/// Targets AlreadyHit has answered for (their Health has taken this shot's damage).
	/// </summary>
	private HashSet<int> hitTargets = new HashSet<int>();

	/// <summary>
	/// Targets this shot has touched, each counted once.
	/// </summary>
	private HashSet<int> touchedTargets = new HashSet<int>();

	//-------------------------------------------------------------------------
	/// <summary>
	/// A bullet taken from the pool starts as a plain shot at rest; the turret then pushes it.
	/// </summary>
	void OnEnable() {
		passesLeft = 0;
		hitTargets.Clear();
		touchedTargets.Clear();
		rigidbody2D.velocity = Vector2.zero;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Starts a shot that passes through passes targets (0 for a plain bullet).
	/// </summary>
	public void EverlastingBullets(int passes) {
		passesLeft = passes;
		hitTargets.Clear();
		touchedTargets.Clear();
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Whether this shot has already hit the target; the first call for a target records it.
	/// </summary>
	public bool AlreadyHit(GameObject target) {
		if(hitTargets.Contains(target.GetInstanceID())) {
			return true;
		}
		hitTargets.Add(target.GetInstanceID());
		return false;
	}

	//-------------------------------------------------------------------------
	void OnTriggerEnter2D(Collider2D other) {
		Touch(other.gameObject);
	}

	void OnCollisionEnter2D(Collision2D collision) {
		Touch(collision.transform.gameObject);
	}

	//-------------------------------------------------------------------------
	private void Touch(GameObject target) {
		// A shot that already ended this step touches nothing more.
		if(!gameObject.activeSelf) {
			return;
		}
		if(target.GetComponent<Health>() == null && !target.tag.Equals("Player")) {
			return;
		}
		if(touchedTargets.Contains(target.GetInstanceID())) {
			return;
		}
		touchedTargets.Add(target.GetInstanceID());
		if(passesLeft > 0) {
			passesLeft--;
		}
		else {
			gameObject.SetActive(false);
		}
	}
}
