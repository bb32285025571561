/*
 * Drives a two-headed enemy whose heads split apart and then attack joined by a beam. Update runs
 * its steps in a fixed order: a check that destroys the surviving head once one is gone, the
 * stealth range adjustment, a refresh of distances to the player, the merging of overlap flags
 * from three TwinCollision components, and then the state machine, so each state decision uses
 * this frame's numbers. Awake copies the tuning into the TwinHeadAI on each head. The public
 * MakeBeam is the only way out of the waiting state into attack. ResetTwin, run on every enable,
 * puts back the layout captured in Awake.
 */
using UnityEngine;


public class TwinAI : MonoBehaviour
{
    /// <summary>
    /// idleTogether moves to split when the player is in range; split starts the heads apart for
    /// one frame and parks in wait; only MakeBeam leaves wait, through one frame of makeBeam, into
    /// attack; attack and idleSplit then swap as range and overlap change.
    /// </summary>
    private enum State
    {
        split,
        makeBeam,
        attack,
        idleTogether,
        idleSplit,
        wait

    }
    public TwinAI twinAIScript;
    public GameObject twinBeam, bottomHead, topHead, center;

    public GameObject topOfBeam, bottomOfBeam;

    public GameObject right, left;
    public GameObject player;
    public Transform BeamTop, BeamBottom;

    GameObject gameController;
    TwinHeadAI bottomHeadAI;
    TwinHeadAI topHeadAI;
    PowerUpController powerUpController;

    public TwinCollision topCollision, bottomCollision, beamCollision;
    public ObjectTracker objectTracker;
    Vector2 playerPosition;
    Vector2 shipVelocity;
    Vector2 rightPosition;
    Vector3 leftPosition;
    Vector3 topStartinPostion;
    Vector3 bottomStartingPostion;
    Vector3 beamStartingPosition;
    /// <summary>
    /// Set by Intersection when an overlap halts an attack; TwinCollision on other twins reads it
    /// through this object.
    /// </summary>
    public bool uncommonIntersection;

    bool shipRangeSplit;
    bool makeBeam;
    bool stealthMode;
    bool destroyed;

    /// <summary>
    /// Inverse of the beam's length at Awake; turns a current length into a y scale.
    /// </summary>
    float beamScale;

    /// <summary>
    /// Distance from this object to the player, refreshed each Update and compared with shipRange
    /// by every state.
    /// </summary>
    public float targetDistance;
    public float shipRange;
    public float shipForce;
    public float turningDistance;
    public float shipTorqueClamp;
    public float shipHeadTorqueClamp;
    public float shipSpeedClamp;
    public float doubleSpeedClamp;
    public float shipTorque;
    public float shipHeadTorque;
    public float shipTorqueAttack;
    public float forwardSpeed;
    public float forwardHeadSpeed;
    float rightDistance;
    float leftDistance;
    float tempDistance;
    public float volumePercent;
    public float realVolumePercent;
    public float volume;

    float defaultShipRange;

    Quaternion topRotation;
    Quaternion bottomRotation;
    Quaternion beamRotation;

    public AudioClip beamSound;
    float nextTimePlay;

    State currentState;

    private void Awake()
    {
        // Base volume from the AudioSource; AdjustVolume scales this stored value, not the current
        // volume, so the factors don't compound from frame to frame.
        volume = audio.volume;
        gameController = GameObject.Find("GameController");
        powerUpController = gameController.GetComponent<PowerUpController>();
        shipRangeSplit = false;
        makeBeam = false;
        float beamDistance = Vector2.Distance(topOfBeam.transform.position, bottomOfBeam.transform.position);
        beamScale = 1f / beamDistance;
        stealthMode = false;
        destroyed = false;
        uncommonIntersection = false;
        tempDistance = -1f;
        currentState = State.idleTogether;
        defaultShipRange = shipRange;
        player = GameObject.Find("Player");
        bottomHeadAI = bottomHead.GetComponent<TwinHeadAI>();
        topHeadAI = topHead.GetComponent<TwinHeadAI>();
        // The heads get their tuning from here, so values set on the heads themselves are
        // replaced.
        bottomHeadAI.turningDistance = turningDistance;
        topHeadAI.turningDistance = turningDistance;
        bottomHeadAI.shipTorqueClamp = shipHeadTorqueClamp;
        topHeadAI.shipTorqueClamp = shipHeadTorqueClamp;
        bottomHeadAI.shipSpeedClamp = shipSpeedClamp;
        topHeadAI.shipSpeedClamp = shipSpeedClamp;
        bottomHeadAI.shipTorque = shipHeadTorque;
        topHeadAI.shipTorque = shipHeadTorque;
        bottomHeadAI.forwardHeadSpeed = forwardHeadSpeed;
        topHeadAI.forwardHeadSpeed = forwardHeadSpeed;
        bottomHeadAI.twinAIScript = this;
        topHeadAI.twinAIScript = this;

        topStartinPostion = topHead.transform.localPosition;
        bottomStartingPostion = bottomHead.transform.localPosition;
        beamStartingPosition = twinBeam.transform.localPosition;

        topRotation = topHead.transform.localRotation;
        bottomRotation = bottomHead.transform.localRotation;
        beamRotation = twinBeam.transform.localRotation;

        nextTimePlay = Time.time;
    }

    public void ResetTwin()
    {
        topHead.transform.localPosition = new Vector2(topStartinPostion.x, topStartinPostion.y);
        bottomHead.transform.localPosition = new Vector2(bottomStartingPostion.x, bottomStartingPostion.y);
        twinBeam.transform.localPosition = new Vector2(beamStartingPosition.x, beamStartingPosition.y);

        topHead.transform.localRotation = topRotation;
        bottomHead.transform.localRotation = bottomRotation;
        twinBeam.transform.localRotation = beamRotation;
        topHead.SetActive(true);
        bottomHead.SetActive(true);
        twinBeam.SetActive(false);
        bottomHeadAI.enabled = true;
        topHeadAI.enabled = true;
        topHeadAI.Reset();
        bottomHeadAI.Reset();
        currentState = State.idleTogether;
        uncommonIntersection = false;
        shipRangeSplit = false;
        makeBeam = false;
        destroyed = false;
        tempDistance = -1;
        shipRange = defaultShipRange;
        nextTimePlay = Time.time;
    }

    private void OnEnable()
    {
        // After a head was destroyed, every part is switched back on before ResetTwin, which then
        // hides the beam again. Awake runs before the first OnEnable, so the references ResetTwin
        // uses exist.
        if(destroyed)
        {
            topHead.SetActive(true);
            bottomHead.SetActive(true);
            twinBeam.SetActive(true);
        }
        ResetTwin();
    }
    private void AdjustBeam()
    {
        // Places the beam midway between its anchors and stretches it to their distance: if the
        // beam was 4 units long at Awake (beamScale 0.25) and the anchors are now 6 apart, y scale
        // becomes 1.5.
        Vector2 beamTransform = new Vector2((BeamTop.position.x + BeamBottom.position.x) * 0.5f, (BeamTop.position.y + BeamBottom.position.y) * 0.5f);
        float beamDistance = Mathf.Abs(Vector2.Distance(BeamTop.position, BeamBottom.position));

        twinBeam.transform.position = beamTransform;
        twinBeam.transform.localScale = new Vector3(twinBeam.transform.localScale.x, beamDistance * beamScale,  twinBeam.transform.localScale.z);
    }

    private void AdjustVolume()
    {
        volumePercent = SFXHUDController.instance.volumePercent;
        realVolumePercent = GameSaveManager.instance.GetSFXVolume() / 1f;
        // Base volume times saved SFX volume times the HUD percentage, e.g. 0.8 × 0.5 × 1 gives
        // 0.4.
        audio.volume = volume * realVolumePercent * volumePercent;
        if(MenuController.instance.GamePlaying())
        {
            AudioTimeCount();
        }
    }
    
    void AudioTimeCount()
    {
        // Restarts the clip only after the last play's length has passed, so the copies don't
        // overlap.
        if(nextTimePlay < Time.time)
        {
            audio.PlayOneShot(beamSound);
            nextTimePlay = Time.time + beamSound.length;
        }
    }
    private void AdjustHeads()
    {
        // Re-pins the heads every frame, 180 degrees apart in local space, whatever their own AIs
        // did.
        topHead.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
        bottomHead.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }
    private void CheckForOtherHead()
    {
        // Losing both heads destroys the tracked object; losing one destroys the other through its
        // Health, which also marks the twin destroyed for OnEnable.
        if (!bottomHead.activeInHierarchy && !topHead.activeInHierarchy)
        {
            objectTracker.DestroyObject();
        }
        if (!bottomHead.activeInHierarchy)
        {
            DestroyTwin(topHead);
        }
        if (!topHead.activeInHierarchy)
        {
            DestroyTwin(bottomHead);
        }

        // Colliders come back on at the start of every Update; Attack may switch them off later in
        // the same frame.
        if (!bottomHead.collider2D.enabled)
        {
            bottomHead.collider2D.enabled = true;
        }

        if (!topHead.collider2D.enabled)
        {
            topHead.collider2D.enabled = true;
        }
    }



    private void StateMachine()
    {
        switch (currentState)
        {
            case State.idleTogether:
                IdleTogether();
                break;
            case State.split:
                SplitMode();
                // Split runs once; wait does nothing until MakeBeam changes the state.
                currentState = State.wait;
                break;
            case State.wait:
                break;
            case State.makeBeam:
                AdjustBeam();
                AdjustVolume();
                AdjustHeads();
                // The beam is laid out for one frame before attack starts moving the heads.
                currentState = State.attack;
                break;
            case State.attack:
                Attack();
                AdjustBeam();
                AdjustVolume();
                AdjustHeads();
                topHeadAI.StartMovement();
                bottomHeadAI.StartMovement();
                break;
            case State.idleSplit:
                IdleSplit();
                AdjustBeam();
                AdjustVolume();
                AdjustHeads();

                break;

        }
    }

    void IdleTogether()
    {
        if (shipRange > targetDistance && !shipRangeSplit)
        {
            currentState = State.split;
        }
    }

    void IdleSplit()
    {
        // The split body is held still while it turns in place.
        if (rigidbody2D.velocity != Vector2.zero)
        {
            rigidbody2D.velocity = Vector2.zero;
        }

        // Returns to attack once the player is in range and no overlap is flagged; otherwise it
        // turns toward the side marker nearer the player.
        if (shipRange > targetDistance && !uncommonIntersection)
        {
            currentState = State.attack;
        }

        else if (rightDistance > leftDistance)
        {
            Turn(left);
        }

        else
        {
            Turn(right);
        }
    }
    private void Update()
    {
        if (!PauseController.instance.IsPaused())
        {
            CheckForOtherHead();
            GetRange();
            UpdateWorldPositions();
            Intersection();
            StateMachine();
        }
    }

    void Attack()
    {

        // Each head's Rigidbody2D is removed on entering attack. Destroy takes effect at the end
        // of the frame, so the top head's check holds only in that first frame, the one frame in
        // which the colliders are turned off.
        if(bottomHead.rigidbody2D != null)
        {
            Destroy(bottomHead.gameObject.rigidbody2D);
        }

        if (topHead.rigidbody2D != null)
        {
            Destroy(topHead.gameObject.rigidbody2D);
            bottomHead.collider2D.enabled = false;
            topHead.collider2D.enabled = false;
        }

        // The side marker nearer the player becomes the front: with right 5 units from the player
        // and left 3, left leads.
        if (shipRange > targetDistance && !uncommonIntersection)
        {
            if (rightDistance > leftDistance)
            {
                AttackMode(left);
            }

            else
            {
                AttackMode(right);
            }
        }

        else
        {
            currentState = State.idleSplit;
        }
    }

    void UpdateWorldPositions()
    {
        if (player != null)
        {
            playerPosition = new Vector3(player.transform.position.x, player.transform.position.y, 0);
        }
        targetDistance = Vector3.Distance(playerPosition, transform.position);
        rightPosition = right.transform.position;
        leftPosition = (Vector2)left.transform.position;
        rightDistance = Vector3.Distance(rightPosition, playerPosition);
        leftDistance = Vector3.Distance(leftPosition, playerPosition);
    }

    private void SplitMode()
    {
        bottomHeadAI.SplitHeads();
        topHeadAI.SplitHeads();
    }

    public bool HeadsSplit()
    {

        if (bottomHeadAI.facingHeads && topHeadAI.facingHeads)
        {
            return true;
        }
        return false;

    }

   


    private void MoveForward()
    {
        // The force points at the player with a fixed size of forwardSpeed; speed is then capped
        // at doubleSpeedClamp.
        Vector2 moveForce = playerPosition - (Vector2)transform.position;
        moveForce = new Vector2(moveForce.x, moveForce.y);
        moveForce.Normalize();
        rigidbody2D.AddForce(moveForce * forwardSpeed);
        rigidbody2D.velocity = Vector3.ClampMagnitude(rigidbody2D.velocity, doubleSpeedClamp);
    }

    private void TurnAngle(float torque)
    {
        rigidbody2D.AddTorque(torque);
        rigidbody2D.angularDrag = 0.5f;
        rigidbody2D.velocity = Vector3.ClampMagnitude(rigidbody2D.velocity, shipTorqueClamp);

    }

    private void Turn(GameObject front)
    {
        float opp = player.transform.position.x - front.transform.position.x;
        float adj = player.transform.position.y - front.transform.position.y;

        // Atan of a ratio gives -90 to 90 degrees, and that degree value is used directly as
        // torque: a player 3 units right and 3 up of front gives 45.
        float travel = Mathf.Atan((adj) / (opp)) * Mathf.Rad2Deg;

        // Both distances are scaled by 10 and rounded, so they are compared to a tenth of a unit.
        // The path from the player to front to center matches the ship-to-player distance only
        // when front lies on the line toward the player, and then spin is stopped.
        float roundedPathViaFront = Mathf.RoundToInt((10 * (Vector2.Distance(player.transform.position, front.transform.position) + Vector2.Distance(center.transform.position, front.transform.position))));
        float roundedDirectDistance = Mathf.RoundToInt(10 * targetDistance);
        if (roundedPathViaFront != roundedDirectDistance)
        {
            TurnAngle(travel);
        }
        else
        {
            transform.rigidbody2D.angularVelocity = 0;
        }
    }
    public void AttackMode(GameObject front)
    {

        if (shipRange > targetDistance)
        {
            // An overlap stops linear motion and skips turning.
            if (uncommonIntersection)
            {
                rigidbody2D.velocity = Vector2.zero;
            }
            else
            {
                MoveForward();
                Turn(front);
            }
        }

        if (topHead == null || bottomHead == null)
        {
            Destroy(this);
        }
    }

    public void MakeBeam(float turningDistance)
    {

        // Only the first call takes effect until ResetTwin clears makeBeam.
        if (!makeBeam)
        {
            this.turningDistance = turningDistance;
            twinBeam.gameObject.SetActive(true);
            bottomHeadAI.Idle();
            topHeadAI.Idle();
            makeBeam = true;
            currentState = State.makeBeam;
        }
    }

    public void DestroyTwin(GameObject head)
    {
        destroyed = true;
        head.GetComponent<Health>().DestroyObject();
    }

    public void GetRange()
    {


        // Same scaling as the turret: range saved once, then cut by 0.85, 0.7, 0.55 or 0.4 by
        // upgrade stage.
        if (!stealthMode && powerUpController.StealthMode() && tempDistance == -1)
        {
            stealthMode = powerUpController.StealthMode();
            tempDistance = shipRange;
            
            float percentDec = 0;
            switch(GameSaveManager.instance.GetUpgradeStage(Upgrades.StealthMode))
            {
            case 0:
                percentDec = 0.85f;
                break;
            case 1:
                percentDec = 0.7f;
                break;
            case 2:
                percentDec = 0.55f;
                break;
            case 3:
                percentDec = 0.4f;
                break;
            default:
                percentDec = 0.85f;
                break;
            }
            
            shipRange = shipRange * (percentDec);
        }

        else if (stealthMode && !powerUpController.StealthMode())
        {
            stealthMode = powerUpController.StealthMode();
            shipRange = tempDistance;
            tempDistance = -1;
            shipRange = defaultShipRange;
        }
    }

    public void Intersection()
    {
        if(topCollision.uncommonIntersection || bottomCollision.uncommonIntersection || beamCollision.uncommonIntersection)
        {
            // Any of the three flags halts an attack; in other states the flag here stays as it is
            // until none of the three is set.
            if(currentState == State.attack)
            {
                currentState = State.idleSplit;
                uncommonIntersection = true;
            }

        }

        else
        {
            uncommonIntersection = false;
        }
    }

}
