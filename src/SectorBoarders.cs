/*
 * Builds walls of border objects on rings around this object as the player moves outward, with
 * space divided into rings sectorSize wide. Update works out the player's ring from its distance
 * and reports it to Stats. When the player is near either edge of that ring, Update calls
 * CreateWall, which spawns a short arc of objects at the player's bearing. spawnd records which
 * ring and whole-degree bearing pairs are already filled, so no arc is spawned twice, and Reset
 * clears it. Objects are queued through GridController rather than instantiated here.
 */
using UnityEngine;

public class SectorBoarders : MonoBehaviour {
	public float sectorSize = 100;
	private int currentSector = 0;
	public GameObject player;
	public GameObject[] boarder;
	/// <summary>
	/// Indexed as [sector, degree], for sectors 0 to 999 and degrees 0 to 359.
	/// </summary>
	private bool[,] spawnd; //2d array of sectors, and degrees

	private GridController gridController;

	private Stats stats;

	public void Reset () {
		spawnd = new bool[1000,360];
	}
	// Use this for initialization
	void Start () {
		gridController = GetComponent<GridController>();
		stats = GetComponent<Stats>();
		Reset ();
	}

	private void CreateWall (int sector)
	{
		// Atan2(x, y) measures the angle from +y toward +x, matching the Sin/Cos placement in
		// generateAstroid. The result lies between -π and π, so negative degrees are wrapped by
		// adding 360.
		float playerAngle = V2ToAngle(player.transform.position - transform.position);
		int playerAngleDegree = Mathf.RoundToInt(playerAngle*Mathf.Rad2Deg);
		if(playerAngleDegree < 0)
		{
			playerAngleDegree += 360;
		}

		// The arc spans ±0.3/sector radians in one-degree steps, so outer rings get narrower arcs.
		// Sector 1 covers about ±17°, roughly 35 steps; sector 3 covers about ±6°, roughly 12
		// steps.
		for (float radians = -0.3f/sector;radians<0.3f/sector;radians+=Mathf.Deg2Rad)
		{

			playerAngleDegree = Mathf.RoundToInt((playerAngle + radians)*Mathf.Rad2Deg);
			if(playerAngleDegree < 0)
			{
				playerAngleDegree += 360;
			}

			if(!spawnd[sector,playerAngleDegree])
			{
				spawnd[sector,playerAngleDegree] = true;
				// The wall sits at radius sector × sectorSize, which is the outer edge of that
				// ring.
				generateAstroid( (sector*sectorSize), playerAngle + radians);
			}
		}
	}
	// Update is called once per frame
	void Update () {
		if (player != null && MenuController.instance.currentState == MenuController.MenuState.GamePlay) {
			var distance = Vector2.Distance (player.transform.position, this.transform.position);

			// Example: with sectorSize 100 and distance 250, the sector is 3, the ring from 200 to
			// 300.
			currentSector = Mathf.FloorToInt (distance / sectorSize)+1;

			stats.SetSector(currentSector);

			// Within 35 units of the outer edge (265 or more for sector 3), this ring's wall is
			// built. Within 35 of the inner edge (under 235), the previous ring's wall is built.
			// Sector 1 has no inner wall.
			if (distance > (sectorSize * currentSector)-35) {
				CreateWall (currentSector);
			}
			if (distance < (sectorSize * (currentSector-1))+35 && currentSector != 1) {
				CreateWall (currentSector-1);
			}
		}
	}

	void generateCircle(float radius, int from, int to)
	{
		float circum = radius*2*Mathf.PI;
		float stepDegree = 360 / (circum*.75f);		
		
		for (int degree = from; degree < to; degree += (int)stepDegree) {
			
			var position = new Vector2(this.transform.position.x+(radius*Mathf.Sin(degree*Mathf.Deg2Rad)), this.transform.position.y+(radius*Mathf.Cos(degree*Mathf.Deg2Rad)));
			gridController.addToGrid(new SpawnableGameObject(position, Quaternion.identity, boarder[Random.Range(0,boarder.Length)].name), true);
		}
		
	}

	void generateAstroid(float radius, float radians)
	{
		Vector2 spawnPos = new Vector2(this.transform.position.x + (radius * Mathf.Sin(radians)), this.transform.position.y + (radius * Mathf.Cos(radians)));
		// The end point lies one degree further round the circle at the same radius.
		Vector2 spawnEndPos = new Vector2(this.transform.position.x + (radius * Mathf.Sin(radians + Mathf.Deg2Rad)), this.transform.position.y + (radius * Mathf.Cos(radians + Mathf.Deg2Rad)));
		float distance = Vector2.Distance (spawnPos, spawnEndPos);
		
		Vector2 direction = spawnEndPos - spawnPos;
		direction.Normalize ();
		
		// One object is placed per unit along that chord. With radius 100 the chord is about 1.75,
		// so objects go at offsets 0 and 1.
		for (float i = 0; i < distance; i++) {
			gridController.addToGrid(new SpawnableGameObject(spawnPos+(direction*i), Quaternion.identity, boarder[Random.Range(0,boarder.Length)].name), true);
		}
	}

	public float V2ToAngle(Vector2 direction)
	{
		return Mathf.Atan2(direction.x,direction.y);
	}
}
