/*
 * Enlarges a store entry when it is tapped, with at most one sibling enlarged at a time through
 * the Animator's MakeBig flag. A tap only counts when the pointer moved less than 0.1 world units
 * vertically between press and release, so scrolling the list does not toggle items. Entries with
 * a topPosition follow that transform every frame.
 */
using UnityEngine;

public class StoreItem : MonoBehaviour {

    public GameObject topGameSprite;

    public Transform topPosition;

    public bool animate = true;

    private MouseClicked mouseClicked;

    private Animator animatior;

    StoreItem aboveStoreItem;

    Vector2 Position;

    Vector2 mouseDownPositoin;

    private float mouseDistance;

	void Start () {

        this.mouseClicked = this.GetComponent<MouseClicked>();

        this.animatior = this.GetComponent<Animator>();

        if (topPosition == null)
        {
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 6); 
        }
    }
	
	void Update () {

        //fix for mouse up does happen when dragued
        if (Input.GetMouseButtonDown(0))
        {
            mouseDownPositoin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Example: a press at y 2.00 and a release at y 2.35 give 0.35, which blocks the tap;
            // the value holds until the next release.
            mouseDistance = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - mouseDownPositoin.y;

            mouseDistance = Mathf.Abs(mouseDistance);
        }

        if (this.animate && this.mouseClicked.IsMouseDown() && mouseDistance < 0.1F)
        {
            if (!this.animatior.GetBool("MakeBig"))
            {
                // Clears MakeBig on every sibling that has an Animator, this one included, before
                // setting it here.
                foreach (Transform child in this.transform.parent)
                {
                    Animator animator = child.GetComponent<Animator>();

                    if (animator != null)
                    {
                        animator.SetBool("MakeBig", false);
                    }
                }

                this.animatior.SetBool("MakeBig", true);
            }
            else
            {
                this.animatior.SetBool("MakeBig", false);
            }
        }

        if (this.topPosition != null && topPosition.transform.position != transform.position)
        {
            this.transform.position = topPosition.transform.position;
        }

    }

}
