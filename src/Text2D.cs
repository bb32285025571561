/*
 * Assigns the renderer's sorting layer and order once at start.
 */
using UnityEngine;

public class Text2D : MonoBehaviour {

    public string LayerName;

    public int orderInLayer;
	
	void Start () {
        this.renderer.sortingLayerName = LayerName;
        this.renderer.sortingOrder = orderInLayer;
	}
}
