using UnityEngine;

/// <summary>
/// Click state for a UI element; the input events are called by code outside this class.
/// </summary>
public class MouseClicked : MonoBehaviour {

    //UI element on mouse down data
    public Vector2 position;

    //toggle for sound on button pad
    public bool button;
    public bool overrideBeepBTN;

    //toogle when mouse down was mouse down on the element
    //not another element, in which the mouse down still
    //has been called, but the target is still the last 
    //element.
    private bool MouseDownOnButton;

    //indicates whether the target is mouse down.
    private bool MouseDown;

    //Audio for UI element
    public AudioClip overrideBeep;
    public AudioClip buttonBeep;

    public AudioClip clipToSend;

    public Sprite buttonDown;

    private Sprite buttonUp;

    //optionial sprite renderer
    private SpriteRenderer spriteRenderer;

    /// <summary>
    /// When false, clicks are still reported but the button sound is muted.
    /// </summary>
    private bool play = true;
    
	void Start () {
        spriteRenderer = transform.GetComponent<SpriteRenderer>();

        if (spriteRenderer != null)
        {
            buttonUp = spriteRenderer.sprite;
        }

        clipToSend = buttonBeep;

        if (overrideBeepBTN)
        {
            clipToSend = overrideBeep;
        }
    }

    public void PlaySoundEffect(bool play)
    {
        this.play = play;
    }

    public void PlaySound()
    {
        if (this.button && this.play)
	        SFXHUDController.instance.Play(clipToSend);
    }

    public void SetMouseExit()
    {
        if (spriteRenderer != null)
        {
            spriteRenderer.sprite = buttonUp;
        }

        MouseDown = false;
    }

    public void SetMouseUp()
    {
        if (spriteRenderer != null)
        {
            spriteRenderer.sprite = buttonUp;
        }

        MouseDown = false;
    }

    public void SetMouseDown(Vector2 position)
    {
        this.position = position;
        
        if (spriteRenderer != null)
        {
            spriteRenderer.sprite = buttonDown;
        }

        MouseDown = true;
    }

    /// <summary>
    /// A click counts only if the press started on this element and it is still held at release.
    /// </summary>
    public void SetMouseUpAsButton()
    {
        if (MouseDown)
        {
            MouseDownOnButton = true;
        }
    }

    public bool heldDown()
    {
        return MouseDown;
    }

    /// <summary>
    /// Consumes the click: it is true once per click, so only the first caller in a frame sees it,
    /// and the sound plays at that point.
    /// </summary>
    public bool IsMouseDown()
    {
        if (MouseDownOnButton)
        {
            PlaySound();
            MouseDownOnButton = false;
            return true;
        }
        else
        {
            return false;
        }
    }
}
