/*
 * Spawns a pooled copy of the astroid prefab each time this component is enabled, one frame after
 * enabling, placing it at spawnPosition and adding it to the grid, then destroys it through its
 * Health component a frame later.
 */
using UnityEngine;
using System.Collections;

public class TurretParticleEffect : MonoBehaviour {

    public GameObject astroid;
    public Transform spawnPosition;
	public TurretParticleEffect () {}

    void OnEnable()
    {
        StartCoroutine(DestroyAstroid());
    }

    IEnumerator DestroyAstroid()
    {
        yield return null;


        // The pool is looked up by the prefab's name.
        GameObject a = SpawnPool.instance.Get(astroid.name);
        a.SetActive(true);
        a.transform.position = spawnPosition.position;
        a.transform.rotation = spawnPosition.rotation;
        
        GridController.instance.addToGrid(new SpawnableGameObject(a));

        yield return null;
        
       a.GetComponent<Health>().DestroyObject();
    }

}
