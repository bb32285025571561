/*
 * Fades a splash sprite in, holds it, fades it out and then loads the MainMenu scene; a click at
 * any point skips straight there. fade steps through 0, 1 and 2 for fade-in, fade-out and the
 * final wait, and currentDelay gates each step against the shared time counter. With the defaults
 * that is a 1 s wait, a 2 s fade in at 0.5 per second, a 1 s hold, a 2 s fade out and a 1 s wait,
 * so the scene loads after about 7 s.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    public float fadeSpeed = 0.5F;

    public float startupDelay = 1.0F;

    public float endDelay = 1.0F;

    public float displayDelay = 1.0F;

    private int fade;

    private float time;

    private float currentDelay;

	void Start ()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0); 

        this.currentDelay = startupDelay;
	}

    void Update()
    {
        time += Time.deltaTime;

        if (Input.GetMouseButtonDown(0))
        {
            Application.LoadLevel("MainMenu");
        }

        if (time > currentDelay)
        {
            switch(fade) {
                case 0 :
                    spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, spriteRenderer.color.a + (Time.deltaTime * fadeSpeed));
                
                    if (spriteRenderer.color.a >= 1.0F)
                    {
                        // Pushing currentDelay ahead makes the outer time check hold the full
                        // sprite for displayDelay before the fade out starts.
                        this.currentDelay = this.time + displayDelay;
                        fade = 1;
                    }
                    break;
                
                case 1:
                    spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, spriteRenderer.color.a - (Time.deltaTime * fadeSpeed));
                
                    if (spriteRenderer.color.a <= 0F)
                    {
                        this.currentDelay = this.time + endDelay;
                        fade = 2;
                    }
                    break;

                case 2:

                    if (time > currentDelay)
                    {
                        Application.LoadLevel("MainMenu");
                    }

                    break;
            }
        }
    }
}
