/*
 * Plays the end-of-run sequence. For each completed mission, its stars fly into the star icon one
 * at a time, each adding one saved star. Each completed mission panel is then hidden briefly and
 * refilled with a new mission, and finally an analytics event is sent and the menu returns to the
 * main menu. Every step shares one timer, time, which each step resets to 0. Update walks a single
 * else-if chain, so only the first pending step runs in a frame and all star flights finish before
 * any refill. OnEnable must run first, because it snapshots the completion flags and the stars'
 * start positions.
 */
using UnityEngine;

public class MissionAnimation : MonoBehaviour {

    public GameObject[] OneMissionStars;
    public GameObject[] TwoMissionStars;
    public GameObject[] ThreeMissionStars;

    /// <summary>
    /// Local positions saved in OnEnable, so flown stars can be put back before a mission panel is
    /// shown again.
    /// </summary>
    private Vector2[] OneMissionStarsPosition;
    private Vector2[] TwoMissionStarsPosition;
    private Vector2[] ThreeMissionStarsPosition;


    public GameObject MissionOne;
    public GameObject MissionTwo;
    public GameObject MissionThree;

    public Transform starIcon;
    public TextMesh starCount;
    
    /// <summary>
    /// Which star of the two- or three-star mission is in flight; it goes back to 0 once that
    /// mission's stars are all counted.
    /// </summary>
    private int starIndex = 0;

    /// <summary>
    /// Records which missions paid out during this showing; it is read only by the analytics event.
    /// </summary>
    private bool[] completedTheMission = new bool[3];

    /// <summary>
    /// Pending star flights per mission, copied from MissionController and cleared as each
    /// mission's last star lands.
    /// </summary>
    private bool[] Mission = new bool[3];
    private bool[] LoadNewMission = new bool[3];
    private float time;
    /// <summary>
    /// Makes the icon pulse restart once per star, on the first frame past 0.4.
    /// </summary>
    private bool starLock = false;

    private float starAnimation = 1;

    void OnEnable()
    {
        completedTheMission = new bool[3];

        this.starIndex = 0;

        // The counter is shown against the 105 stars the mission lists hold.
        starCount.text = GameSaveManager.instance.GetStar() + "/" + 105;

        for (int i = 0; i < this.Mission.Length; i++)
        {
            this.Mission[i] = MissionController.instance.Completed(i);
        }

        OneMissionStarsPosition = new Vector2[OneMissionStars.Length];
        TwoMissionStarsPosition = new Vector2[TwoMissionStars.Length];
        ThreeMissionStarsPosition = new Vector2[ThreeMissionStars.Length];

        for (int i = 0; i < OneMissionStars.Length; i++)
        {
            OneMissionStarsPosition[i] = OneMissionStars[i].transform.localPosition;
        }

        for (int i = 0; i < TwoMissionStars.Length; i++)
        {
            TwoMissionStarsPosition[i] = TwoMissionStars[i].transform.localPosition;
        }


        for (int i = 0; i < ThreeMissionStars.Length; i++)
        {
            ThreeMissionStarsPosition[i] = ThreeMissionStars[i].transform.localPosition;
        }

        starLock = false;
        // Starting at -1 gives a one-second pause before the first step. With no completed
        // missions the chain reaches its final branch at time > 2, three seconds after enable.
        time = -1;
    }

    void Update()
    {
        starAnimation += Time.deltaTime;
        // Slerp clamps its factor to 1, so each pulse shrinks the icon from 1.6 to 1 over 0.5
        // seconds after starAnimation is reset to 0, then holds it at 1.
        starIcon.localScale = Vector3.Slerp(new Vector3(1.6F,1.6F,1), new Vector3(1,1,1), starAnimation * 2);

        time += Time.deltaTime;

        if (time >= 0f)
        {
            if (this.Mission[0])
            {
                this.completedTheMission[0] = true;

                // Each frame covers the fraction time of the distance still remaining, so the star
                // eases in toward the icon as time grows.
                OneMissionStars[0].transform.position = Vector3.Slerp(OneMissionStars[0].transform.position, this.starIcon.position, time);

                // At 0.8 seconds the star is committed to the save and the flight ends; this
                // mission has a single star, so it goes straight to its refill step.
                if (time >= 0.8)
                {
                    GameSaveManager.instance.AddStar(1);

                    this.starCount.text = GameSaveManager.instance.GetStar() + "/" + 105;

                    this.Mission[0] = false;

                    this.starLock = false;

                    this.LoadNewMission[0] = true;

                    time = 0;
                }
                else if (time >= 0.4)
                {
                    if (starLock == false)
                    {
                        this.starAnimation = 0;

                        this.starLock = true;
                    }
                    
                    starCount.text = GameSaveManager.instance.GetStar() + 1 + "/" + 105;
                }
            }

            else if (this.Mission[1])
            {
                this.completedTheMission[1] = true;

                // starIndex picks the star in flight, so TwoMissionStars needs at least two
                // entries.
                TwoMissionStars[this.starIndex].transform.position = Vector3.Slerp(TwoMissionStars[this.starIndex].transform.position, this.starIcon.position, time);

                if (time >= 0.8)
                {
                    GameSaveManager.instance.AddStar(1);

                    this.starCount.text = GameSaveManager.instance.GetStar() + "/" + 105;

                    time = 0;

                    this.starIndex++;

                    this.starLock = false;

                    // Example: the first star lands and starIndex becomes 1, so the next flight
                    // starts from time 0; when the second lands, starIndex 2 ends the mission and
                    // rewinds starIndex for the next mission.
                    if (starIndex >= 2)
                    {
                        this.Mission[1] = false;
                        this.LoadNewMission[1] = true;
                        this.starIndex = 0;
                    }
                }
                else if (time >= 0.4)
                {
                    if (starLock == false)
                    {
                        this.starAnimation = 0;

                        this.starLock = true;
                    }

                    starCount.text = GameSaveManager.instance.GetStar() + 1 + "/" + 105;
                }
            }

            else if (this.Mission[2])
            {
                this.completedTheMission[2] = true;

                // Same flight over three stars, so ThreeMissionStars needs at least three entries.
                ThreeMissionStars[this.starIndex].transform.position = Vector3.Slerp(ThreeMissionStars[this.starIndex].transform.position, this.starIcon.position, time);

                if (time >= 0.8)
                {
                    GameSaveManager.instance.AddStar(1);

                    this.starCount.text = GameSaveManager.instance.GetStar() + "/" + 105;

                    time = 0;

                    this.starIndex++;

                    this.starLock = false;

                    if (starIndex >= 3)
                    {
                        this.Mission[2] = false;
                        this.LoadNewMission[2] = true;
                        this.starIndex = 0;
                    }
                }
                else if (time >= 0.4)
                {
                    if (starLock == false)
                    {
                        this.starAnimation = 0;

                        this.starLock = true;
                    }

                    starCount.text = GameSaveManager.instance.GetStar() + 1 + "/" + 105;
                }
            }

            else if (this.LoadNewMission[0])
            {
                // From 0.1 to 0.2 seconds the panel is hidden; past 0.2 the stars are put back,
                // MissionController swaps in a new mission, and the panel is shown again.
                if (time > 0.1 && time < 0.2)
                {
                    this.MissionOne.SetActive(false);
                }
                else if (time > 0.2)
                {
                    for (int i = 0; i < OneMissionStars.Length; i++)
                    {
                        OneMissionStars[i].transform.localPosition = OneMissionStarsPosition[i];
                    }

                    MissionController.instance.newMission(0);
                    this.MissionOne.SetActive(true);

                    this.LoadNewMission[0] = false;

                    time = 0;
                }
            }
            else if (this.LoadNewMission[1])
            {
                if (time > 0.1 && time < 0.2)
                {
                    this.MissionTwo.SetActive(false);
                }
                else if (time > 0.2)
                {
                    for (int i = 0; i < TwoMissionStars.Length; i++)
                    {
                        TwoMissionStars[i].transform.localPosition = TwoMissionStarsPosition[i];
                    }

                    MissionController.instance.newMission(1);
                    this.MissionTwo.SetActive(true);

                    this.LoadNewMission[1] = false;

                    time = 0;
                }
            }
            else if (this.LoadNewMission[2])
            {
                if (time > 0.1 && time < 0.2)
                {
                    this.MissionThree.SetActive(false);
                }
                else if (time > 0.2)
                {
                    for (int i = 0; i < ThreeMissionStars.Length; i++)
                    {
                        ThreeMissionStars[i].transform.localPosition = ThreeMissionStarsPosition[i];
                    }

                    MissionController.instance.newMission(2);
                    this.MissionThree.SetActive(true);

                    this.LoadNewMission[2] = false;

                    time = 0;
                }
            }
            else if (time > 2f)
            {
                UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Game Over",
                    new System.Collections.Generic.Dictionary<string, object>
                    {
                        {"Distance" , Stats.instance.GetDistance()},
                        {"Junk Pices", GameSaveManager.instance.GetCurrency()},
                        {"Completed 1 Star Mission", completedTheMission[0]},
                        { "Completed 2 Star Mission", completedTheMission[1]},
                        { "Completed 3 Star Mission", completedTheMission[2]},
                    }
                );
                
                MenuController.instance.ChangeState(MenuController.MenuState.MainMenu);

                // Deactivating stops Update; OnEnable resets the sequence the next time the object
                // is enabled.
                this.gameObject.SetActive(false);
            }
        }
    }
}
