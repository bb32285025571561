/*
 * Fills grid boxes with content as they are generated: spawnGridBox samples Perlin noise over a
 * box to place big, medium and small asteroids and to collect open positions, and for boxes
 * outside the central area hands those positions to spawningHardCodeTest. That method first places
 * health and money junk through SpawnAlways, then picks one of three ISector variants for the
 * current sector (sector modulo 8 chooses the group, the entry in sectorsRandom for that sector
 * number chooses the variant) and lets it call SpawnBasedOnFrequence for its enemies and
 * power-ups. SpawnBasedOnFrequence keeps a running rate and a spawn flag per prefab name in two
 * dictionaries that persist across boxes and sectors, so fractional rates add up over several
 * boxes. The nested sector classes reach the spawner only through the static instance, so Awake
 * must run before any box is spawned, and Start must have filled sectorsRandom and found
 * GridController and Stats on the same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NormalSpawnScript : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the most recently awakened spawner; every ISector.SetSector calls back
    /// through it, so the sector classes act on whichever spawner last ran Awake.
    /// </summary>
    public static NormalSpawnScript instance = null;

    /// <summary>
    /// Found on this GameObject in Start; supplies tileSize for both noise passes and maps world
    /// positions to grid cells for the bounds check on each candidate position.
    /// </summary>
    private GridController gridController;
    /// <summary>
    /// Also read from this GameObject in Start; GetSector drives both the variant choice and the
    /// enemy multiplier in spawningHardCodeTest.
    /// </summary>
    private Stats stats;
    /// <summary>
    /// Random shift of up to 100 units added to every noise sample, picked once in Start, so
    /// layouts differ between runs while all boxes of one run share the same shift.
    /// </summary>
    private Vector2 offset;

    public GameObject testSquare;
    public GameObject noiseTest;
    public GameObject testBall;
    /// <summary>
    /// Asteroid prefab pools; only the name of a randomly chosen element is stored in the grid box,
    /// so each array must hold at least one prefab.
    /// </summary>
    public GameObject[] SmallAstroids;
    public GameObject[] MedAstroids;
    public GameObject[] BigAstroids;
    public GameObject[] powerUp;
    /// <summary>
    /// Pool used when SpawnBasedOnFrequence is called with the name IncreaseHealth; a random
    /// element's name is stored instead of that name.
    /// </summary>
    public GameObject[] junk;
    /// <summary>
    /// Pool used when SpawnBasedOnFrequence is called with the name JunkMoney, picked the same way
    /// as junk.
    /// </summary>
    public GameObject[] junkMoney;

    public GameObject[] objectsToSpawn;

    public float[] objectsToSpawnFrequency;

    

    private ISector[] sectorArray = new ISector[8];

    /// <summary>
    /// Three variants per sector group, filled in Awake as A, B and C at indices 0, 1 and 2, which
    /// match the values Random.Range(0, 3) can put in sectorsRandom.
    /// </summary>
    private ISector[] sector0Array = new ISector[3];
    private ISector[] sector1Array = new ISector[3];
    private ISector[] sector2Array = new ISector[3];
    private ISector[] sector3Array = new ISector[3];
    private ISector[] sector4Array = new ISector[3];
    private ISector[] sector5Array = new ISector[3];
    private ISector[] sector6Array = new ISector[3];
    private ISector[] sector7Array = new ISector[3];

    

    /// <summary>
    /// Scratch holder for the latest Random.Range(0, 3) pick before it is appended to
    /// sectorsRandom.
    /// </summary>
    private int randomSector;
    /// <summary>
    /// Running rate per prefab name, raised by each SpawnBasedOnFrequence call and lowered or
    /// cleared after placements; names used by several sectors, such as Turret, share one entry, so
    /// a leftover rate carries from one sector into the next.
    /// </summary>
    private Dictionary<string, float> currentFrequencey = new Dictionary<string, float>();
    /// <summary>
    /// Per prefab name, whether another object may still be placed; it turns false on each
    /// placement and back to true once the running rate is paid off, which acts as a cooldown
    /// across boxes.
    /// </summary>
    private Dictionary<string, bool> spawn = new Dictionary<string, bool>();

    /// <summary>
    /// Contract for one sector variant: multipliers are stored first, then SetSector places its
    /// enemies and power-ups into the shared list of open positions through
    /// instance.SpawnBasedOnFrequence.
    /// </summary>
    private interface ISector
    {
        /// <summary>
        /// Stored by every variant, but SetSector in every variant passes the power-up rates
        /// unscaled.
        /// </summary>
        void SetPowerUpFrequency(float powerUpFrequencyMultiplier);

        /// <summary>
        /// spawningHardCodeTest passes counter here before every SetSector call; the group 3 and
        /// group 6 variants and Sector0C leave this empty because they spawn no enemies.
        /// </summary>
        void SetEnemyFrequency(float enemyFrequencyMultiplier);


        /// <summary>
        /// Consumes emptySpaces: every placement removes a position, so names requested earlier in
        /// SetSector get first pick and later ones may find the list shorter or empty.
        /// </summary>
        void SetSector(List<Vector2> emptySpaces, GridBox gridBox);


    }

    //--------------Sector 1-------------
    private class Sector1A : ISector
    {
        /// <summary>
        /// Group 1, variant A: Turret and FlyTrap scaled by the enemy multiplier plus two
        /// power-ups. With counter at 1 the Turret adds 0.5 per box, so it is blocked for a box
        /// after each hit and places roughly at most one Turret every two boxes.
        /// </summary>
        private string powerUp1 = "doubleshotpowerup";
        private string powerUp2 = "ballnchainepowerup";
        
        private string enemy1 = "Turret";
        private string enemy2 = "FlyTrap";

        /// <summary>
        /// A rate of 0.05 needs twenty boxes to build the running rate up to 1, the point at which
        /// a placement becomes certain when open positions exist.
        /// </summary>
        private float powerUp1Frequency = 0.05f;
        private float powerUp2Frequency = 0.05f;
        private float powerUpFrequencyMultiplier = 1f;

        /// <summary>
        /// Base enemy rates; SetSector multiplies them by enemyFrequencyMultiplier, e.g. 0.25 × 2 =
        /// 0.5 for the FlyTrap once counter is 2.
        /// </summary>
        private float enemy1Frequency = 0.5f;
        private float enemy2Frequency = 0.25f;
        private float enemyFrequencyMultiplier = 1f;

        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }

        /// <summary>
        /// Enemies are requested before power-ups, so they claim open positions first.
        /// </summary>
        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy2Frequency * enemyFrequencyMultiplier, enemy2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
        }
    }

    /// <summary>
    /// Group 1, variant B: Kamakazi is the frequent enemy at 0.5 and Turret the rarer one at 0.25;
    /// with counter 1 the four calls add 0.5, 0.25, 0.05 and 0.05 to their running rates per box.
    /// </summary>
    private class Sector1B : ISector
    {
        private string powerUp1 = "everlastpowerup";
        private string powerUp2 = "ballnchainepowerup";

        private string enemy1 = "Kamakazi";
        private string enemy2 = "Turret";

        private float powerUp1Frequency = 0.05f;
        private float powerUp2Frequency = 0.05f;
        private float powerUpFrequencyMultiplier = 1f;

        private float enemy1Frequency = 0.5f;
        private float enemy2Frequency = 0.25f;
        private float enemyFrequencyMultiplier = 1f;

        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }

        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy2Frequency * enemyFrequencyMultiplier, enemy2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);

        }
    }

    /// <summary>
    /// Group 1, variant C: Kamakazi and FlyTrap at 0.5 and 0.25 before scaling, with the double
    /// shot and rammer power-ups at 0.05 each; at counter 3 the Kamakazi adds 1.5 per box.
    /// </summary>
    private class Sector1C : ISector
    {
        private string powerUp1 = "doubleshotpowerup";
        private string powerUp2 = "RammerPowerup";
        
        private string enemy1 = "Kamakazi";
        private string enemy2 = "FlyTrap";
        

        private float powerUp1Frequency = 0.05f;
        private float powerUp2Frequency = 0.05f;
        
        private float powerUpFrequencyMultiplier = 1f;

        private float enemy1Frequency = 0.5f;
        private float enemy2Frequency = 0.25f;
        
        private float enemyFrequencyMultiplier = 1f;

        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }

        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy2Frequency * enemyFrequencyMultiplier, enemy2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
        }
    }

    //--------------Sector 2-------------
    private class Sector2A : ISector
    {
        /// <summary>
        /// Group 2, variant A: Kamakazi at 0.5 and Arbalest at 0.25 before scaling; the Arbalest
        /// needs four boxes at counter 1 to reach a running rate of 1.
        /// </summary>
        private string powerUp1 = "doubleshotpowerup";
        private string powerUp2 = "RammerPowerup";

        private string enemy1 = "Kamakazi";
        private string enemy2 = "Arbalest";

        private float powerUp1Frequency = 0.05f;
        private float powerUp2Frequency = 0.05f;
        private float powerUpFrequencyMultiplier = 1f;

        private float enemy1Frequency = 0.5f;
        private float enemy2Frequency = 0.25f;
        private float enemyFrequencyMultiplier = 1f;

        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }


        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy2Frequency * enemyFrequencyMultiplier, enemy2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
        }
    }

    /// <summary>
    /// Group 2, variant B shifts weight toward the first enemy: 0.6 and 0.15 instead of 0.5 and
    /// 0.25, so the Kamakazi rate passes 1 on the second box at counter 1 (0.6 + 0.6 = 1.2).
    /// </summary>
    private class Sector2B : ISector
    {
        private string powerUp1 = "doubleshotpowerup";
        private string powerUp2 = "everlastpowerup";

        private string enemy1 = "Kamakazi";
        private string enemy2 = "TwinHead";

        private float powerUp1Frequency = 0.05f;
        private float powerUp2Frequency = 0.05f;
        private float powerUpFrequencyMultiplier = 1f;

        private float enemy1Frequency = .6f;
        private float enemy2Frequency = .15f;
        private float enemyFrequencyMultiplier = 1f;

        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }

        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy2Frequency * enemyFrequencyMultiplier, enemy2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
        }
    }

    /// <summary>
    /// Group 2, variant C: same 0.6 and 0.15 split as Sector2B with Gyre as the rare enemy and the
    /// everlast and stealth power-ups at 0.05.
    /// </summary>
    private class Sector2C : ISector
    {
        private string powerUp1 = "everlastpowerup";
        private string powerUp2 = "stealthpowerup";

        private string enemy1 = "Kamakazi";
        private string enemy2 = "Gyre";

        private float powerUp1Frequency = 0.05f;
        private float powerUp2Frequency = 0.05f;
        private float powerUpFrequencyMultiplier = 1f;

        private float enemy1Frequency = .6f;
        private float enemy2Frequency = .15f;
        private float enemyFrequencyMultiplier = 1f;

        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }

        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy2Frequency * enemyFrequencyMultiplier, enemy2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
        }
    }

    //--------------Sector 3-------------
    private class Sector3A : ISector
    {
        /// <summary>
        /// Group 3 variants spawn power-ups only; SetEnemyFrequency is empty, so the counter passed
        /// by spawningHardCodeTest has no effect here.
        /// </summary>
        private string powerUp1 = "everlastpowerup";
        private string powerUp2 = "doubleshotpowerup";

        private float powerUp1Frequency = 0.05f;
        private float powerUp2Frequency = 0.05f;
        private float powerUpFrequencyMultiplier = 1f;



        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            
        }


        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
        }
    }

    /// <summary>
    /// Doubles the second power-up to 0.1, so its running rate reaches 1 in ten boxes instead of
    /// twenty.
    /// </summary>
    private class Sector3B : ISector
    {
        private string powerUp1 = "everlastpowerup";
        private string powerUp2 = "doubleshotpowerup";

        private float powerUp1Frequency = 0.05f;
        private float powerUp2Frequency = 0.1f;
        private float powerUpFrequencyMultiplier = 1f;



        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {

        }


        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {

            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
        }
    }

    /// <summary>
    /// Same names as Sector3B with the 0.1 rate moved to the first power-up.
    /// </summary>
    private class Sector3C : ISector
    {
        private string powerUp1 = "everlastpowerup";
        private string powerUp2 = "doubleshotpowerup";

        private float powerUp1Frequency = 0.1f;
        private float powerUp2Frequency = 0.05f;
        private float powerUpFrequencyMultiplier = 1f;



        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {

        }


        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {

            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
        }
    }

    //--------------Sector 4-------------
    private class Sector4A : ISector
    {
        /// <summary>
        /// Group 4, variant A: four enemies at 0.15 each and four power-ups at 0.025 each; at
        /// counter 1 the enemies together add 0.6 per box, and each power-up needs forty boxes to
        /// reach a running rate of 1.
        /// </summary>
        private string powerUp1 = "everlastpowerup";
        private string powerUp2 = "doubleshotpowerup";
        private string powerUp3 = "RammerPowerup";
        private string powerUp4 = "stealthpowerup";
        
        private string enemy1 = "Arbalest";
        private string enemy2 = "Kamakazi";
        private string enemy3 = "Turret";
        private string enemy4 = "FlyTrap";

        private float powerUp1Frequency = 0.025f;
        private float powerUp2Frequency = 0.025f;
        private float powerUp3Frequency = 0.025f;
        private float powerUp4Frequency = 0.025f;
        private float powerUpFrequencyMultiplier = 1f;

        private float enemy1Frequency = 0.15f;
        private float enemy2Frequency = 0.15f;
        private float enemy3Frequency = 0.15f;
        private float enemy4Frequency = 0.15f;
        private float enemyFrequencyMultiplier = 1f;


        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }

        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            // Arbalest, Kamakazi, Turret and FlyTrap each get a chance at the open positions, in
            // this order, before any power-up.
            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy2Frequency * enemyFrequencyMultiplier, enemy2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy3Frequency * enemyFrequencyMultiplier, enemy3, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy4Frequency * enemyFrequencyMultiplier, enemy4, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp3Frequency, powerUp3, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp4Frequency, powerUp4, emptySpaces, gridBox);
        }
    }

    /// <summary>
    /// Group 4, variant B: Gyre takes the second enemy slot and only two power-ups run, at 0.05
    /// each, so they reach a rate of 1 twice as fast as those in Sector4A.
    /// </summary>
    private class Sector4B : ISector
    {
        private string powerUp1 = "RammerPowerup";
        private string powerUp2 = "stealthpowerup";
        
        private string enemy1 = "Arbalest";
        private string enemy2 = "Gyre";
        private string enemy3 = "Turret";
        private string enemy4 = "FlyTrap";


        private float powerUp1Frequency = 0.05f;
        private float powerUp2Frequency = 0.05f;
        
        private float powerUpFrequencyMultiplier = 1f;

        private float enemy1Frequency = 0.15f;
        private float enemy2Frequency = 0.15f;
        private float enemy3Frequency = 0.15f;
        private float enemy4Frequency = 0.15f;
        private float enemyFrequencyMultiplier = 1f;


        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }

        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {

            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy2Frequency * enemyFrequencyMultiplier, enemy2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy3Frequency * enemyFrequencyMultiplier, enemy3, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy4Frequency * enemyFrequencyMultiplier, enemy4, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);

        }
    }

    /// <summary>
    /// Group 4, variant C: TwinHead joins Arbalest, Turret and FlyTrap at 0.15 each, with two
    /// power-ups at 0.05.
    /// </summary>
    private class Sector4C : ISector
    {
        private string powerUp1 = "doubleshotpowerup";
        private string powerUp2 = "ballnchainepowerup";
        
        private string enemy1 = "Arbalest";
        private string enemy2 = "TwinHead";
        private string enemy3 = "Turret";
        private string enemy4 = "FlyTrap";
        
        private float powerUp1Frequency = 0.05f;
        private float powerUp2Frequency = 0.05f;
        private float powerUpFrequencyMultiplier = 1f;

        private float enemy1Frequency = 0.15f;
        private float enemy2Frequency = 0.15f;
        private float enemy3Frequency = 0.15f;
        private float enemy4Frequency = 0.15f;
        private float enemyFrequencyMultiplier = 1f;

        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }

        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy2Frequency * enemyFrequencyMultiplier, enemy2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy3Frequency * enemyFrequencyMultiplier, enemy3, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy4Frequency * enemyFrequencyMultiplier, enemy4, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);


        }
    }

    //--------------Sector 5-------------
    private class Sector5A : ISector
    {
        /// <summary>
        /// Group 5, variant A: same rates as Sector4A with TwinHead in the second enemy slot; at
        /// counter 2 each enemy adds 0.3 per box.
        /// </summary>
        private string powerUp1 = "everlastpowerup";
        private string powerUp2 = "doubleshotpowerup";
        private string powerUp3 = "RammerPowerup";
        private string powerUp4 = "stealthpowerup";

        private string enemy1 = "Arbalest";
        private string enemy2 = "TwinHead";
        private string enemy3 = "Turret";
        private string enemy4 = "FlyTrap";

        private float powerUp1Frequency = 0.025f;
        private float powerUp2Frequency = 0.025f;
        private float powerUp3Frequency = 0.025f;
        private float powerUp4Frequency = 0.025f;
        private float powerUpFrequencyMultiplier = 1f;

        private float enemy1Frequency = 0.15f;
        private float enemy2Frequency = 0.15f;
        private float enemy3Frequency = 0.15f;
        private float enemy4Frequency = 0.15f;
        private float enemyFrequencyMultiplier = 1f;


        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }

        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy2Frequency * enemyFrequencyMultiplier, enemy2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy3Frequency * enemyFrequencyMultiplier, enemy3, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy4Frequency * enemyFrequencyMultiplier, enemy4, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp3Frequency, powerUp3, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp4Frequency, powerUp4, emptySpaces, gridBox);
        }
    }

    /// <summary>
    /// Group 5, variant B: the four enemies of Sector5A with only the rammer and stealth power-ups,
    /// at 0.05 each.
    /// </summary>
    private class Sector5B : ISector
    {
        private string powerUp1 = "RammerPowerup";
        private string powerUp2 = "stealthpowerup";

        private string enemy1 = "Arbalest";
        private string enemy2 = "TwinHead";
        private string enemy3 = "Turret";
        private string enemy4 = "FlyTrap";

        private float powerUp1Frequency = 0.05f;
        private float powerUp2Frequency = 0.05f;

        private float powerUpFrequencyMultiplier = 1f;

        private float enemy1Frequency = 0.15f;
        private float enemy2Frequency = 0.15f;
        private float enemy3Frequency = 0.15f;
        private float enemy4Frequency = 0.15f;
        private float enemyFrequencyMultiplier = 1f;


        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }

        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {

            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy2Frequency * enemyFrequencyMultiplier, enemy2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy3Frequency * enemyFrequencyMultiplier, enemy3, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy4Frequency * enemyFrequencyMultiplier, enemy4, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);

        }
    }

    /// <summary>
    /// Group 5, variant C: the same four enemies with the everlast and double shot power-ups at
    /// 0.05 each.
    /// </summary>
    private class Sector5C : ISector
    {
        private string powerUp1 = "everlastpowerup";
        private string powerUp2 = "doubleshotpowerup";
        
        private string enemy1 = "Arbalest";
        private string enemy2 = "TwinHead";
        private string enemy3 = "Turret";
        private string enemy4 = "FlyTrap";


        private float powerUp1Frequency = 0.05f;
        private float powerUp2Frequency = 0.05f;
        private float powerUpFrequencyMultiplier = 1f;

        private float enemy1Frequency = 0.15f;
        private float enemy2Frequency = 0.15f;
        private float enemy3Frequency = 0.15f;
        private float enemy4Frequency = 0.15f;
        private float enemyFrequencyMultiplier = 1f;

        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }

        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy2Frequency * enemyFrequencyMultiplier, enemy2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy3Frequency * enemyFrequencyMultiplier, enemy3, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy4Frequency * enemyFrequencyMultiplier, enemy4, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
        }
    }

    //--------------Sector 6-------------
    private class Sector6A : ISector
    {
        /// <summary>
        /// Group 6 is power-up only like group 3, and its three variants use the same names and
        /// rates as Sector3A, Sector3C and Sector3B, in that order.
        /// </summary>
        private string powerUp1 = "everlastpowerup";
        private string powerUp2 = "doubleshotpowerup";

        private float powerUp1Frequency = 0.05f;
        private float powerUp2Frequency = 0.05f;
        private float powerUpFrequencyMultiplier = 1f;



        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {

        }
        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {


            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
        }
    }

    /// <summary>
    /// Everlast at 0.1 reaches a running rate of 1 in ten boxes, double shot at 0.05 in twenty.
    /// </summary>
    private class Sector6B : ISector
    {
        private string powerUp1 = "everlastpowerup";
        private string powerUp2 = "doubleshotpowerup";

        private float powerUp1Frequency = 0.1f;
        private float powerUp2Frequency = 0.05f;
        private float powerUpFrequencyMultiplier = 1f;



        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {

        }


        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {

            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
        }
    }

    /// <summary>
    /// Mirror of Sector6B: the 0.1 rate sits on double shot instead.
    /// </summary>
    private class Sector6C : ISector
    {
        private string powerUp1 = "everlastpowerup";
        private string powerUp2 = "doubleshotpowerup";

        private float powerUp1Frequency = 0.05f;
        private float powerUp2Frequency = 0.1f;
        private float powerUpFrequencyMultiplier = 1f;



        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {

        }


        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {

            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
        }
    }

    //--------------Sector 7-------------
    private class Sector7A : ISector
    {
        /// <summary>
        /// Group 7, variant A: Turret dominates at 0.5, TwinHead at 0.1 and FlyTrap at 0.15, plus
        /// three power-ups at 0.025 each; at counter 2 the Turret alone adds 1.0 per box.
        /// </summary>
        private string powerUp1 = "ballnchainepowerup";
        private string powerUp2 = "everlastpowerup";
        private string powerUp3 = "doubleshotpowerup";

        private string enemy1 = "TwinHead";
        private string enemy2 = "Turret";
        private string enemy3 = "FlyTrap";

        private float powerUp1Frequency = 0.025f;
        private float powerUp2Frequency = 0.025f;
        private float powerUp3Frequency = 0.025f;
        private float powerUpFrequencyMultiplier = 1f;

        private float enemy1Frequency = 0.1f;
        private float enemy2Frequency = 0.5f;
        private float enemy3Frequency = 0.15f;
        private float enemyFrequencyMultiplier = 1f;


        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }

        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy2Frequency * enemyFrequencyMultiplier, enemy2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy3Frequency * enemyFrequencyMultiplier, enemy3, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp3Frequency, powerUp3, emptySpaces, gridBox);
        }
    }

    /// <summary>
    /// Group 7, variant B: same as Sector7A with Gyre in place of TwinHead and the rammer power-up
    /// first.
    /// </summary>
    private class Sector7B : ISector
    {
        private string powerUp1 = "RammerPowerup";
        private string powerUp2 = "everlastpowerup";
        private string powerUp3 = "doubleshotpowerup";

        private string enemy1 = "Gyre";
        private string enemy2 = "Turret";
        private string enemy3 = "FlyTrap";

        private float powerUp1Frequency = 0.025f;
        private float powerUp2Frequency = 0.025f;
        private float powerUp3Frequency = 0.025f;
        private float powerUpFrequencyMultiplier = 1f;

        private float enemy1Frequency = 0.1f;
        private float enemy2Frequency = 0.5f;
        private float enemy3Frequency = 0.15f;
        private float enemyFrequencyMultiplier = 1f;


        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }

        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy2Frequency * enemyFrequencyMultiplier, enemy2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy3Frequency * enemyFrequencyMultiplier, enemy3, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp3Frequency, powerUp3, emptySpaces, gridBox);
        }
    }

    /// <summary>
    /// Group 7, variant C: a single enemy, Gyre at 0.3 before scaling, so at counter 1 its running
    /// rate first passes 1 on the fourth box (0.3 × 4 = 1.2).
    /// </summary>
    private class Sector7C : ISector
    {
        private string powerUp1 = "RammerPowerup";
        private string powerUp2 = "everlastpowerup";
        private string powerUp3 = "doubleshotpowerup";

        private string enemy1 = "Gyre";

        private float powerUp1Frequency = 0.025f;
        private float powerUp2Frequency = 0.025f;
        private float powerUp3Frequency = 0.025f;
        private float powerUpFrequencyMultiplier = 1f;

        private float enemy1Frequency = 0.3f;

        private float enemyFrequencyMultiplier = 1f;

        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }

        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp3Frequency, powerUp3, emptySpaces, gridBox);
        }
    }

    //--------------Sector 0-------------
    private class Sector0A : ISector
    {
        /// <summary>
        /// Group 0 serves sectors 0, 8, 16 and so on, the same sectors in which counter is raised,
        /// so a box there already uses the raised multiplier; four enemies at 0.15 and four
        /// power-ups at 0.025.
        /// </summary>
        private string powerUp1 = "everlastpowerup";
        private string powerUp2 = "doubleshotpowerup";
        private string powerUp3 = "ballnchainepowerup";
        private string powerUp4 = "stealthpowerup";

        private string enemy1 = "Gyre";
        private string enemy2 = "TwinHead";
        private string enemy3 = "Turret";
        private string enemy4 = "FlyTrap";

        private float powerUp1Frequency = 0.025f;
        private float powerUp2Frequency = 0.025f;
        private float powerUp3Frequency = 0.025f;
        private float powerUp4Frequency = 0.025f;
        private float powerUpFrequencyMultiplier = 1f;

        private float enemy1Frequency = 0.15f;
        private float enemy2Frequency = 0.15f;
        private float enemy3Frequency = 0.15f;
        private float enemy4Frequency = 0.15f;
        private float enemyFrequencyMultiplier = 1f;


        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }

        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy2Frequency * enemyFrequencyMultiplier, enemy2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy3Frequency * enemyFrequencyMultiplier, enemy3, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy4Frequency * enemyFrequencyMultiplier, enemy4, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp3Frequency, powerUp3, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp4Frequency, powerUp4, emptySpaces, gridBox);
        }
    }

    /// <summary>
    /// Group 0, variant B: three enemies at 0.2 each and four power-ups at 0.025; at counter 2 each
    /// enemy adds 0.4 per box.
    /// </summary>
    private class Sector0B : ISector
    {
        private string powerUp1 = "everlastpowerup";
        private string powerUp2 = "doubleshotpowerup";
        private string powerUp3 = "ballnchainepowerup";
        private string powerUp4 = "stealthpowerup";

        private string enemy1 = "Gyre";
        private string enemy2 = "FlyTrap";
        private string enemy3 = "Turret";
        

        private float powerUp1Frequency = 0.025f;
        private float powerUp2Frequency = 0.025f;
        private float powerUp3Frequency = 0.025f;
        private float powerUp4Frequency = 0.025f;
        private float powerUpFrequencyMultiplier = 1f;

        private float enemy1Frequency = 0.2f;
        private float enemy2Frequency = 0.2f;
        private float enemy3Frequency = 0.2f;
        private float enemyFrequencyMultiplier = 1f;


        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
            this.enemyFrequencyMultiplier = enemyFrequencyMultiplier;
        }

        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            instance.SpawnBasedOnFrequence(enemy1Frequency * enemyFrequencyMultiplier, enemy1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy2Frequency * enemyFrequencyMultiplier, enemy2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(enemy3Frequency * enemyFrequencyMultiplier, enemy3, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp3Frequency, powerUp3, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp4Frequency, powerUp4, emptySpaces, gridBox);
        }
    }

    /// <summary>
    /// Group 0, variant C: no enemies and five power-ups at 0.5 each, far above any other variant,
    /// so each is blocked for a box after a hit and reaches a running rate of 1 by the second box.
    /// </summary>
    private class Sector0C : ISector
    {
        private string powerUp1 = "everlastpowerup";
        private string powerUp2 = "doubleshotpowerup";
        private string powerUp3 = "ballnchainepowerup";
        private string powerUp4 = "stealthpowerup";
        private string powerUp5 = "RammerPowerup";


        private float powerUp1Frequency = 0.5f;
        private float powerUp2Frequency = 0.5f;
        private float powerUp3Frequency = 0.5f;
        private float powerUp4Frequency = 0.5f;
        private float powerUp5Frequency = 0.5f;
        private float powerUpFrequencyMultiplier = 1f;

        public void SetPowerUpFrequency(float powerUpFrequencyMultiplier)
        {
            this.powerUpFrequencyMultiplier = powerUpFrequencyMultiplier;
        }

        public void SetEnemyFrequency(float enemyFrequencyMultiplier)
        {
        }

        public void SetSector(List<Vector2> emptySpaces, GridBox gridBox)
        {
            instance.SpawnBasedOnFrequence(powerUp1Frequency, powerUp1, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp2Frequency, powerUp2, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp3Frequency, powerUp3, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp4Frequency, powerUp4, emptySpaces, gridBox);
            instance.SpawnBasedOnFrequence(powerUp5Frequency, powerUp5, emptySpaces, gridBox);


        }
    }


    /// <summary>
    /// Enemy rate multiplier handed to every sector variant; starts at 1 and grows by 1 each time
    /// the sector number changes to a multiple of 8.
    /// </summary>
    private int counter = 1;
    /// <summary>
    /// Variant index (0, 1 or 2) per sector number; spawningHardCodeTest indexes it with the full
    /// sector number, not the value modulo 8, so the list needs an entry for every sector reached.
    /// </summary>
    private List<int> sectorsRandom;
    private bool checkedPlay;


    /// <summary>
    /// Sets the static instance and builds the 24 sector variant objects; Unity runs Awake before
    /// Start, so the variants exist before sectorsRandom is filled. sectorsRandom is created here
    /// so Start and StartNewSpawning can add to it.
    /// </summary>
    void Awake()
    {
        instance = this;
        sector0Array[0] = new Sector0A();
        sector0Array[1] = new Sector0B();
        sector0Array[2] = new Sector0C();
        

        sector1Array[0] = new Sector1A();
        sector1Array[1] = new Sector1B();
        sector1Array[2] = new Sector1C();

        sector2Array[0] = new Sector2A();
        sector2Array[1] = new Sector2B();
        sector2Array[2] = new Sector2C();

        sector3Array[0] = new Sector3A();
        sector3Array[1] = new Sector3B();
        sector3Array[2] = new Sector3C();

        sector4Array[0] = new Sector4A();
        sector4Array[1] = new Sector4B();
        sector4Array[2] = new Sector4C();

        sector5Array[0] = new Sector5A();
        sector5Array[1] = new Sector5B();
        sector5Array[2] = new Sector5C();

        sector6Array[0] = new Sector6A();
        sector6Array[1] = new Sector6B();
        sector6Array[2] = new Sector6C();

        sector7Array[0] = new Sector7A();
        sector7Array[1] = new Sector7B();
        sector7Array[2] = new Sector7C();

        sectorsRandom = new List<int>();

    }

    // Use this for initialization
    public void Start()
    {
        // GridController and Stats must be present on this same GameObject; spawnGridBox and
        // spawningHardCodeTest use both without checks.
        gridController = GetComponent<GridController>();
        stats = GetComponent<Stats>();
        offset = Random.insideUnitCircle * 100;
        // counter and lastSector are reset here; lastSector starts at 1, so a first box in sector
        // 0 counts as a sector change and raises counter to 2 right away.
        counter = 1;
        lastSector = 1;
        // Pre-picks one variant for each sector number from 0 to 49. The list is not cleared here,
        // so calling Start again appends 50 more picks after the existing ones.
        for (int i = 0; i < 50; i++)
        {
            randomSector = Random.Range(0, 3);
            sectorsRandom.Add(randomSector);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Replaces all variant picks with two new ones, which cover sector numbers 0 and 1.
    /// </summary>
    public void StartNewSpawning()
    {
        sectorsRandom.Clear();

        // Random.Range(0, 3) yields 0, 1 or 2, one index into a three-variant sector array.
        randomSector = Random.Range(0, 3);
        sectorsRandom.Add(randomSector);
        randomSector = Random.Range(0, 3);
        sectorsRandom.Add(randomSector);

    }


    /// <summary>
    /// Coroutine that fills one grid box in three steps split over frames: a coarse pass for big
    /// and medium asteroids and open positions, a fine pass for small asteroids, and, for boxes
    /// away from the centre, junk, enemies and power-ups on the open positions. When
    /// GameSaveManager.instance.ShouldRunTutoial() is true it ends at once and leaves gridBox.valid
    /// untouched.
    /// </summary>
    public IEnumerator spawnGridBox(GridBox gridBox, Vector2 realWorldGridCenter)
    {
        if(!GameSaveManager.instance.ShouldRunTutoial())
        {

            // Kept false for the whole generation, which spans at least two frames because of the
            // yields below, except for the box centred at (7.5, 7.5).
            gridBox.valid = false;

            // Filled only by the coarse pass and then consumed by the sector spawning.
            List<Vector2> emptySpaces = new List<Vector2>();

            // The box centred exactly at (7.5, 7.5) gets no content at all; it is only marked
            // valid again.
            if (realWorldGridCenter.x != 7.5f || realWorldGridCenter.y != 7.5f)
            {
                float xOrg = realWorldGridCenter.x;
                float yOrg = realWorldGridCenter.y;
                // Scales sample steps so that 15 units across the box move 2 units through the
                // noise field; e.g. x = 4 samples at xOrg + 4 / 15 × 2 ≈ xOrg + 0.53, plus offset.
                float muliplyer = 2;
                // Coarse grid: x and y start at 1 and step by 3, so a tileSize of 15 gives 5 × 5 =
                // 25 samples at 1, 4, 7, 10 and 13.
                for (float x = 1; x < gridController.tileSize; x += 3)
                {

                    for (float y = 1; y < gridController.tileSize; y += 3)
                    {
                        // Sample point for this spot: the box centre plus the scaled local offset
                        // plus the run's random offset.
                        float noise = getNoise(xOrg + x / 15 * muliplyer + offset.x, yOrg + y / 15 * muliplyer + offset.y);
                        // Below 0.2 gives a big asteroid, between 0.2 and 0.3 a medium one, above
                        // 0.5 an open position; exactly 0.2 and everything from 0.3 up to 0.5
                        // inclusive leave the spot empty.
                        if (noise < 0.2f)
                        {
                            // Converts the local offset to world space with centre − 7.5 as the
                            // box's lower edge and adds up to ±0.5 of jitter; e.g. centre (22.5,
                            // 7.5), x = 4, y = 1 gives about (19, 1).
                            Vector2 position = new Vector2(xOrg - 7.5f + x + Random.Range(-0.5f, 0.5f), yOrg - 7.5f + y + Random.Range(-0.5f, 0.5f));
                            // Keeps the object only if it maps to the same grid cell as the box
                            // centre, so jitter or a large tileSize cannot put it into a
                            // neighbouring box.
                            if (gridController.realWorldPositionToGridPosition(realWorldGridCenter) == gridController.realWorldPositionToGridPosition(position))
                            {
                                // The angle is an integer from 0 to 359 degrees about the z axis;
                                // SpawnableGameObject stores the position, that rotation and the
                                // chosen prefab's name.
                                gridBox.AddGameObject(new SpawnableGameObject(position, Quaternion.AngleAxis(Random.Range(0, 360), Vector3.forward), 
                                BigAstroids[Random.Range(0, BigAstroids.Length)].name));
                            }
                            else
                            {
                                print("Did not spawn because position missmatch!");
                            }
                        }
                        else if (noise > 0.2f && noise < 0.3f)
                        {
                            Vector2 position = new Vector2(xOrg - 7.5f + x + Random.Range(-0.5f, 0.5f), yOrg - 7.5f + y + Random.Range(-0.5f, 0.5f));
                            if (gridController.realWorldPositionToGridPosition(realWorldGridCenter) == gridController.realWorldPositionToGridPosition(position))
                            {
                                gridBox.AddGameObject(new SpawnableGameObject(position,
                                Quaternion.AngleAxis(Random.Range(0, 360), Vector3.forward),
                                MedAstroids[Random.Range(0, MedAstroids.Length)].name));
                            }
                            else
                            {
                                print("Did not spawn because position missmatch!");
                            }

                        }
                        else if (noise > 0.5f)
                        {
                            // Open positions get the same jitter and cell check as asteroids, so
                            // each stored position lies inside this box.
                            Vector2 position = new Vector2(xOrg - 7.5f + x + Random.Range(-0.5f, 0.5f), yOrg - 7.5f + y + Random.Range(-0.5f, 0.5f));
                            if (gridController.realWorldPositionToGridPosition(realWorldGridCenter) == gridController.realWorldPositionToGridPosition(position))
                            {
                                // The position is only recorded here; the sector spawning places
                                // objects on some of them and removes those from the list.
                                emptySpaces.Add(position);
                            }
                            else
                            {
                                print("Did not spawn because position missmatch!");
                            }
                        }
                    }
                }

                // Yields for one frame, so the fine pass runs in a later frame than the coarse
                // one.
                yield return null;
                // Fine grid: every integer offset from 1 to tileSize − 1, so a tileSize of 15
                // gives 14 × 14 = 196 samples, read straight from Mathf.PerlinNoise with the same
                // scaling and offset as getNoise.
                for (float x = 1; x < gridController.tileSize; x++)
                {
                    for (float y = 1; y < gridController.tileSize; y++)
                    {
                        float noise = Mathf.PerlinNoise(xOrg + x / 15 * muliplyer + offset.x, yOrg + y / 15 * muliplyer + offset.y);
                        // Only the narrow band strictly between 0.3 and 0.35 yields a small
                        // asteroid; these do not add open positions.
                        if (noise > 0.3f && noise < 0.35f)
                        {
                            Vector2 position = new Vector2(xOrg - 7.5f + x + Random.Range(-0.5f, 0.5f), yOrg - 7.5f + y + Random.Range(-0.5f, 0.5f));
                            if (gridController.realWorldPositionToGridPosition(realWorldGridCenter) == gridController.realWorldPositionToGridPosition(position))
                            {
                                gridBox.AddGameObject(new SpawnableGameObject(position,
                                Quaternion.AngleAxis(Random.Range(0, 360), Vector3.forward),
                                SmallAstroids[Random.Range(0, SmallAstroids.Length)].name));
                            }
                            else
                            {
                                print("Did not spawn because position missmatch!");
                            }

                        }


                    }
                }

                // Second yield, so the sector spawning runs in a later frame than the small
                // asteroids.
                yield return null;

                // Only boxes with a centre beyond 22.5 or below −7.5 on either axis get junk,
                // enemies and power-ups; a centre of exactly 22.5 or −7.5 counts as inside, so
                // with boxes 15 units apart the 3 × 3 block around (7.5, 7.5) holds asteroids
                // only.
                if (realWorldGridCenter.x > 22.5f || realWorldGridCenter.x < -7.5f || realWorldGridCenter.y > 22.5f || realWorldGridCenter.y < -7.5f)
                {
                    spawningHardCodeTest(emptySpaces, gridBox);
                }

            }




            // Reached after every pass, and also directly when the centre check skipped
            // generation.
            gridBox.valid = true;

        }
        



    }

    /// <summary>
    /// Sector number seen on the previous spawningHardCodeTest call, compared with Stats to detect
    /// a sector change.
    /// </summary>
    private int lastSector;

    /// <summary>
    /// Wrapper used by the coarse pass; Mathf.PerlinNoise returns values roughly between 0 and 1,
    /// which the thresholds in spawnGridBox are set against.
    /// </summary>
    private float getNoise(float x, float y)
    {
        return Mathf.PerlinNoise(x, y);

    }

    /// <summary>
    /// Decides whether to place prefabName on one of the open positions, using a running rate that
    /// carries over between calls. Each call adds frequencey to the rate; each index i then gets a
    /// draw from 0 up to (int)(Count / rate) − i, so the odds rise as i grows. Example: rate 1 and
    /// 10 open positions gives bounds 10, 9, …, 1, and the bound of 1 at index 9 makes a hit there
    /// certain if none came earlier.
    /// </summary>
    private void SpawnBasedOnFrequence(float frequencey, string prefabName, List<Vector2> emptySpaces, GridBox gridBox)
    {
        // First use of a name starts its running rate at 0 and allows spawning.
        if (!currentFrequencey.ContainsKey(prefabName))
        {
            currentFrequencey.Add(prefabName, 0);
            
        }
        if (!spawn.ContainsKey(prefabName))
        {
            spawn.Add(prefabName, true);
        }
        // Fractional rates build up across calls: 0.25 needs four calls to reach 1, and with a
        // rate below 1 the bound exceeds the list length, so a hit is possible but not certain.
        // With no open positions the loop is skipped and the rate keeps growing.
        currentFrequencey[prefabName] += frequencey;
        for (int i = 0; i < emptySpaces.Count; i++)
        {
            // The upper bound is exclusive; it shrinks by one per index and also drops when a
            // placement removes a position.
            int random = Random.Range(0, (int)(emptySpaces.Count / currentFrequencey[prefabName]) - i);
            // Both a zero draw and the spawn flag are needed, so after one placement the same name
            // places nothing more in this pass unless the check below re-enables it.
            if (random == 0 && spawn[prefabName])
            {
                // Two names stand for pools rather than prefabs: JunkMoney picks from junkMoney
                // and IncreaseHealth from junk; any other name is stored as the prefab name
                // itself.
                if (prefabName.Equals("JunkMoney"))
                {
                    gridBox.AddGameObject(new SpawnableGameObject(emptySpaces[i],
                   Quaternion.AngleAxis(Random.Range(0, 360), Vector3.forward),
                   junkMoney[Random.Range(0, junkMoney.Length)].name));
                }
                else if (prefabName.Equals("IncreaseHealth"))
                {
                    gridBox.AddGameObject(new SpawnableGameObject(emptySpaces[i],
                   Quaternion.AngleAxis(Random.Range(0, 360), Vector3.forward),
                   junk[Random.Range(0, junk.Length)].name));
                }
                else
                {
                    gridBox.AddGameObject(new SpawnableGameObject(emptySpaces[i],
                   Quaternion.AngleAxis(Random.Range(0, 360), Vector3.forward),
                   prefabName));
                }
                spawn[prefabName] = false;
                // Removing the used position keeps later calls in this box, including those for
                // other names, from placing on it.
                emptySpaces.RemoveAt(i);
            }
            // When i reaches the scaled bound after a placement, one unit is paid off the running
            // rate and spawning is re-enabled for the rest of this pass; with a rate of 1 or less
            // the bound is at least the list length, so this happens only for rates above 1.
            if (!spawn[prefabName] && (int)(emptySpaces.Count / currentFrequencey[prefabName]) - i == 0)
            {
                // Paying off one unit keeps any remainder: a rate of 1.5 drops to 0.5, which
                // carries into the next call.
                currentFrequencey[prefabName] -= 1;
                spawn[prefabName] = true;
            }
        }
        // After the pass, a name that placed something and has a rate of at least 1 is cleared to
        // 0 and re-enabled. Below 1 the flag stays false and the name is blocked until the rate
        // builds up to 1; e.g. rate 0.25 with a hit on the first call is blocked through the next
        // three calls, the last of which reaches 1.0 and resets it.
        if (!spawn[prefabName] && currentFrequencey[prefabName] >= 1)
        {
            currentFrequencey[prefabName] = 0;
            spawn[prefabName] = true;
        }
        
    }

    /// <summary>
    /// Runs for boxes outside the central area: updates counter on sector changes, places the junk
    /// that every such box gets, then lets the variant picked for the current sector place enemies
    /// and power-ups on the remaining open positions.
    /// </summary>
    private void spawningHardCodeTest(List<Vector2> emptySpaces, GridBox gridBox)
    {
        // Example: moving from sector 7 to 8 raises counter from 1 to 2; later boxes in sector 8
        // change nothing, and moving on to 9 does not raise it again.
        if (lastSector != stats.GetSector())
        {
            if (stats.GetSector() % 8 == 0)
            {
                counter++;
            }
            lastSector = stats.GetSector();
        }
        // Junk goes first so health and money claim open positions before any enemy or power-up.
        SpawnAlways(emptySpaces, gridBox);

        // Sector modulo 8 picks the group, while sectorsRandom is read with the full sector
        // number, e.g. sector 10 uses group 2 with the variant stored at sectorsRandom[10].
        switch (stats.GetSector() % 8)
        {
            case 0:
                // The multiplier must be set before SetSector, which reads it; it stays stored on
                // the shared variant object for later boxes.
                sector0Array[sectorsRandom[stats.GetSector()]].SetEnemyFrequency(counter);
                sector0Array[sectorsRandom[stats.GetSector()]].SetSector(emptySpaces, gridBox);
                break;
            case 1:
                sector1Array[sectorsRandom[stats.GetSector()]].SetEnemyFrequency(counter);
                sector1Array[sectorsRandom[stats.GetSector()]].SetSector(emptySpaces, gridBox);
                break;
            case 2:
                sector2Array[sectorsRandom[stats.GetSector()]].SetEnemyFrequency(counter);
                sector2Array[sectorsRandom[stats.GetSector()]].SetSector(emptySpaces, gridBox);
                break;
            case 3:
                sector3Array[sectorsRandom[stats.GetSector()]].SetEnemyFrequency(counter);
                sector3Array[sectorsRandom[stats.GetSector()]].SetSector(emptySpaces, gridBox);
                break;
            case 4:
                sector4Array[sectorsRandom[stats.GetSector()]].SetEnemyFrequency(counter);
                sector4Array[sectorsRandom[stats.GetSector()]].SetSector(emptySpaces, gridBox);
                break;
            case 5:
                sector5Array[sectorsRandom[stats.GetSector()]].SetEnemyFrequency(counter);
                sector5Array[sectorsRandom[stats.GetSector()]].SetSector(emptySpaces, gridBox);
                break;
            case 6:
                sector6Array[sectorsRandom[stats.GetSector()]].SetEnemyFrequency(counter);
                sector6Array[sectorsRandom[stats.GetSector()]].SetSector(emptySpaces, gridBox);
                break;
            case 7:
                sector7Array[sectorsRandom[stats.GetSector()]].SetEnemyFrequency(counter);
                sector7Array[sectorsRandom[stats.GetSector()]].SetSector(emptySpaces, gridBox);
                break;
        }





    }

    /// <summary>
    /// Health and money junk use a rate of 1 per call: with at least one open position the last
    /// index guarantees exactly one placement and the rate is cleared to 0 afterwards; with none,
    /// the rate carries to the next call. The health call runs first and can take the only open
    /// position.
    /// </summary>
    private void SpawnAlways(List<Vector2> emptySpaces, GridBox gridBox)
    {
        SpawnBasedOnFrequence(1f, "IncreaseHealth", emptySpaces, gridBox);
        SpawnBasedOnFrequence(1f, "JunkMoney", emptySpaces, gridBox);
    }

}
