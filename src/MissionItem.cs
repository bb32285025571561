/*
 * Keeps four text meshes in step with MissionController's title and three lines for the mission
 * selected by star, checking every frame.
 */
using UnityEngine;

public class MissionItem : MonoBehaviour {

    public TextMesh title;
    public TextMesh line1;
    public TextMesh line2;
    public TextMesh line3;

    public int star;
    
	void Start () {
	    
	}
	
	void Update () {
        // Each text is compared before it is assigned, so a mesh is only rewritten when the
        // mission text has changed.
        if (!title.text.Equals(MissionController.instance.Title(star)))
        {
            title.text = MissionController.instance.Title(star);
        }

        if (!line1.text.Equals(MissionController.instance.Line1(star)))
        {
            line1.text = MissionController.instance.Line1(star);
        }

        if (!line2.text.Equals(MissionController.instance.Line2(star)))
        {
            line2.text = MissionController.instance.Line2(star);
        }

        if (!line3.text.Equals(MissionController.instance.Line3(star)))
        {
            line3.text = MissionController.instance.Line3(star);
        }
	}
}
