using UnityEngine;

public class UtilityButton : MonoBehaviour
{
    public Sprite[] Utilities;
    public SpriteRenderer spriteRenderer;


    private Utility current;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (current != GameSaveManager.instance.GetCurrentUtility())
        {
            current = GameSaveManager.instance.GetCurrentUtility();
            // Sprites are indexed by the Utility enum value, so array order must match the enum.
            spriteRenderer.sprite = Utilities[(int)current];
            
        }
    }
}
