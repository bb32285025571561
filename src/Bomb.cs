using UnityEngine;

/*
Bomb
This class handles damaging an asteroid.
*/
public class Bomb : MonoBehaviour 
{
	/// the Unique ID of the bomb
	private int id;
	/// <summary>
	/// Shared by all bombs; ids start at 1 so 0 means not yet assigned.
	/// </summary>
	private static int idCounter = 0;	
	
	/// The amount of damage the bomb does in an explosion
	public int Damage;	
	
	/// <summary>
	/// Unique Getter
	/// </summary>
	/// <returns>The Unique ID of the bomb</returns>
	public int GetId()
	{
		// Assigned on first request, so ids follow the order of GetId calls, not creation.
		if (id == 0) //If there isn't an ID yet
		{	
			idCounter++;
			id = idCounter;	
		}
		return id;
	}	
}
