using UnityEngine;

/// <summary>
/// On "GameController": the first time a run reaches a boss's sector, that boss comes from the pool
/// and is set active near the player. bossNames and bossSectors go in pairs.
/// </summary>
public class BossSpawner : MonoBehaviour {

	/// <summary>
	/// Pool names of the bosses.
	/// </summary>
	public string[] bossNames;

	/// <summary>
	/// The sector in which each boss appears.
	/// </summary>
	public int[] bossSectors;

	/// <summary>
	/// How far from the player a boss appears.
	/// </summary>
	public float spawnDistance = 25;

	private bool[] spawned;

	//-------------------------------------------------------------------------
	void Start() {
		Reset();
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Forgets the bosses this run has spawned.
	/// </summary>
	public void Reset() {
		spawned = new bool[bossNames.Length];
	}

	//-------------------------------------------------------------------------
	void Update() {
		if(MenuController.instance.GamePlaying() && SpawnPool.instance.doneLoading) {
			for(int i = 0; i < bossNames.Length; i++) {
				if(!spawned[i] && Stats.instance.GetSector() == bossSectors[i]) {
					// Get answers null while every copy is in use; it is asked again next frame.
					GameObject boss = SpawnPool.instance.Get(bossNames[i]);
					if(boss != null) {
						Vector2 direction = Random.insideUnitCircle;
						direction.Normalize();
						boss.transform.position = (Vector2)MenuController.instance.player.transform.position + direction * spawnDistance;
						boss.SetActive(true);
						spawned[i] = true;
					}
				}
			}
		}
	}
}
