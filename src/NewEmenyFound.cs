/*
 * While enabled, checks every few frames whether this object's screen position is inside the
 * screen. The first time the save manager's EnemyFound accepts enemyNumber, it queues a "New Enemy
 * Found" message and stops checking.
 */
using System.Collections;
using UnityEngine;

public class NewEmenyFound : MonoBehaviour
{
    private Camera mainCamera;
    public Vector3 screenPos;
    public float screenW;
    public float screenH;

    public int enemyNumber;
    public bool found;

    private void Awake()
    {
        mainCamera = Camera.main;
        found = false;
    }

    private void OnEnable()
    {
        StartCoroutine("CheckEnemyFound");
    }

    private void OnDisable()
    {
        StopCoroutine("CheckEnemyFound");
    }

    private IEnumerator CheckEnemyFound()
    {
        yield return null;

        while(!found)
        {
            yield return null;
            screenPos = mainCamera.WorldToScreenPoint(transform.position);
            screenH = Screen.height;
            screenW = Screen.width;

            yield return null;

            if(screenPos.x >= 0 && screenPos.x <= Screen.width && screenPos.y >= 0 && screenPos.y <= Screen.height)
            {
                yield return null;
                // A false result leaves found false, so checking continues. Once found is set, the
                // loop ends for good, because Awake does not reset found when the object is
                // enabled again.
                if(GameSaveManager.instance.EnemyFound(enemyNumber))
                {
                    NotifierController.instance.stringBuffer.Enqueue("New Enemy Found");
                    found = true;
                    yield return null;
                }
                else
                {
                    found = false;
                }
            }
        }
    }
}
