/*
 * Raises a flag when this part of a twin touches a head or beam of another collider tagged
 * UncommonEnemy whose twin is nearer the player; TwinAI reads it to halt its attack. Trigger
 * callbacks keep a list of touching tagged colliders, skipping this twin's own beam and other
 * head, keyed by name plus transform instance ID. Update clears the flag once the list is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TwinCollision : MonoBehaviour 
{
	public bool uncommonIntersection;
	public GameObject player;
	public float targetDistance;
	public TwinAI twinScript;
	public List<string> collisions;

	public Collider2D otherHead;
	public Collider2D beam;
	
	private void Awake()
	{
		uncommonIntersection = false;
		player = GameObject.FindGameObjectWithTag ("Player");
		collisions = new List<string> ();
	}
	
	private void OnEnable()
	{
		uncommonIntersection = false;
		collisions.Clear ();
	}
	
	private void Update()
	{
		if(collisions.Count < 1)
		{
			uncommonIntersection = false;
		}
	}
	
	private void OnTriggerExit2D(Collider2D collider)
	{
		// The key must be built exactly as on entry for the removal to match.
		if(collisions.Count > 0 && collider != null && collisions.Contains(collider.name + " " + collider.transform.GetInstanceID()))
		{
			collisions.Remove(collider.name + " " + collider.transform.GetInstanceID());
		}
	}



	private void OnTriggerEnter2D(Collider2D collider)
	{
		UpdateWorldPositions();



		if (collider != null)
		{
			// An entry while already flagged is ignored, so its key is not recorded either.
			if (collider.tag.Equals("UncommonEnemy") && !uncommonIntersection && CheckCollisions(collider))
			{

				if(!collisions.Contains(collider.name + " " + collider.transform.GetInstanceID()))
				{
					collisions.Add(collider.name + " " + collider.transform.GetInstanceID());
				}
			
				// Only heads and beams of another twin decide priority, and the twin farther from
				// the player yields. If this twin is 8 units from the player and the other is 5,
				// this side flags; if the other is already flagged, this one does not.
				if(collider.name.Substring(collider.gameObject.name.Length - 4).Equals("Head") || collider.gameObject.name.Equals("beam"))
				{
					if (!collider.gameObject.transform.parent.GetComponent<TwinAI>().uncommonIntersection)
					{
						if (twinScript.targetDistance > collider.gameObject.transform.parent.GetComponent<TwinAI>().targetDistance)
						{
								uncommonIntersection = true;
						}
					
						else
						{
								uncommonIntersection = false;
						}
					}
					else
					{
						uncommonIntersection = false;
					}
				
					
				}
				else
				{
					uncommonIntersection = false;
				}
			}

			else if(collisions.Count < 1)
			{
				uncommonIntersection = false;
			}
		}

	}

	bool CheckCollisions(Collider2D collider)
	{
		if(collider == beam || collider == otherHead)
		{
			return false;
		}
		return true;
	}
	void UpdateWorldPositions()
	{
		if (player != null) 
		{
			Vector3 playerPosition = new Vector3(player.transform.position.x, player.transform.position.y, 0);
			targetDistance = Vector3.Distance(playerPosition, transform.position);
		}
	}
	

}
