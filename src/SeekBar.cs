/*
 * A draggable ball between two stop transforms whose position maps to an amount from 0 to 1.
 * Update moves the ball with the pointer while dragging and clamps it between the stops. GetAmount
 * and SetAmount convert between position and amount.
 */
using UnityEngine;

public class SeekBar : MonoBehaviour {

    public Transform ball;
    public Transform leftStop;
    public Transform rightStop;
    public MouseClicked mouseClick;
    public bool vertical;
    
    private float amount;

    /// <summary>
    /// Set once MouseClicked reports the ball held, and cleared only on a mouse-up anywhere, so
    /// dragging continues after the pointer leaves the ball.
    /// </summary>
    private bool mouseHeldDown;

	void Start ()
    {
	
	}
	
	void Update () {

        if (mouseClick.heldDown())
        {
            mouseHeldDown = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            mouseHeldDown = false;
        }

        if (!vertical)
        {
            if (mouseHeldDown)
            {
                this.ball.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, ball.position.y);
            }

            if (ball.position.x < leftStop.position.x)
            {
                this.ball.position = new Vector2(this.leftStop.position.x, this.ball.position.y);
            }

            if (ball.position.x > this.rightStop.position.x)
            {
                this.ball.position = new Vector2(this.rightStop.position.x, this.ball.position.y);
            }
        }
        else
        {
            if (mouseHeldDown)
            {
                this.ball.position = new Vector2(this.ball.position.x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            }

            // Vertical bars run downwards: leftStop is the top end and rightStop the bottom,
            // matching the subtraction in SetAmount.
            if (ball.position.y < rightStop.position.y)
            {
                this.ball.position = new Vector2(this.ball.position.x, rightStop.position.y);
            }

            if (ball.position.y > this.leftStop.position.y)
            {
                this.ball.position = new Vector2(this.ball.position.x, leftStop.position.y);
            }

        }
    }

    public float GetAmount()
    {
        // Uses straight-line distances, so it assumes the ball sits on the line between the stops;
        // any offset on the other axis adds to the ratio.
        amount = Vector2.Distance(leftStop.position, ball.position) / Vector2.Distance(leftStop.position, rightStop.position);
        // Rounded to hundredths, with 0.01 or less snapped to 0: a ratio of 0.374 gives 0.37, and
        // 0.012 gives 0.
        amount = Mathf.Round(amount * 100);

        amount *= 0.01F;

        if (amount <= 0.01F)
        {
            amount = 0;
        }
        
        return amount;
    }

    public void SetAmount(float amount)
    {
        if (!vertical)
        {
            this.ball.position = new Vector2(this.leftStop.position.x + Vector2.Distance(leftStop.position, rightStop.position) * amount, this.ball.position.y);
        }
        else
        {
            this.ball.position = new Vector2(this.ball.position.x, this.leftStop.position.y - Vector2.Distance(leftStop.position, rightStop.position) * amount);
        }
    }
}
