/*
 * Tracks three tiers of missions, numbered 0 to 2, each an ordered list of IMission objects built
 * in Start, with a placeholder entry at the end of each list that never completes. A saved
 * position for each tier, loaded in OnEnable from GameSaveManager, picks one current mission per
 * tier. Each frame Update lets each current mission poll game state and latch its own completed
 * flag, then queues one "Mission Completed" message per tier through NotifierController. Callers
 * read the display text and completion through Title, Line1 to Line3 and Completed, and call
 * newMission to advance and save a tier. After newMission they must call UpdateMissions, or
 * per-frame polling stays paused for all tiers.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionController : MonoBehaviour {
    /// <summary>
    /// Static handle assigned in Awake so the mission classes and other scripts can reach the
    /// controller without a scene lookup; if several controllers wake, the last one to run Awake is
    /// the one stored.
    /// </summary>
    public static MissionController instance;
    /// <summary>
    /// One list per tier, indexed by the star value that the public methods take (0, 1 or 2). The
    /// array is created here, but each slot stays null until Start fills it, so no public accessor
    /// works before Start has run.
    /// </summary>
    private List<IMission>[] Missions = new List<IMission>[3];
    /// <summary>
    /// Current position inside each tier's list. It is used directly as a list index, so it must
    /// stay between 0 and the list's last index. It is loaded in OnEnable and written back to
    /// GameSaveManager by newMission.
    /// </summary>
    private int[] MissionIndex = new int[3];
    /// <summary>
    /// Per-tier latch that stops Update from queuing the completion message again on every frame
    /// while the same mission stays current; newMission clears it.
    /// </summary>
    private bool[] sentNotification = new bool[3];
    /// <summary>
    /// When true, Update skips polling and notifications for all three tiers. newMission sets it
    /// and only UpdateMissions clears it.
    /// </summary>
    private bool dontUpdate;

	private void Awake()
	{
        // Assigned in Awake rather than Start so that other scripts' Start methods, which Unity
        // runs after every Awake, can already use instance.
        instance = this;
        dontUpdate = false;
	}

	void Start () {
        // The lists must exist before any Add below; the loop bound comes from the array length,
        // 3.
        for (int i = 0; i < Missions.Length; i++)
        {
            Missions[i] = new List<IMission>();
        }

        #region OneStarMissions

        // Insertion order defines the index each mission has, and that index is what gets saved
        // and reloaded. Inserting, removing or reordering entries changes which mission a stored
        // MissionIndex value selects. Here index 0 is OneStarMission1 and index 11 is
        // OneStarMission12.
        Missions[0].Add(new OneStarMission1());
        Missions[0].Add(new OneStarMission2());
        Missions[0].Add(new OneStarMission3());
        Missions[0].Add(new OneStarMission4());
        Missions[0].Add(new OneStarMission5());
        Missions[0].Add(new OneStarMission6());
        Missions[0].Add(new OneStarMission7());
        Missions[0].Add(new OneStarMission8());
        Missions[0].Add(new OneStarMission9());
        Missions[0].Add(new OneStarMission10());
        Missions[0].Add(new OneStarMission11());
        Missions[0].Add(new OneStarMission12());
        // Placeholder at index 12, the last of 13 entries. Once a tier's index reaches it, the
        // tier shows the fixed "all complete" text, and the entry never reports completion.
        Missions[0].Add(new CompletedOneStarMissions());
        
        #endregion

        #region TwoStarMissions

        // Index 0 of tier 1 is TwoStarMission1; a saved index of 3 therefore resumes at
        // TwoStarMission4.
        Missions[1].Add(new TwoStarMission1());
        Missions[1].Add(new TwoStarMission2());
        Missions[1].Add(new TwoStarMission3());
        Missions[1].Add(new TwoStarMission4());
        Missions[1].Add(new TwoStarMission5());
        Missions[1].Add(new TwoStarMission6());
        Missions[1].Add(new TwoStarMission7());
        Missions[1].Add(new TwoStarMission8());
        Missions[1].Add(new TwoStarMission9());
        Missions[1].Add(new TwoStarMission10());
        Missions[1].Add(new TwoStarMission11());
        Missions[1].Add(new TwoStarMission12());
        Missions[1].Add(new TwoStarMission13());
        Missions[1].Add(new TwoStarMission14());
        Missions[1].Add(new TwoStarMission15());
        Missions[1].Add(new TwoStarMission16());
        Missions[1].Add(new TwoStarMission17());
        Missions[1].Add(new TwoStarMission18());
        // Placeholder at index 18, the last of 19 entries in tier 1.
        Missions[1].Add(new CompletedTwoStarMissions());

        #endregion

        #region ThreeStarMissions

        // Index 0 of tier 2 is ThreeStarMission1; a saved index of 16 resumes at
        // ThreeStarMission17.
        Missions[2].Add(new ThreeStarMission1());
        Missions[2].Add(new ThreeStarMission2());
        Missions[2].Add(new ThreeStarMission3());
        Missions[2].Add(new ThreeStarMission4());
        Missions[2].Add(new ThreeStarMission5());
        Missions[2].Add(new ThreeStarMission6());
        Missions[2].Add(new ThreeStarMission7());
        Missions[2].Add(new ThreeStarMission8());
        Missions[2].Add(new ThreeStarMission9());
        Missions[2].Add(new ThreeStarMission10());
        Missions[2].Add(new ThreeStarMission11());
        Missions[2].Add(new ThreeStarMission12());
        Missions[2].Add(new ThreeStarMission13());
        Missions[2].Add(new ThreeStarMission14());
        Missions[2].Add(new ThreeStarMission15());
        Missions[2].Add(new ThreeStarMission16());
        Missions[2].Add(new ThreeStarMission17());
        Missions[2].Add(new ThreeStarMission18());
        Missions[2].Add(new ThreeStarMission19());
        // Placeholder at index 19, the last of 20 entries in tier 2.
        Missions[2].Add(new CompletedThreeStarMissions());

        #endregion
	}

	/// <summary>
	/// Unity calls OnEnable after Awake and before Start the first time, and again each time the
	/// component is re-enabled. So the saved indexes are in place before Start builds the lists and
	/// before the first Update reads them.
	/// </summary>
	private void OnEnable()
	{
        // If GameSaveManager.instance is not yet set, or a read throws, the empty catch discards
        // the error. Tiers not yet read keep their previous values, which are 0 on first enable,
        // while tiers already read keep the new value.
        try
        {
            for (int i = 0; i < 3; i++)
            {
                // Copies the stored position for tier i; only GameSaveManager decides what value
                // it returns.
                MissionIndex[i] = GameSaveManager.instance.GetMissionIndex(i);
            }
        }
        catch
        {
        }
	}

    /// <summary>
    /// Polls once per frame. For each tier, the current mission re-evaluates its condition, and on
    /// the first frame it reports completion a single message is queued. For example, with
    /// MissionIndex[0] = 1, the frame on which OneStarMission2 sees 50 money queues the message and
    /// sets sentNotification[0], so later frames add nothing until newMission moves the tier on.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < 3; i++)
        {
            // dontUpdate is not changed inside the loop, so on any given frame either all three
            // tiers are polled or none are.
            if (!dontUpdate)
            {
                // Must run before the Completed check below, so a condition met this frame is
                // reported in the same frame. For placeholder entries this call does nothing.
                Missions[i][MissionIndex[i]].Update();
                if (!sentNotification[i])
                {
                    // Completion is read from the mission's latched flag, so a mission that
                    // completed earlier but was not yet notified (for example while polling was
                    // paused) is notified as soon as polling resumes.
                    if (Missions[i][MissionIndex[i]].Completed())
                    {
                        // One message per tier, so up to three can be queued in a single frame if
                        // several tiers complete together.
                        NotifierController.instance.stringBuffer.Enqueue("Mission Completed");
                        sentNotification[i] = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resumes the per-frame polling that newMission pauses. Until this is called, no mission
    /// updates and no completion message is queued for any tier.
    /// </summary>
    public void UpdateMissions()
    {
        dontUpdate = false;
    }

    /// <summary>
    /// Each accessor indexes straight into the tier list with the saved position, so star must be
    /// 0, 1 or 2, and Start must already have run. Otherwise the lookup throws
    /// (IndexOutOfRangeException for a bad star, NullReferenceException before Start).
    /// </summary>
    public string Title(int star)
    {
        return Missions[star][MissionIndex[star]].GetTitle();
    }

    /// <summary>
    /// Returns the first fixed text line of the tier's current mission.
    /// </summary>
    public string Line1(int star)
    {
        return Missions[star][MissionIndex[star]].GetLine1();
    }

    /// <summary>
    /// Returns the second fixed text line of the tier's current mission.
    /// </summary>
    public string Line2(int star)
    {
        return Missions[star][MissionIndex[star]].GetLine2();
    }

    /// <summary>
    /// Unlike the first two lines, this one is computed on each call by most missions: live
    /// progress such as "Current: 3", "Failed" for rule-based missions that were broken, or
    /// "Completed".
    /// </summary>
    public string Line3(int star)
    {
        return Missions[star][MissionIndex[star]].GetLine3();
    }

    /// <summary>
    /// Reflects the mission's latched flag, which only changes inside the controller's Update;
    /// while polling is paused this value does not move even if the game state would now satisfy
    /// the mission.
    /// </summary>
    public bool Completed(int star)
    {
        return Missions[star][MissionIndex[star]].Completed();
    }

    /// <summary>
    /// Moves a tier to its next mission without checking Completed itself. Example: MissionIndex[1]
    /// = 4 becomes 5, 5 is saved, and TwoStarMission6 becomes current with its own completed flag
    /// as it was left.
    /// </summary>
    public void newMission(int star)
    {
        // Cleared before advancing so the next mission can send its own message.
        sentNotification[star] = false;
        MissionIndex[star]++;
        // Persists immediately, so the new position survives a restart even if nothing else is
        // saved.
        GameSaveManager.instance.SetMissionIndex(star, MissionIndex[star]);
        // Pauses polling for all tiers, not just this one, until UpdateMissions is called.
        dontUpdate = true;
    }

    #region OneStarMissions

    /// <summary>
    /// Every mission class below follows this shape: four string fields hold the display text,
    /// completed starts false, Update sets it to true when a condition holds, and nothing in the
    /// class sets it back. Completion therefore stays latched for the life of the object. This one
    /// completes once Stats reports a sector of 2 or more.
    /// </summary>
    private class OneStarMission1 : IMission
    {
        private bool completed = false;
        private string title = "Distance I";
        private string line1 = "Get To";
        private string line2 = "Sector 2";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                // Concatenation turns the number into text: a sector of 1 yields "Current: 1".
                return line3 + Stats.instance.GetSector();
            }
            return "Completed";
        }
        public void Update()
        {
            // Using >= rather than == means a frame that jumps from sector 1 straight to 3 still
            // completes it.
            if (Stats.instance.GetSector() >= 2)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Completes when the money value from Stats reaches 50. At 49 GetLine3 reads "Current: 49"; on
    /// the next polled frame at 50 the flag latches and the text becomes "Completed".
    /// </summary>
    private class OneStarMission2 : IMission
    {
        private bool completed = false;
        private string title = "Collection I";
        private string line1 = "Collect 50 JP";
        private string line2 = "In One Play";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + Stats.instance.GetMoney();
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetMoney() >= 50)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Threshold of 10 on the count Stats.GetTotalEnemiesDestroyed returns. The "Total Destruction"
    /// missions later read a count with the same name from GameSaveManager instead, with an
    /// argument.
    /// </summary>
    private class OneStarMission3 : IMission 
    {
        private bool completed = false;
        private string title = "Destroy I";
        private string line1 = "Kill 10";
        private string line2 = "In One Play";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + Stats.instance.GetTotalEnemiesDestroyed();
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetTotalEnemiesDestroyed() >= 10)
            {
                completed = true;
            }
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Reads the play count from GameSaveManager rather than Stats and completes at 5 or more; with
    /// a count of 3, GetLine3 shows "Current: 3".
    /// </summary>
    private class OneStarMission4 : IMission
    {
        private bool completed = false;
        private string title = "Player";
        private string line1 = "Play";
        private string line2 = "5 Times";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetPlayCount();
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetPlayCount() >= 5)
            {
                completed = true;
            }
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Same test as OneStarMission2 with a threshold of 100. Because the flag latches, a money
    /// value that reaches 100 and later drops still leaves this completed.
    /// </summary>
    private class OneStarMission5 : IMission
    {
        private bool completed = false;
        private string title = "Collection II";
        private string line1 = "Collect 100 JP";
        private string line2 = "In One Play";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + Stats.instance.GetMoney();
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetMoney() >= 100)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Rule-based mission: it completes only on a polled frame where the sector is 2 or more and
    /// Stats.DidTakeUpgrade is false.
    /// </summary>
    private class OneStarMission6 : IMission
    {
        private bool completed = false;
        private string title = "No Power-Up I";
        private string line1 = "Get To Sector 2";
        private string line2 = "W/O a Power-Up";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            // Three outcomes: completed gives "Completed"; not completed with an upgrade taken
            // gives "Failed"; otherwise the current sector. "Failed" is only display text, since
            // no field records it; Update completes the mission later if a frame shows sector 2 or
            // more while DidTakeUpgrade returns false.
            if (!completed)
            {
                if (!Stats.instance.DidTakeUpgrade())
                    return line3 + Stats.instance.GetSector();
                return "Failed";
            }
            return "Completed";
        }
        public void Update()
        {
            // Both values are checked in the same frame: sector 2 with no upgrade completes,
            // sector 2 after an upgrade does not. A later upgrade does not undo a completion
            // already latched.
            if (Stats.instance.GetSector() >= 2 && !Stats.instance.DidTakeUpgrade())
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Counts utility uses through GameSaveManager, threshold 5; at 4 GetLine3 reads "Current: 4".
    /// </summary>
    private class OneStarMission7 : IMission
    {
        private bool completed = false;
        private string title = "Utilizer";
        private string line1 = "Use";
        private string line2 = "5 Utilities";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetUtilitiesUsed();
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetUtilitiesUsed() >= 5)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Only the current mission of a tier is polled. So reaching sector 3 while OneStarMission1 is
    /// current completes only that mission; this one needs a polled frame at sector 3 or more after
    /// it has become current.
    /// </summary>
    private class OneStarMission8 : IMission
    {
        private bool completed = false;
        private string title = "Distance II";
        private string line1 = "Get To";
        private string line2 = "Sector 3";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + Stats.instance.GetSector();
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetSector() >= 3)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Same rule shape as OneStarMission6, with the health pickup check: sector 2 or more while
    /// Stats.DidTakeHealth is false.
    /// </summary>
    private class OneStarMission9 : IMission
    {
        private bool completed = false;
        private string title = "No Health I";
        private string line1 = "Get To Sector 2";
        private string line2 = "W/O Health Pickup";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                // Shows "Failed" as soon as DidTakeHealth returns true, but only while the mission
                // is not already completed.
                if (!Stats.instance.DidTakeHealth())
                    return line3 + Stats.instance.GetSector();
                return "Failed";
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetSector() >= 2 && !Stats.instance.DidTakeHealth())
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Threshold of 20 on the Stats kill count; at 19 it is still open, at 20 the next polled frame
    /// latches it.
    /// </summary>
    private class OneStarMission10 : IMission
    {
        private bool completed = false;
        private string title = "Destroy II";
        private string line1 = "Kill 20";
        private string line2 = "In One Play";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + Stats.instance.GetTotalEnemiesDestroyed();
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetTotalEnemiesDestroyed() >= 20)
            {
                completed = true;
            }
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Completes when GameSaveManager.GetMoneySpent(0) reaches 5000. The argument 0 is this tier's
    /// index in Missions, just as the later Big Spender missions pass 1 and 2 from tiers 1 and 2.
    /// </summary>
    private class OneStarMission11 : IMission
    {
        private bool completed = false;
        private string title = "Big Spender I";
        private string line1 = "Use 5000 JP";
        private string line2 = "In the Store";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                // The progress text shows the raw spent value, e.g. "Current: 1200", and can
                // exceed the 5000 target only on a frame before Update latches completion.
                return line3 + GameSaveManager.instance.GetMoneySpent(0);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetMoneySpent(0) >= 5000)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Damage variant of the sector-2 rule missions: sector 2 or more while Stats.DidTakeDamage is
    /// false.
    /// </summary>
    private class OneStarMission12 : IMission
    {
        private bool completed = false;
        private string title = "No Damage I";
        private string line1 = "Get To Sector 2";
        private string line2 = "W/O Damage";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                if (!Stats.instance.DidTakeDamage())
                    return line3 + Stats.instance.GetSector();
                return "Failed";
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetSector() >= 2 && !Stats.instance.DidTakeDamage())
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// End-of-tier placeholder. completed is never assigned after its initializer and Update is
    /// empty, so Completed() returns false, the controller never queues a message for it, and
    /// GetLine3 returns fixed text instead of progress.
    /// </summary>
    private class CompletedOneStarMissions : IMission
    {
        private bool completed = false;
        private string title = "COMPLETE";
        private string line1 = "ALL One Star";
        private string line2 = "Missions";
        private string line3 = "Complete";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            return line3;
        }
        public void Update()
        {
            
        }

        public bool Completed()
        {
            return completed;
        }
    }

    #endregion

    #region TwoStarMissions

    /// <summary>
    /// Completes when Stats.GetTotalDistance(1) reaches 1000; 999 leaves it open with "Current:
    /// 999", and 1000 latches it. The argument 1 matches this tier's index.
    /// </summary>
    private class TwoStarMission1 : IMission
    {
        private bool completed = false;
        private string title = "Navigator I";
        private string line1 = "Travel";
        private string line2 = "1,000 Meters";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + Stats.instance.GetTotalDistance(1);
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetTotalDistance(1) >= 1000)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Kill threshold of 40 on the Stats count, double that of OneStarMission10.
    /// </summary>
    private class TwoStarMission2 : IMission
    {
        private bool completed = false;
        private string title = "Destroy III";
        private string line1 = "Kill 40";
        private string line2 = "In One Play";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + Stats.instance.GetTotalEnemiesDestroyed();
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetTotalEnemiesDestroyed() >= 40)
            {
                completed = true;
            }
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Sector test with a threshold of 5; a run that passes sector 5 while this mission is current
    /// completes it on that frame.
    /// </summary>
    private class TwoStarMission3 : IMission
    {
        private bool completed = false;
        private string title = "Distance III";
        private string line1 = "Get To";
        private string line2 = "Sector 5";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + Stats.instance.GetSector();
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetSector() >= 5)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Completes when GameSaveManager.GetEnemiesDestroy(1, Enemy.Turret) reaches 50; GetLine3 shows
    /// the same call's value until then.
    /// </summary>
    private class TwoStarMission4 : IMission
    {
        private bool completed = false;
        private string title = "S-Killer I";
        private string line1 = "Destroy 50";
        private string line2 = "Spries";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetEnemiesDestroy(1, Enemy.Turret);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetEnemiesDestroy(1, Enemy.Turret) >= 50)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Upgrade rule mission with a sector target of 3: sector 3 without an upgrade completes,
    /// sector 3 after one does not.
    /// </summary>
    private class TwoStarMission5 : IMission
    {
        private bool completed = false;
        private string title = "No Power-Up II";
        private string line1 = "Get To Sector 3";
        private string line2 = "W/O a Power-Up";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                if (!Stats.instance.DidTakeUpgrade())
                    return line3 + Stats.instance.GetSector();
                return "Failed";
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetSector() >= 3 && !Stats.instance.DidTakeUpgrade())
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Counts Enemy.FlyTrap through GameSaveManager with first argument 1, completing at 50.
    /// </summary>
    private class TwoStarMission6 : IMission
    {
        private bool completed = false;
        private string title = "AL-Killer I";
        private string line1 = "Destroy 50";
        private string line2 = "Aldrovandas";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetEnemiesDestroy(1, Enemy.FlyTrap);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetEnemiesDestroy(1, Enemy.FlyTrap) >= 50)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Money threshold of 200 on the Stats value; at 150 GetLine3 reads "Current: 150".
    /// </summary>
    private class TwoStarMission7 : IMission
    {
        private bool completed = false;
        private string title = "Collection III";
        private string line1 = "Collect 200 JP";
        private string line2 = "In One Play";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + Stats.instance.GetMoney();
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetMoney() >= 200)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Reads GetMoneySpent(1), the tier-1 counterpart of the 0 used in OneStarMission11, completing
    /// at 10000.
    /// </summary>
    private class TwoStarMission8 : IMission 
    {
        private bool completed = false;
        private string title = "Big Spender II";
        private string line1 = "Use 10,000 JP";
        private string line2 = "In the Store";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetMoneySpent(1);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetMoneySpent(1) >= 10000)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Counts Enemy.Kamakazi with first argument 1, completing at 50.
    /// </summary>
    private class TwoStarMission9 : IMission
    {
        private bool completed = false;
        private string title = "K-Killer II";
        private string line1 = "Kill 50";
        private string line2 = "Kamakai";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetEnemiesDestroy(1, Enemy.Kamakazi);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetEnemiesDestroy(1, Enemy.Kamakazi) >= 50)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Same distance read as TwoStarMission1, with a threshold ten times higher: 10000.
    /// </summary>
    private class TwoStarMission10 : IMission
    {
        private bool completed = false;
        private string title = "Navigator II";
        private string line1 = "Travel";
        private string line2 = "10,000 Meters";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + Stats.instance.GetTotalDistance(1);
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetTotalDistance(1) >= 10000)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Counts Enemy.Arbalest with first argument 1, completing at 50.
    /// </summary>
    private class TwoStarMission11 : IMission
    {
        private bool completed = false;
        private string title = "AR-Killer II";
        private string line1 = "Destroy 50";
        private string line2 = "Arbalests";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetEnemiesDestroy(1, Enemy.Arbalest);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetEnemiesDestroy(1, Enemy.Arbalest) >= 50)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Health rule mission with a sector target of 3; the "Failed" text appears once DidTakeHealth
    /// returns true while the mission is still open.
    /// </summary>
    private class TwoStarMission12 : IMission
    {
        private bool completed = false;
        private string title = "No Health II";
        private string line1 = "Get To Sector 3";
        private string line2 = "W/O Health Pickup";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                if (!Stats.instance.DidTakeHealth())
                    return line3 + Stats.instance.GetSector();
                return "Failed";
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetSector() >= 3 && !Stats.instance.DidTakeHealth())
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Completes when GameSaveManager.GetTotalAstroidsDestroyed(1) reaches 1000.
    /// </summary>
    private class TwoStarMission13 : IMission
    {
        private bool completed = false;
        private string title = "Astroid Killer I";
        private string line1 = "Destroy 1000";
        private string line2 = "Astroids";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetTotalAstroidsDestroyed(1);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetTotalAstroidsDestroyed(1) >= 1000)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Lower threshold than the other tier-1 enemy counts: 25 Enemy.Gyre destructions.
    /// </summary>
    private class TwoStarMission14 : IMission
    {
        private bool completed = false;
        private string title = "G-Killer I";
        private string line1 = "Destroy 25";
        private string line2 = "Gyres";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetEnemiesDestroy(1, Enemy.Gyre);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetEnemiesDestroy(1, Enemy.Gyre) >= 25)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// The displayed heading is split across title and line1, so the target text sits in line2.
    /// Completes when GameSaveManager.GetTotalEnemiesDestroyed(1) reaches 100.
    /// </summary>
    private class TwoStarMission15 : IMission
    {
        private bool completed = false;
        private string title = "Total";
        private string line1 = "Destruction I";
        private string line2 = "Kill 100";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetTotalEnemiesDestroyed(1);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetTotalEnemiesDestroyed(1) >= 100)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Update tests for a sector equal to 2, not 2 or more. Sector 2 with 0 kills completes it;
    /// sector 3 with 0 kills does not.
    /// </summary>
    private class TwoStarMission16 : IMission
    {
        private bool completed = false;
        private string title = "No Kill I";
        private string line1 = "Get to Sector 2";
        private string line2 = "W/O Killing";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                // A single kill flips the display to "Failed", because the check is below 1.
                if (Stats.instance.GetTotalEnemiesDestroyed() < 1)
                    return line3 + Stats.instance.GetSector();
                return "Failed";
            }
            return "Completed";
        }
        public void Update()
        {
            // Both conditions come from Stats in the same frame, so one counted kill before
            // reaching sector 2 blocks completion on that frame.
            if (Stats.instance.GetSector() == 2 && Stats.instance.GetTotalEnemiesDestroyed() < 1)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Counts Enemy.TwinHead with first argument 1, completing at 25.
    /// </summary>
    private class TwoStarMission17 : IMission
    {
        private bool completed = false;
        private string title = "P-Killer I";
        private string line1 = "Destroy 25";
        private string line2 = "Polycephalies";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetEnemiesDestroy(1, Enemy.TwinHead);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetEnemiesDestroy(1, Enemy.TwinHead) >= 25)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Damage rule mission with a sector target of 3. Sector 3 with DidTakeDamage false completes
    /// it; any frame where DidTakeDamage is true leaves it open and shows "Failed".
    /// </summary>
    private class TwoStarMission18 : IMission
    {
        private bool completed = false;
        private string title = "No Damage II";
        private string line1 = "Get To Sector 3";
        private string line2 = "W/O Damage";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                if (!Stats.instance.DidTakeDamage())
                    return line3 + Stats.instance.GetSector();
                return "Failed";
            }
            return "Completed";
        }
        public void Update()
        {
            if (!Stats.instance.DidTakeDamage() && Stats.instance.GetSector() >= 3)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// No progress number: line2 and line3 together form fixed text. Completes when
    /// Stats.BossFightNoDamage(Enemy.DragonSnake) returns true on a frame where this object's
    /// Update runs.
    /// </summary>
    private class TwoStarMission19 : IMission
    {
        private bool completed = false;
        private string title = "Boss Master I";
        private string line1 = "Kill Xenodermus";
        private string line2 = "W/O Taking";
        private string line3 = "Damage";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            return line3;
        }
        public void Update()
        {
            if (Stats.instance.BossFightNoDamage(Enemy.DragonSnake))
            {
                completed = true;
            }
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Tier-1 placeholder with the same behavior as CompletedOneStarMissions: Completed() stays
    /// false and the text is fixed.
    /// </summary>
    private class CompletedTwoStarMissions : IMission
    {
        private bool completed = false;
        private string title = "Complete";
        private string line1 = "ALL Two Star";
        private string line2 = "Missions";
        private string line3 = "Complete";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            return line3;
        }
        public void Update()
        {

        }

        public bool Completed()
        {
            return completed;
        }
    }

    #endregion

    #region ThreeStarMissions

    /// <summary>
    /// Same heading split as TwoStarMission15, reading GetTotalEnemiesDestroyed(2) with a threshold
    /// of 300.
    /// </summary>
    private class ThreeStarMission1 : IMission
    {
        private bool completed = false;
        private string title = "Total";
        private string line1 = "Destruction II";
        private string line2 = "Kill 300";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetTotalEnemiesDestroyed(2);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetTotalEnemiesDestroyed(2) >= 300)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Sector threshold of 8, the highest sector target among the missions here.
    /// </summary>
    private class ThreeStarMission2 : IMission
    {
        private bool completed = false;
        private string title = "Distance III";
        private string line1 = "Get To";
        private string line2 = "Sector 8";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + Stats.instance.GetSector();
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetSector() >= 8)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Counts Enemy.Kamakazi with first argument 2, completing at 100.
    /// </summary>
    private class ThreeStarMission3 : IMission
    {
        private bool completed = false;
        private string title = "K-Killer II";
        private string line1 = "Kill 100";
        private string line2 = "Kamakai";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetEnemiesDestroy(2, Enemy.Kamakazi);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetEnemiesDestroy(2, Enemy.Kamakazi) >= 100)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Money threshold of 400 on the Stats value.
    /// </summary>
    private class ThreeStarMission4 : IMission
    {
        private bool completed = false;
        private string title = "Collection IV";
        private string line1 = "Collect 400 JP";
        private string line2 = "In One Play";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + Stats.instance.GetMoney();
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetMoney() >= 400)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Counts Enemy.Arbalest with first argument 2, completing at 100.
    /// </summary>
    private class ThreeStarMission5 : IMission
    {
        private bool completed = false;
        private string title = "AR-Killer II";
        private string line1 = "Destroy 100";
        private string line2 = "Arbalests";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetEnemiesDestroy(2, Enemy.Arbalest);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetEnemiesDestroy(2, Enemy.Arbalest) >= 100)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Reads GetMoneySpent(2), completing at 50000.
    /// </summary>
    private class ThreeStarMission6 : IMission
    {
        private bool completed = false;
        private string title = "Big Spender III";
        private string line1 = "Use 50,000 JP";
        private string line2 = "In the Store";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetMoneySpent(2);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetMoneySpent(2) >= 50000)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Kill threshold of 80 on the Stats count; at 79, GetLine3 reads "Current: 79".
    /// </summary>
    private class ThreeStarMission7 : IMission
    {
        private bool completed = false;
        private string title = "Destroy IV";
        private string line1 = "Kill 80";
        private string line2 = "In One Play";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + Stats.instance.GetTotalEnemiesDestroyed();
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetTotalEnemiesDestroyed() >= 80)
            {
                completed = true;
            }
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Counts Enemy.Turret with first argument 2, completing at 100.
    /// </summary>
    private class ThreeStarMission8 : IMission
    {
        private bool completed = false;
        private string title = "S-Killer II";
        private string line1 = "Destroy 100";
        private string line2 = "Spires";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetEnemiesDestroy(2, Enemy.Turret);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetEnemiesDestroy(2, Enemy.Turret) >= 100)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Reads GetTotalAstroidsDestroyed(2), completing at 10000.
    /// </summary>
    private class ThreeStarMission9 : IMission
    {
        private bool completed = false;
        private string title = "Astroid Killer II";
        private string line1 = "Destroy 10,000";
        private string line2 = "Astroids";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetTotalAstroidsDestroyed(2);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetTotalAstroidsDestroyed(2) >= 10000)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Upgrade rule mission with a sector target of 5: the run must reach sector 5 with
    /// DidTakeUpgrade still false.
    /// </summary>
    private class ThreeStarMission10 : IMission
    {
        private bool completed = false;
        private string title = "No Power-Up III";
        private string line1 = "Get To Sector 5";
        private string line2 = "W/O a Power-Up";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                if (!Stats.instance.DidTakeUpgrade())
                    return line3 + Stats.instance.GetSector();
                return "Failed";
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetSector() >= 5 && !Stats.instance.DidTakeUpgrade())
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Counts Enemy.FlyTrap with first argument 2, completing at 100.
    /// </summary>
    private class ThreeStarMission11 : IMission
    {
        private bool completed = false;
        private string title = "AL-Killer II";
        private string line1 = "Destroy 100";
        private string line2 = "Aldrovandas";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetEnemiesDestroy(2, Enemy.FlyTrap);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetEnemiesDestroy(2, Enemy.FlyTrap) >= 100)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Health rule mission with a sector target of 5.
    /// </summary>
    private class ThreeStarMission12 : IMission
    {
        private bool completed = false;
        private string title = "No Health III";
        private string line1 = "Get To Sector 5";
        private string line2 = "W/O Health Pickup";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                if (!Stats.instance.DidTakeHealth())
                    return line3 + Stats.instance.GetSector();
                return "Failed";
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetSector() >= 5 && !Stats.instance.DidTakeHealth())
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Counts Enemy.Gyre with first argument 2, completing at 50.
    /// </summary>
    private class ThreeStarMission13 : IMission
    {
        private bool completed = false;
        private string title = "G-Killer II";
        private string line1 = "Destroy 50";
        private string line2 = "Gyres";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetEnemiesDestroy(2, Enemy.Gyre);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetEnemiesDestroy(2, Enemy.Gyre) >= 50)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Reads Stats.GetTotalDistance(2) rather than the 1 used by the tier-1 distance missions,
    /// completing at 100000.
    /// </summary>
    private class ThreeStarMission14 : IMission
    {
        private bool completed = false;
        private string title = "Navigator II";
        private string line1 = "Travel";
        private string line2 = "100,000 Meters";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + Stats.instance.GetTotalDistance(2);
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetTotalDistance(2) >= 100000)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Counts Enemy.TwinHead with first argument 2, completing at 50.
    /// </summary>
    private class ThreeStarMission15 : IMission
    {
        private bool completed = false;
        private string title = "P-Killer II";
        private string line1 = "Destroy 50";
        private string line2 = "Polycephalies";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                return line3 + GameSaveManager.instance.GetEnemiesDestroy(2, Enemy.TwinHead);
            }
            return "Completed";
        }
        public void Update()
        {
            if (GameSaveManager.instance.GetEnemiesDestroy(2, Enemy.TwinHead) >= 50)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// No-kill rule mission with a sector target of 3, tested as 3 or more, unlike the exact test
    /// in TwoStarMission16.
    /// </summary>
    private class ThreeStarMission16 : IMission
    {
        private bool completed = false;
        private string title = "No Kill II";
        private string line1 = "Get to Sector 3";
        private string line2 = "W/O Killing";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                if (Stats.instance.GetTotalEnemiesDestroyed() < 1)
                    return line3 + Stats.instance.GetSector();
                return "Failed";
            }
            return "Completed";
        }
        public void Update()
        {
            // Sector 4 with no kills completes it. The kill test here is == 0, while GetLine3
            // tests < 1.
            if (Stats.instance.GetSector() >= 3 && Stats.instance.GetTotalEnemiesDestroyed() == 0)
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Progress is the sum of two enemy counts, read with first argument 2.
    /// </summary>
    private class ThreeStarMission17 : IMission
    {
        private bool completed = false;
        private string title = "Boss Killer";
        private string line1 = "Kill 10 Bosses";
        private string line2 = "All Time";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                // Recomputed on each call rather than stored: 4 Enemy.BreathingGuy plus 3
                // Enemy.DragonSnake gives "Current: 7".
                int enemiesKilled = GameSaveManager.instance.GetEnemiesDestroy(2, Enemy.BreathingGuy) + GameSaveManager.instance.GetEnemiesDestroy(2, Enemy.DragonSnake);
                return line3 + enemiesKilled;
            }
            return "Completed";
        }
        public void Update()
        {
            // Same sum as in GetLine3, so the shown number and the completion test agree: 4 plus 6
            // gives 10, which latches completion.
            int enemiesKilled = GameSaveManager.instance.GetEnemiesDestroy(2, Enemy.BreathingGuy) + GameSaveManager.instance.GetEnemiesDestroy(2, Enemy.DragonSnake);
            if (enemiesKilled >= 10)
            {
                completed = true;
            }
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Damage rule mission with a sector target of 5.
    /// </summary>
    private class ThreeStarMission18 : IMission
    {
        private bool completed = false;
        private string title = "No Damage III";
        private string line1 = "Get To Sector 5";
        private string line2 = "W/O Damage";
        private string line3 = "Current: ";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            if (!completed)
            {
                if (!Stats.instance.DidTakeDamage())
                    return line3 + Stats.instance.GetSector();
                return "Failed";
            }
            return "Completed";
        }
        public void Update()
        {
            if (Stats.instance.GetSector() >= 5 && !Stats.instance.DidTakeDamage())
                completed = true;
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Fixed-text boss mission, completing when Stats.BossFightNoDamage(Enemy.BreathingGuy) returns
    /// true on a polled frame.
    /// </summary>
    private class ThreeStarMission19 : IMission
    {
        private bool completed = false;
        private string title = "Boss Master II";
        private string line1 = "Kill Invecklad";
        private string line2 = "W/O Taking";
        private string line3 = "Damage";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            return line3;
        }
        public void Update()
        {
            if (Stats.instance.BossFightNoDamage(Enemy.BreathingGuy))
            {
                completed = true;
            }
        }

        public bool Completed()
        {
            return completed;
        }
    }

    /// <summary>
    /// Tier-2 placeholder, the final entry of Missions[2]; like the other placeholders, it never
    /// reports completion.
    /// </summary>
    private class CompletedThreeStarMissions : IMission
    {
        private bool completed = false;
        private string title = "Complete";
        private string line1 = "ALL Three Star";
        private string line2 = "Missions";
        private string line3 = "Complete";

        public string GetTitle()
        {
            return title;
        }
        public string GetLine1()
        {
            return line1;
        }
        public string GetLine2()
        {
            return line2;
        }
        public string GetLine3()
        {
            return line3;
        }
        public void Update()
        {

        }

        public bool Completed()
        {
            return completed;
        }
    }

    #endregion

    /// <summary>
    /// Contract the controller relies on: four text getters for display, Update for per-frame
    /// polling, and Completed for the latched result. Private and nested, so only this controller
    /// can create or hold missions.
    /// </summary>
    private interface IMission
    {
        string GetTitle();
        string GetLine1();
        string GetLine2();
        /// <summary>
        /// Besides showing progress, this getter is where rule-based missions display "Failed".
        /// </summary>
        string GetLine3();
        /// <summary>
        /// Called by the controller once per frame, only for the current mission of each tier, and
        /// only while polling is not paused.
        /// </summary>
        void Update();
        /// <summary>
        /// The controller reads this after Update on each polled frame, and through the public
        /// Completed accessor.
        /// </summary>
        bool Completed();
    }
}
