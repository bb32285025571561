/*
 * A bullet that starts its timer when CountDown is called and explodes after timerLength seconds.
 * On exploding it drops its Rigidbody2D, switches to the exploded sprite, and grows each frame
 * until its x scale passes megaBulletSize, or bombSize if Bomb was called, then deactivates.
 * OnEnable resets the flags, scale and sprite and re-adds a trigger Rigidbody2D when an earlier
 * explosion removed it, so pooled instances can be reused. PauseGame freezes both the timer and
 * the growth.
 */
using UnityEngine;

public class MegaBullet : MonoBehaviour {

    public float megaBulletSize;
    public float bombSize;
    private float realSize;
    private float currentTime;
    private float timeStart;
    public float timerLength;
    private bool start;
    private bool exploding;
    private bool daBomb;

    public Sprite doughnut;
    public Sprite rego;
    public Sprite doughnutBomb;
    public Sprite regoBomb;

    private Vector3 m_StartScale;
    public float m_ScaleFactor;

    public int bulletDamage;

    private SpriteRenderer spriteRenderer;

    public SFXController sfxController;
    public AudioClip atomicBomb;

    void Awake() {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void OnEnable() {
        daBomb = false;
        realSize = megaBulletSize;
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = rego;
        exploding = false;
        start = false;
        currentTime = 0;
        gameObject.transform.localScale = new Vector3(0.135f, 0.135f, 1);
        if(rigidbody2D == null) {
            AddRigidbody();
        }
    }

	void Update () {
        if(!paused) {
            if(start) {
                currentTime += Time.deltaTime;
                if(currentTime > timerLength) {
                    currentTime = 0;
                    Explode();
                    sfxController.Play(atomicBomb);
                }
            }
            if(exploding) {
                currentTime += Time.deltaTime;
                m_StartScale = gameObject.transform.localScale;
                // m_StartScale is re-read every frame, so each step lerps from the current scale
                // toward current × m_ScaleFactor by the rising currentTime; with a factor of 2 and
                // currentTime 0.5, the scale grows 1.5 times that frame.
                gameObject.transform.localScale = Vector3.Lerp(transform.localScale, m_StartScale * m_ScaleFactor, currentTime);
                if(gameObject.transform.localScale.x > realSize) {
                    DestroyObject();
                }
            }
        }
	}

    public void Bomb() {
        realSize = bombSize;
        daBomb = true;
        spriteRenderer.sprite = regoBomb;
    }

    public void Explode() {
        start = false;
        Destroy(rigidbody2D);
        if(exploding) {
            return;
        }
        if(daBomb) {
            spriteRenderer.sprite = doughnutBomb;
        } else {
            spriteRenderer.sprite = doughnut;
        }
        exploding = true;
    }

    public void AddRigidbody() {
        gameObject.AddComponent<Rigidbody2D>();
        gameObject.rigidbody2D.gravityScale = 0;
        transform.collider2D.isTrigger = true;
    }

    public void DestroyObject() {
        gameObject.SetActive(false);
    }

    public void CountDown() {
        start = true;
    }

    private bool paused;
    public void PauseGame(bool paused) {
        this.paused = paused;
    }

}
