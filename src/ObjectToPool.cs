using UnityEngine;

/// <summary>
/// One entry of SpawnPool's inspector arrays: a prefab and how many copies the pool keeps of it.
/// </summary>
[System.Serializable]
public class ObjectToPool {
	public GameObject gameObject;
	public int amount;
}
