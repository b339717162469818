/*
 * Generates an endless scrolling course piece by piece, reusing a fixed set of scene objects and
 * moving them ahead of the player instead of creating new ones. Start seeds the random generator
 * and creates the pool of flat platforms. ResetObject loads the per-level tuning from
 * SetRandomGenerationValues, rolls fresh countdown timers, looks up the other pooled pieces by
 * name and parks them behind the start, so it must run after Start and before any section is
 * generated. Update counts the timers down during the main game. Each GenerateLevelSection call
 * takes the next queued piece, refilling the queue through PopulateTerrainSpawnList when it is
 * empty, places it with SpawnTerrain, then uses the timers and weighted rolls to decide which
 * obstacle, pickup, chest or decoration lands on it. Once the course nears castleDistance, the
 * castle and wizard scenes are loaded asynchronously and the castle is placed at the end.
 */
using UnityEngine;
using System.Collections;

public class RandomLevelGeneratorScript_LC : BaseObjectScript
{
    // ********
    //  Member Variables
    // ********
    private const int maxPlatforms = 12;
    /// <summary>
    /// Object that MoveTrigger pushes forward by each new piece's width plus any extra gap
    /// distance, so that it stays one piece ahead of the course built so far.
    /// </summary>
    public GameObject triggerObj;
    public GameObject startingTerrainObj;
    /// <summary>
    /// Terrain prefabs indexed by TERRAIN_IDS values; SpawnTerrain instantiates from here only when
    /// no pooled piece of the requested type is free, and Start uses it to build the flat pool.
    /// </summary>
    public Object[] terrainList;
    public Object[] objList;
    public Object[] castleList;
    private GameObject castleSpawn;
    private GameObject wizardSpawn;
    /// <summary>
    /// Most recently placed terrain piece; the next piece's position is this object's position plus
    /// the size of lastTerrainSpawned.
    /// </summary>
    private GameObject headObj;
    private GameObject capLeftA;
    private GameObject capLeftB;
    private GameObject capLeftC;
    private GameObject capRightA;
    private GameObject capRightB;
    private GameObject capRightC;
    private GameObject rampUpA;
    private GameObject rampUpB;
    private GameObject rampUpC;
    private GameObject rampDownA;
    private GameObject rampDownB;
    private GameObject rampDownC;
    /// <summary>
    /// Round-robin index into straightPlatforms; it is advanced before each use, so the first flat
    /// piece requested after Start takes slot 1, not slot 0.
    /// </summary>
    private int currentPlatform = 0;
    private GameObject[] straightPlatforms;
    private GameObject spiketrapA;
    private GameObject spiketrapB;
    private GameObject windmillA;
    private GameObject windmillB;
    private GameObject rockA;
    private GameObject rockB;
    private GameObject cornA;
    private GameObject barnA;
    private GameObject hutA;
    private GameObject scarecrowA;
    /// <summary>
    /// Per-terrain-id advance used by GenerateLevelSection: row 0 is how far right the next piece
    /// starts, row 1 how far its top rises or drops, both indexed by lastTerrainSpawned. Both rows
    /// have 11 entries, so every terrain id used as an index must be below 11.
    /// </summary>
    private float[][] terrainSize = new float[][]{new float[]{5.0f, 5.0f, 5.0f, 5.0f, 5.0f, 5.0f, 5.0f, 10.0f, 5.0f, 10.0f, 10.0f},     // x values
                                                    new float[]{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f,  0.0f, 0.0f,  1.0f, -1.0f}};// y values
    /// <summary>
    /// Indexed by lastTerrainSpawned; GenerateLevelSection only attempts a pickup on a piece whose
    /// entry is true.
    /// </summary>
    private bool[] pickupSpawnValid = new bool[]{true, true, true, true, true, true, true, true, true, true, true};
    /// <summary>
    /// Indexed by lastTerrainSpawned; obstacles and windmills are only placed on piece types whose
    /// entry is true, and SpawnRandomObstacle checks it again itself.
    /// </summary>
    private bool[] obstacleSpawnValid = new bool[]{false, true, false, false, true, false, false, true, false, false, false};

    /// <summary>
    /// Cycles through 0 to 7 in SpawnRandomBush; only values 0 to 4 select a bush or grass object,
    /// so the other three steps of each cycle move nothing.
    /// </summary>
    private int bushToSpawn = 0;
    private GameObject bush1;
    private GameObject bush2;
    private GameObject grass1;
    private GameObject grass2;
    private GameObject grass3;
    private GameObject haystackA;
    private GameObject haystackB;
    /// <summary>
    /// The useXxxA flags alternate between the A and B copy of each pooled object, so a new
    /// placement never moves the copy that was placed most recently.
    /// </summary>
    private bool useWindmillA = true;
    private bool useHaystackA = true;
    private bool useRockA = true;
    // "random" things
    private int numChestsToSpawn;
    /// <summary>
    /// Set by SetRandomGenerationValues from the scoring type and then possibly overridden per
    /// level; this class only exposes it through its getter.
    /// </summary>
    private int numRollersToSpawn;
    /// <summary>
    /// When true, the barn slot places hutA instead of barnA, and ResetObject sets the barn timer
    /// range to 20 to 40 seconds.
    /// </summary>
    private bool isHutLevel = false;
    /// <summary>
    /// While true, SpawnRandomObstacle places a rock whenever it is asked, and ResetObstacleCounter
    /// shortens the next obstacle wait by smashModeObstTimeReducer.
    /// </summary>
    private bool smashModeActive = false;
    private float smashModeTimer = 0.0f;
    private float smashModeTimerMax = 0.0f;
    private float smashModeResetTime = 0.0f;
    private float smashModeObstTimeReducer;
    /// <summary>
    /// Per-item count of pieces placed since that item last spawned, using the item numbering
    /// listed in Start; IncrementTerrainCounter raises every entry once per piece, and a spawn
    /// resets its own entry to 0.
    /// </summary>
    private int[] platsSinceLastObj;
    /// <summary>
    /// Base odds per item on a 0 to 10 roll, so a value of 3.5 means roughly a 35 percent chance
    /// before any modifier is added.
    /// </summary>
    private float[] objSpawnChance;
    /// <summary>
    /// Added to the odds once per piece since the item last spawned: with base 3.5 and modifier
    /// 0.03, ten pieces without a rock raise the threshold to 3.8.
    /// </summary>
    private float[] objSpawnModifier;

    // object (out)
    protected int castleLoaded = 0;
    /// <summary>
    /// Set once the castle pieces have been queued; it stops further pickups and obstacles on NONE
    /// pieces and makes later refills queue plain flat pieces only.
    /// </summary>
    protected bool castleSpawned = false;
    /// <summary>
    /// Queue of pieces waiting to be placed; PopulateTerrainSpawnList appends whole sequences and
    /// GenerateLevelSection pops one piece per call.
    /// </summary>
    private RandomTerrainSpawnList terrainSpawnList = new RandomTerrainSpawnList();
    /// <summary>
    /// Height limit: gap-up pieces and up ramps are only queued while the next spawn point's y is
    /// below this value.
    /// </summary>
    private float MAX_HEIGHT = 10;
    /// <summary>
    /// X position at which the castle sequence begins; castle scene loading starts 250 units
    /// earlier.
    /// </summary>
    protected float castleDistance = 1500;

    // internal "counters"
    private float pickupCounter = 99.0f;
    /// <summary>
    /// Each feature has a countdown in seconds and a min/max range it is re-rolled from. Update
    /// lowers the countdowns, and a feature becomes due once its countdown is below zero (spikes at
    /// zero or below). A range of 9999 or 999 effectively turns the feature off.
    /// </summary>
    private float pickupCounterMin = 99.0f;
    private float pickupCounterMax = 99.0f;
    private float obstacleCounter = 99.0f;
    private float obstacleCounterMin = 99.0f;
    private float obstacleCounterMax = 99.0f;
    private float barnCounter = 99.0f;
    private float barnCounterMin = 99.0f;
    private float barnCounterMax = 99.0f;
    private float windmillCounter = 99.0f;
    private float windmillCounterMin = 99.0f;
    private float windmillCounterMax = 99.0f;
    private float chestCounter = 99.0f;
    private float chestCounterMin = 99.0f;
    private float chestCounterMax = 99.0f;
    private int numChickens = 0;
    /// <summary>
    /// Caps on live chickens and chests; the spawn helpers clamp the counts to these values, and
    /// the deleted callbacks lower them again.
    /// </summary>
    private int numChickensMax = 3;
    private int numChests = 0;
    private int numChestsMax = 3;
    private float spikesCounter = 99.0f;
    private float spikesCounterMin = 99.0f;
    private float spikesCounterMax = 99.0f;
    /// <summary>
    /// Heart pickups have no range: ResetHeartCounter always sets 20 seconds.
    /// </summary>
    private float heartCounter = 99.0f;

    // gap chances
    private float gapChance = 0.15f;
    /// <summary>
    /// Odds out of 10 used in PopulateTerrainSpawnList: gap-up, then gap-down, then a level gap,
    /// checked as cumulative bands of a single roll, so 0.04 means a 0.4 percent chance.
    /// </summary>
    private float gapUpChance = 0.1f;
    private float gapDownChance = 0.1f;
    /// <summary>
    /// Odds out of 10 for an up ramp and a down ramp, checked as cumulative bands of a second roll
    /// made after the gap check.
    /// </summary>
    private float rampUpChance = 1.0f;
    private float rampDownChance = 1.0f;

    /// <summary>
    /// Next spawn position computed by GenerateLevelSection; Start and ResetObject declare locals
    /// with the same name, which hide this field.
    /// </summary>
    private Vector2 newSpawnPos;
    private int startingSeed;
    /// <summary>
    /// Index into terrainSize and the spawn-valid tables for the piece placed last; SpawnTerrain
    /// updates it, so code after SpawnTerrain reads the values of the new piece.
    /// </summary>
    private int lastTerrainSpawned = (int)TERRAIN_IDS.FLAT_TERRAIN_PLATFORM;


    // ********
    //  Member Functions
    // ********
    /// <summary>
    /// Getter for num chests to spawn.
    /// </summary>
    public int GetNumChestsToSpawn() { return numChestsToSpawn; }

    /// <summary>
    /// Getter for num rollers to spawn.
    /// </summary>
    public int GetNumRollersToSpawn() { return numRollersToSpawn; }

    /// <summary>
    /// Getter for head obj y pos.
    /// </summary>
    public float GetHeadObjHeight()
    {
        // Height of the newest placed piece, which follows every ramp and gap adjustment made so
        // far.
        return headObj.transform.position.y;
    }

    /// <summary>
    /// Getter for num chickens.
    /// </summary>
    public int GetNumChickens() { return numChickens; }

    /// <summary>
    /// Getter for num chests.
    /// </summary>
    public int GetNumChests() { return numChests; }

    /// <summary>
    /// Initialize
    /// </summary>
    protected override void Start()
    {
        // Seeds Unity's global random generator from the clock, so every later Random call in this
        // class and in any other script draws from this sequence.
        base.Start();

        // random start seed
        startingSeed = (int)System.DateTime.Now.Ticks % 100000;

        // The seed is stored in startingSeed, so a run can be reproduced by setting the same
        // value.
        UnityEngine.Random.seed = startingSeed;

        // Starts the course chain at the hand-placed starting terrain until ResetObject resets it
        // again.
        headObj = startingTerrainObj;

        terrainSpawnList.StartList();

        // Each of the 19 entries starts at 5, as though every item last appeared five pieces ago,
        // so the first rolls already include five steps of bonus.
        platsSinceLastObj = new int[19];
        for (int i=0; i < 19; ++i)
            platsSinceLastObj[i] = 5;

        // foreach pickup/obstacle item, have a different spawn chance and get bonus chance per platform it hasn't been spawned on
        // per-item spawn chance
        //0 = rock
        //1 = spike
        //2 = haystack
        //3 = scarecrow
        //4 = barn
        //5 = attackPickup
        //6 = heartPickup
        //7 = castle
        //8 = gap
        //9 = rampUp
        //10 = rampDown
        //11 = rammer
        //12 = avalanche
        //13 = chicken
        //14 = snowman
        //15 = wind
        //16 = fart
        //17 = lightning
        //18 = rocket
        objSpawnChance = new float[19];
        // Odds and modifiers start at zero here; SetRandomGenerationValues fills in the non-zero
        // entries.
        for (int i=0; i < 19; ++i)
            objSpawnChance[i] = 0.0f;
        objSpawnModifier = new float[19];
        for (int i=0; i < 19; ++i)
            objSpawnModifier[i] = 0.0f;

        // get straight platforms
        Vector3 newSpawnPos = new Vector3(-130.0f, 0.0f, 0.0f);
        // Creates the fixed pool of flat platforms that WarpAvailableTerrainPiece later moves
        // forward instead of creating new terrain.
        straightPlatforms = new GameObject[maxPlatforms];
        for (int j=0; j < maxPlatforms; ++j)
        {
            // Each platform goes 10 units further left, so the pool fills x = -140 down to -250
            // and starts behind the play area, where the reuse check treats it as free.
            newSpawnPos = new Vector3(newSpawnPos.x - 10.0f, newSpawnPos.y, newSpawnPos.z);
            straightPlatforms[j] = SpawnObject(terrainList[(int)TERRAIN_IDS.FLAT_TERRAIN_PLATFORM], newSpawnPos);
        }
    }

    /// <summary>
    /// Update is called every frame, if the
    /// MonoBehaviour is enabled.
    /// </summary>
    protected void Update()
    {
        // Timers only run during the main game, so menus and pauses do not make features come due.
        if (mainScript.gameState == (int)GAMESTATE.MAIN_GAME)
        {
            // A counter left negative for a long time, such as a pickup that keeps failing to
            // place, snaps back to 0 below -1000, which keeps the value bounded; it turns negative
            // again on the next frame.
            barnCounter -= Time.deltaTime;
            if (barnCounter < -1000.0f)
                barnCounter = 0.0f;

            pickupCounter -= Time.deltaTime;
            if (pickupCounter < -1000.0f)
                pickupCounter = 0.0f;

            obstacleCounter -= Time.deltaTime;
            if (obstacleCounter < -1000.0f)
                obstacleCounter = 0.0f;

            windmillCounter -= Time.deltaTime;
            if (windmillCounter < -1000.0f)
                windmillCounter = 0.0f;

            chestCounter -= Time.deltaTime;
            if (chestCounter < -1000.0f)
                chestCounter = 0.0f;

            spikesCounter -= Time.deltaTime;
            if (spikesCounter < -1000.0f)
                spikesCounter = 0.0f;

            heartCounter -= Time.deltaTime;
            if (heartCounter < -1000.0f)
                heartCounter = 0.0f;

            // Smash mode only cycles on levels whose maximum exceeds 1 second. With a maximum of
            // 30 and a reset time of -20, the timer runs from 30 to 0 with smash mode on, then
            // from 0 to -20 with it off, and then jumps back to 30 and turns it on again.
            if (smashModeTimerMax > 1.0f)
            {
                smashModeTimer -= Time.deltaTime;
                // The reset check comes first because the reset time is below zero; checking for
                // below zero first would keep the timer from ever reaching the reset point.
                if (smashModeTimer < smashModeResetTime)
                {
                    smashModeActive = true;
                    smashModeTimer = smashModeTimerMax;
                }
                else if (smashModeTimer < 0.0f)
                {
                    smashModeActive = false;
                }
            }
        }
    }

    /// <summary>
    /// Reset method, sets the object's status to "fresh"
    /// </summary>
    public override void ResetObject()
    {
        // reset member vars
        headObj = startingTerrainObj;
        // Empties the queue, so the first piece after a reset is generated fresh from the starting
        // terrain's position and a flat-sized step.
        lastTerrainSpawned = (int)TERRAIN_IDS.FLAT_TERRAIN_PLATFORM;
        while (terrainSpawnList.GetLength() > 0)
            terrainSpawnList.Pop();
        if (castleSpawn != null)
            Destroy(castleSpawn);
        if (wizardSpawn != null)
            Destroy(wizardSpawn);
        castleLoaded = 0;
        castleSpawned = false;
        numChickens = 0;
        numChests = 0;

        // Must run before the counter resets below, because they read the min/max ranges this call
        // sets.
        SetRandomGenerationValues();

        // Keeps the object controller's spawn height in line with the restarted course.
        theObjectsControllerScript.SetSpawnHeight(headObj.transform.position.y);

        // Hut levels set their barn range to 9999 in SetRandomGenerationValues, and this override
        // gives huts a real 20 to 40 second timer.
        if (isHutLevel == true)
        {
            barnCounterMin = 20.0f;
            barnCounterMax = 40.0f;
        }

        // Rolls each countdown from its range, then InitCounterValue shortens it, so the first
        // feature of each kind arrives sooner than later ones.
        ResetPickupCounter();
        ResetObstacleCounter();
        ResetBarnCounter();
        ResetWindmillCounter();
        ResetChestCounter();
        ResetSpikesCounter();
        ResetHeartCounter();
        ResetSmashTimer();
        // Example: a pickup countdown of 4.0 with a random value of 0.9 becomes 3.6, and one of
        // 0.1 becomes 0.4, which is then clamped up to 1.2 (30 percent of 4.0).
        pickupCounter = InitCounterValue(pickupCounter);
        obstacleCounter = InitCounterValue(obstacleCounter);
        barnCounter = InitCounterValue(barnCounter);
        windmillCounter = InitCounterValue(windmillCounter);
        chestCounter = InitCounterValue(chestCounter);
        spikesCounter = InitCounterValue(spikesCounter);
        heartCounter = InitCounterValue(heartCounter);

        // Puts the section trigger back at x = 35; the scene must contain an object with this
        // exact name, because a failed Find leaves null and the next line then throws.
        GameObject existingTriggerObj = GameObject.Find("TriggerVolume_GenerateLevelSection");
        existingTriggerObj.transform.position = new Vector3(35.0f, transform.position.y, transform.position.z);


        // grab references to killed pieces
        capLeftA = GameObject.Find("capLeftA");
        // Every pooled piece is found by its exact scene name, and later code uses these
        // references without a null check, so each name must exist in the scene.
        capLeftB = GameObject.Find("capLeftB");
        capLeftC = GameObject.Find("capLeftC");
        capRightA = GameObject.Find("capRightA");
        capRightB = GameObject.Find("capRightB");
        capRightC = GameObject.Find("capRightC");
        rampUpA = GameObject.Find("rampUpA");
        rampUpB = GameObject.Find("rampUpB");
        rampUpC = GameObject.Find("rampUpC");
        rampDownA = GameObject.Find("rampDownA");
        rampDownB = GameObject.Find("rampDownB");
        rampDownC = GameObject.Find("rampDownC");
        spiketrapA = GameObject.Find("spiketrapA");
        spiketrapB = GameObject.Find("spiketrapB");
        haystackA = GameObject.Find("haystackA");
        haystackB = GameObject.Find("haystackB");
        windmillA = GameObject.Find("windmillA");
        windmillB = GameObject.Find("windmillB");
        rockA = GameObject.Find("rockA");
        rockB = GameObject.Find("rockB");
        cornA = GameObject.Find("cornA");
        barnA = GameObject.Find("barnA");
        hutA = GameObject.Find("hutA");
        scarecrowA = GameObject.Find("scarecrowA");

        bush1 = GameObject.Find("bush1");
        bush2 = GameObject.Find("bush2");
        grass1 = GameObject.Find("grass1");
        grass2 = GameObject.Find("grass2");
        grass3 = GameObject.Find("grass3");

        // Spike traps get their own reset before they are moved, so a trap left in a triggered
        // state is restored.
        spiketrapA.SendMessage("ResetObject");
        spiketrapB.SendMessage("ResetObject");

        // move these off screen for now
        capLeftA.transform.position = new Vector3(-50.0f, 0.0f, 0.0f);
        // Parked pieces sit at negative x; WarpAvailableTerrainPiece and the other reuse checks
        // treat anything more than 15 units behind the player as free, so these are ready for
        // reuse as soon as the player has moved past them.
        capLeftB.transform.position = new Vector3(-60.0f, 0.0f, 0.0f);
        capLeftC.transform.position = new Vector3(-65.0f, 0.0f, 0.0f);
        capRightA.transform.position = new Vector3(-70.0f, 0.0f, 0.0f);
        capRightB.transform.position = new Vector3(-80.0f, 0.0f, 0.0f);
        capRightC.transform.position = new Vector3(-85.0f, 0.0f, 0.0f);
        rampUpA.transform.position = new Vector3(-90.0f, 0.0f, 0.0f);
        rampUpB.transform.position = new Vector3(-100.0f, 0.0f, 0.0f);
        rampUpC.transform.position = new Vector3(-110.0f, 0.0f, 0.0f);
        rampDownA.transform.position = new Vector3(-120.0f, 0.0f, 0.0f);
        rampDownB.transform.position = new Vector3(-130.0f, 0.0f, 0.0f);
        rampDownC.transform.position = new Vector3(-140.0f, 0.0f, 0.0f);

        // Starting from -120 with a 10 unit step parks the flat pool at x = -130 down to -240, 10
        // units to the right of where Start first created it.
        Vector3 newSpawnPos = new Vector3(-120.0f, 0.0f, 0.0f);
        for (int j=0; j < maxPlatforms; ++j)
        {
            newSpawnPos = new Vector3(newSpawnPos.x - 10.0f, newSpawnPos.y, newSpawnPos.z);
            straightPlatforms[j].transform.position = newSpawnPos;
        }

        spiketrapA.transform.position = new Vector3(-50.0f, 0.0f, 0.0f);
        spiketrapB.transform.position = new Vector3(-60.0f, 0.0f, 0.0f);
        haystackA.transform.position = new Vector3(-70.0f, 0.0f, 0.0f);
        haystackB.transform.position = new Vector3(-80.0f, 0.0f, 0.0f);
        windmillA.transform.position = new Vector3(-90.0f, 0.0f, 0.0f);
        windmillB.transform.position = new Vector3(-100.0f, 0.0f, 0.0f);
        barnA.transform.position = new Vector3(-109.0f, 0.0f, 0.0f);
        hutA.transform.position = new Vector3(-118.0f, 0.0f, 0.0f);
        rockA.transform.position = new Vector3(-125.0f, 0.0f, 0.0f);
        rockB.transform.position = new Vector3(-130.0f, 0.0f, 0.0f);
        cornA.transform.position = new Vector3(-135.0f, 0.0f, 0.0f);
        scarecrowA.transform.position = new Vector3(-155.0f, 0.0f, 0.0f);

        // bushes and grass
        bush1.transform.position = new Vector3(-30.0f, 0.0f, 1.0f);
        // Decorations get z offsets of plus or minus 1 so that they sit in front of or behind the
        // course, and SpawnRandomBush scales them by that sign later.
        bush2.transform.position = new Vector3(-25.0f, 0.0f, -1.0f);
        grass1.transform.position = new Vector3(-22.0f, 0.0f, 1.0f);
        grass2.transform.position = new Vector3(-15.0f, 0.0f, -1.0f);
        grass3.transform.position = new Vector3(21.0f, 0.0f, 1.0f);
        
        // make sure there are no random objects left over
        theObjectsControllerScript.DestroyObjects();
    }

    /// <summary>
    /// Returns a starting value for a spawn counter.
    /// </summary>
    private float InitCounterValue(float counter)
    {
        // hacks set some counters to really low values
        // to disable them for specific levels
        if (counter > 512.0f)
            return counter;

        // Counters above 512 are returned unchanged so the 9999 and 999 "off" values stay off; any
        // other counter is scaled by a random value and clamped to between 30 percent and 100
        // percent of its input.
        float newCounter = UnityEngine.Random.value * counter;
        newCounter = Mathf.Clamp(newCounter, counter * 0.3f, counter);

        return newCounter;
    }

    /// <summary>
    /// Each reset draws a fresh countdown from the current min/max, so it must be called after
    /// SetRandomGenerationValues has set the range for the level.
    /// </summary>
    public void ResetPickupCounter()
    {
        pickupCounter = UnityEngine.Random.Range(pickupCounterMin, pickupCounterMax);
    }

    /// <summary>
    /// During smash mode the next obstacle arrives sooner: a roll of 2.0 with a reducer of 0.75
    /// gives 1.25 seconds.
    /// </summary>
    public void ResetObstacleCounter()
    {
        obstacleCounter = UnityEngine.Random.Range(obstacleCounterMin, obstacleCounterMax);
        if (smashModeActive == true)
            obstacleCounter -= smashModeObstTimeReducer;
    }

    public void ResetBarnCounter()
    {
        barnCounter = UnityEngine.Random.Range(barnCounterMin, barnCounterMax);
    }

    public void ResetWindmillCounter()
    {
        windmillCounter = UnityEngine.Random.Range(windmillCounterMin, windmillCounterMax);
    }

    public void ResetChestCounter()
    {
        chestCounter = UnityEngine.Random.Range(chestCounterMin, chestCounterMax);
    }

    public void ResetSpikesCounter()
    {
        spikesCounter = UnityEngine.Random.Range(spikesCounterMin, spikesCounterMax);
    }

    /// <summary>
    /// Fixed 20 second cooldown between heart pickups, regardless of level.
    /// </summary>
    public void ResetHeartCounter()
    {
        heartCounter = 20.0f;
    }

    /// <summary>
    /// Sets up smash mode by setting amount of time
    /// to be active (if greater than zero) with the
    /// chance to spawn objects as way way greater.
    /// </summary>
    public void ResetSmashTimer()
    {
        // Starts at a random point between the reset time and the maximum, which can be negative;
        // smash mode is set on here, and Update switches it off on the next frame if the timer
        // starts below zero.
        if (smashModeTimerMax > 0.0f)
        {
            smashModeActive = true;
            smashModeTimer = UnityEngine.Random.Range(smashModeResetTime, smashModeTimerMax);
        }
        else
        {
            smashModeActive = false;
            smashModeTimer = 0.0f;
        }
    }

    /// <summary>
    /// Sets the different spawn chances per generator.
    /// Values from 0.0f-10.0f are rolled each piece to
    /// see if an item gets spawned.
    /// </summary>
    public void SetRandomGenerationValues()
    {
        // set per-item spawn chance
        //0 = rock
        //1 = spike
        //2 = haystack
        //3 = scarecrow
        //4 = barn
        //5 = attackPickup
        //6 = heartPickup
        //7 = castle
        //8 = gap
        //9 = rampUp
        //10 = rampDown
        //11 = rammer
        //12 = avalanche
        //13 = chicken
        //14 = snowman
        //15 = wind
        //16 = fart
        //17 = lightning
        //18 = rocket
        objSpawnChance[0] = 3.50f;
        // Shared defaults come first, then the level switch overrides some of them, then a second
        // switch overrides a few levels again; every call starts from these defaults, so no value
        // carries over from the previous level.
        objSpawnChance[3] = 2.00f;
        objSpawnChance[2] = 3.50f;
        objSpawnChance[5] = 4.00f;
        objSpawnChance[6] = 1.50f;
        objSpawnChance[13] = 2.00f;
        objSpawnModifier[0] = 0.03f;
        objSpawnModifier[3] = 0.02f;
        objSpawnModifier[2] = 0.03f;
        objSpawnModifier[5] = 0.02f;

        // Chest and chicken counts depend on the scoring type first; individual levels can still
        // override them in the level switch below.
        if (theHudScript.GetCurrentScoringType() == (int)SCORING_TYPE.TIMED_LEVEL)
        {
            numChestsToSpawn = 3;
            numRollersToSpawn = 0;
        }
        else if (theHudScript.GetCurrentScoringType() == (int)SCORING_TYPE.SCORE_LEVEL)
        {
            numChestsToSpawn = 0;
            numRollersToSpawn = 3;
        }
        else if (theHudScript.GetCurrentScoringType() == (int)SCORING_TYPE.BOSS_LEVEL)
        {
            numChestsToSpawn = 0;
            numRollersToSpawn = 0;
        }
        else
        {
            numChestsToSpawn = 2;
            numRollersToSpawn = 2;
        }

        // these values are hacks, changed per-level;
        // this is still just random generation values,
        // not real level design
        barnCounterMin = 12.0f;
        // Shared timer ranges in seconds and gap/ramp odds out of 10, used by any level that the
        // switch below does not change.
        barnCounterMax = 20.0f;
        isHutLevel = false;
        chestCounterMin = 10.0f;
        chestCounterMax = 20.0f;
        obstacleCounterMin = 1.5f;
        obstacleCounterMax = 3.0f;
        pickupCounterMin = 2.0f;
        pickupCounterMax = 5.0f;
        smashModeTimerMax = 0.0f;
        smashModeResetTime = 0.0f;
        smashModeObstTimeReducer = 0.25f;
        spikesCounterMin = 15.0f;
        spikesCounterMax = 25.0f;
        windmillCounterMin = 8.0f;
        windmillCounterMax = 15.0f;
        gapChance = 0.075f;
        gapUpChance = 0.04f;
        gapDownChance = 0.06f;
        rampUpChance = 1.0f;
        rampDownChance = 0.5f;

        // Set values per LEVEL
        switch (theHudScript.GetCurrentLevelNum())
        {
            // easy (+ TUTORIAL)
            case (int)LEVELS.TUTORIAL:
                // These levels keep every default value.
                break;
            case (int)LEVELS.PRACTICE:
                break;
            case (int)LEVELS.ARMOR:
                // Level-specific tuning: an odds value of 0 turns the item off, and a 9999 range
                // keeps that timer from running out in normal play.
                objSpawnChance[3] = 0.0f;   //scarecrow
                objSpawnChance[2] = 0.0f;   //haystack
                objSpawnChance[13] = 0.0f;  //chicken
                objSpawnModifier[3] = 0.0f; //scarecrow
                numChestsToSpawn = 3;
                numRollersToSpawn = 0;
                barnCounterMin = 9999.0f;
                barnCounterMax = 9999.0f;
                chestCounterMin = 2.0f;
                chestCounterMax = 6.0f;
                obstacleCounterMin = 2.5f;
                obstacleCounterMax = 4.0f;
                pickupCounterMin = 2.0f;
                pickupCounterMax = 4.0f;
                spikesCounterMin = 8.0f;
                spikesCounterMax = 16.0f;
                windmillCounterMin = 5.0f;
                windmillCounterMax = 12.0f;
                gapUpChance = 0.06f;
                gapDownChance = 0.12f;
                rampUpChance = 0.7f;
                rampDownChance = 0.3f;
                break;
            case (int)LEVELS.SWEETS:
                objSpawnChance[0] = 4.00f;  //rock
                objSpawnChance[3] = 0.0f;   //scarecrow
                objSpawnChance[2] = 3.00f;  //haystack
                objSpawnChance[13] = 0.0f;  //chicken
                objSpawnModifier[0] = 0.30f;//rock
                objSpawnModifier[3] = 0.0f; //scarecrow
                numChestsToSpawn = 0;       //gold chests
                numRollersToSpawn = 0;      //chickens
                barnCounterMin = 9999.0f;   //barn
                barnCounterMax = 9999.0f;   //barn
                chestCounterMin = 9999.0f;  //chest
                chestCounterMax = 9999.0f;  //chest
                obstacleCounterMin = 1.75f;
                obstacleCounterMax = 2.50f;
                pickupCounterMin = 1.50f;   //pickup
                pickupCounterMax = 3.50f;   //pickup
                // A 30 second maximum with a -20 reset gives 30 seconds of smash mode, then 20
                // seconds without it, repeating.
                smashModeTimerMax = 30.0f;
                smashModeResetTime = -20.0f;
                smashModeObstTimeReducer = 0.75f;
                gapChance = 0.125f;         //gap
                gapUpChance = 0.05f;        //ramp up
                gapDownChance = 0.10f;      //ramp down
                rampUpChance = 1.0f;        //ramp up over ramp down
                rampDownChance = 0.5f;      //ramp up
                break;
            case (int)LEVELS.ROLLERS:
                objSpawnChance[0] = 3.00f;  //rock
                objSpawnChance[3] = 0.0f;   //scarecrow
                objSpawnChance[2] = 4.00f;  //haystack
                objSpawnChance[13] = 8.00f; //chicken
                objSpawnModifier[3] = 0.0f; //scarecrow
                numChestsToSpawn = 0;       //gold chests
                numRollersToSpawn = 3;      //chickens
                barnCounterMin = 8.0f;      //barn
                barnCounterMax = 18.0f;     //barn
                chestCounterMin = 9999.0f;  //chest
                chestCounterMax = 9999.0f;  //chest
                windmillCounterMin = 9999.0f;   //windmill
                windmillCounterMax = 9999.0f;   //windmill
                gapChance = 0.125f;         //gap
                gapUpChance = 0.1f;         //ramp up
                gapDownChance = 0.075f;     //ramp down
                rampUpChance = 0.4f;        //ramp up over ramp down
                rampDownChance = 1.0f;      //ramp up
                break;

            // medium
            case (int)LEVELS.BREADED:
                objSpawnChance[0] = 0.0f;   //rock
                objSpawnChance[3] = 3.00f;  //scarecrow
                objSpawnChance[2] = 4.50f;  //haystack
                objSpawnChance[13] = 5.00f; //chicken
                objSpawnModifier[0] = 0.0f; //rock
                barnCounterMin = 9999.0f;   //barn
                barnCounterMax = 9999.0f;   //barn
                chestCounterMin = 9999.0f;  //chest
                chestCounterMax = 9999.0f;  //chest
                obstacleCounterMin = 3.0f;
                obstacleCounterMax = 5.0f;
                pickupCounterMin = 3.0f;    //pickup
                pickupCounterMax = 4.0f;    //pickup
                spikesCounterMin = 10.0f;   //spike
                spikesCounterMax = 12.0f;   //spike
                windmillCounterMin = 9999.0f;   //windmill
                windmillCounterMax = 9999.0f;   //windmill
                // Setting the gap chances to zero leaves only the gap-down band (its default 0.06)
                // and spike pits, so level gaps and gap-ups never appear here.
                gapChance = 0.0f;           //gap
                gapUpChance = 0.0f;         //ramp up
                break;
            case (int)LEVELS.MICE:
                objSpawnChance[13] = 10.0f; //chicken
                objSpawnChance[0] = 0.0f;   //rock
                objSpawnChance[2] = 7.0f;   //haystack
                barnCounterMin = 15.0f;     //barn
                barnCounterMax = 25.0f;     //barn
                // 999 is still above the 512 limit in InitCounterValue, so these timers are not
                // shortened at the start and are effectively off.
                chestCounterMin = 999.0f;   //chest
                chestCounterMax = 999.0f;   //chest
                obstacleCounterMin = 3.0f;
                obstacleCounterMax = 5.0f;
                spikesCounterMin = 8.0f;    //spike
                spikesCounterMax = 14.0f;   //spike
                windmillCounterMin = 999.0f;   //windmill
                windmillCounterMax = 999.0f;   //windmill
                gapChance = 0.025f;         //gap
                gapUpChance = 0.025f;       //ramp up
                break;
            case (int)LEVELS.GOLDEN:
                objSpawnChance[13] = 0.0f;  //chicken
                objSpawnModifier[0] = 0.01f;//rock
                objSpawnModifier[2] = 0.0f; //haystack
                barnCounterMin = 9999.0f;   //barn
                barnCounterMax = 9999.0f;   //barn
                // Hut levels use the barn timer for the hut; the 9999 set here is replaced by the
                // 20 to 40 range in ResetObject.
                isHutLevel = true;
                chestCounterMin = 3.0f;
                chestCounterMax = 6.0f;
                obstacleCounterMin = 3.0f;
                obstacleCounterMax = 7.0f;
                spikesCounterMin = 16.0f;   //spike
                spikesCounterMax = 20.0f;   //spike
                windmillCounterMin = 999.0f;   //windmill
                windmillCounterMax = 999.0f;   //windmill
                gapChance = 0.025f;         //gap
                gapUpChance = 0.025f;       //ramp up
                break;
            case (int)LEVELS.GLASS:
                objSpawnChance[0] = 4.50f;  //rock
                objSpawnChance[3] = 1.00f;  //scarecrow
                objSpawnChance[2] = 2.00f;  //haystack
                objSpawnChance[13] = 0.0f;  //chicken
                barnCounterMin = 9999.0f;   //barn
                barnCounterMax = 9999.0f;   //barn
                isHutLevel = true;
                chestCounterMin = 9999.0f;  //chest
                chestCounterMax = 9999.0f;  //chest
                pickupCounterMin = 1.0f;    //pickup
                pickupCounterMax = 4.0f;    //pickup
                smashModeTimerMax = 10.0f;
                smashModeResetTime = -20.0f;
                smashModeObstTimeReducer = 0.75f;
                windmillCounterMin = 999.0f;   //windmill
                windmillCounterMax = 999.0f;   //windmill
                gapChance = 0.025f;         //gap
                gapUpChance = 0.025f;       //ramp up
                break;
            // These levels fall through to the shared defaults.
            case (int)LEVELS.JELLY:
            case (int)LEVELS.FRICASSEE:
            case (int)LEVELS.POULET:
            case (int)LEVELS.COFFEE:
            case (int)LEVELS.BOWLED:
                break;

            // hard
            case (int)LEVELS.MAZE:
            case (int)LEVELS.CHICKEN:
            case (int)LEVELS.PIZZA:
            case (int)LEVELS.PEPPERONI:
            case (int)LEVELS.PARROT:
                // These five levels share one block; the second switch then changes spikes,
                // windmills and gaps again for two of them.
                objSpawnChance[0] = 1.5f;   //rock
                objSpawnChance[3] = 1.0f;   //scarecrow
                objSpawnChance[2] = 1.5f;   //haystack
                objSpawnChance[13] = 0.0f;  //chicken
                barnCounterMin = 9999.0f;   //barn
                barnCounterMax = 9999.0f;   //barn
                isHutLevel = true;
                chestCounterMin = 4.0f;
                chestCounterMax = 6.0f;
                obstacleCounterMin = 4.0f;
                obstacleCounterMax = 8.0f;
                pickupCounterMin = 2.5f;    //pickup
                pickupCounterMax = 4.0f;    //pickup
                spikesCounterMin = 20.0f;   //spike
                spikesCounterMax = 30.0f;   //spike
                windmillCounterMin = 2.0f;   //windmill
                windmillCounterMax = 6.0f;   //windmill
                gapChance = 0.1f;           //gap
                gapUpChance = 0.05f;        //ramp up
                // A gap-down band of 0.75 out of 10 makes drops much more common than the 0.06
                // default, as long as the spawn height is above 2.
                gapDownChance = 0.75f;      //ramp down
                rampUpChance = 1.0f;        //ramp up over ramp down
                rampDownChance = 0.1f;      //ramp up
                break;
            case (int)LEVELS.RECALL:
            case (int)LEVELS.BALLS:
            case (int)LEVELS.TOFU:
            case (int)LEVELS.WINGS:
            case (int)LEVELS.BOSS:
                // The chicken odds of 7 apply both to haystack chicken rolls and to allowing barn
                // chickens.
                objSpawnChance[13] = 7.0f;  //chicken
                objSpawnChance[0] = 1.5f;   //rock
                objSpawnChance[3] = 2.0f;   //scarecrow
                objSpawnChance[2] = 3.5f;   //haystack
                barnCounterMin = 10.0f;     //barn
                barnCounterMax = 18.0f;     //barn
                chestCounterMin = 9999.0f;  //chest
                chestCounterMax = 9999.0f;  //chest
                obstacleCounterMin = 1.5f;
                obstacleCounterMax = 3.0f;
                break;
            case (int)LEVELS.WINGIE:
            case (int)LEVELS.NUGGIE:
            case (int)LEVELS.WINGIE_BOSS:
            case (int)LEVELS.E3_DEMO:
            case (int)LEVELS.E3_DEMO_WIN:
                objSpawnChance[0] = 5.0f;   //rock
                objSpawnChance[3] = 0.0f;   //scarecrow
                objSpawnChance[2] = 2.0f;   //haystack
                // Heart odds are raised here; hearts still need the player to be hurt and their 20
                // second cooldown to have passed.
                objSpawnChance[6] = 3.5f;   //heartPickup
                objSpawnChance[13] = 0.0f;  //chicken
                objSpawnModifier[0] = 0.075f;//rock
                barnCounterMin = 9999.0f;   //barn
                barnCounterMax = 9999.0f;   //barn
                isHutLevel = true;
                chestCounterMin = 9999.0f;  //chest
                chestCounterMax = 9999.0f;  //chest
                obstacleCounterMin = 2.25f;
                obstacleCounterMax = 3.25f;
                pickupCounterMin = 1.50f;   //pickup
                pickupCounterMax = 4.00f;   //pickup
                smashModeTimerMax = 15.0f;
                smashModeResetTime = -35.0f;
                smashModeObstTimeReducer = 0.5f;
                break;

            default:
                break;
        }

        // Override a few vars for special levels;
        // this is so levels that reuse settings aren't
        // as confusing to read
        switch (theHudScript.GetCurrentLevelNum())
        {
            // Overrides applied after the shared blocks, so these levels keep the rest of their
            // group's values and change only the ones listed.
            case (int)LEVELS.PEPPERONI:
            case (int)LEVELS.PARROT:
                spikesCounterMin = 8.0f;    //spike
                spikesCounterMax = 16.0f;   //spike
                windmillCounterMin = 1.5f;  //windmill
                windmillCounterMax = 5.0f;  //windmill
                gapChance = 0.125f;         //gap
                gapUpChance = 0.075f;       //ramp up
                break;
            case (int)LEVELS.WINGIE_BOSS:
            case (int)LEVELS.E3_DEMO:
            case (int)LEVELS.E3_DEMO_WIN:
                obstacleCounterMin = 2.50f;
                obstacleCounterMax = 3.50f;
                spikesCounterMin = 8.0f;    //spike
                spikesCounterMax = 15.0f;   //spike
                // A 30 second maximum with a -20 reset, plus a 1.25 second obstacle reduction,
                // makes smash phases long and obstacles during them very frequent.
                smashModeTimerMax = 30.0f;
                smashModeResetTime = -20.0f;
                smashModeObstTimeReducer = 1.25f;
                gapChance = 0.25f;          //gap
                gapUpChance = 0.15f;        //ramp up
                gapDownChance = 0.15f;      //ramp down
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Setter for castle distance.
    /// </summary>
    public void SetCastleDistance(int castleDist)
    {
        // A negative distance pushes the castle to 9999999, so the castle sequence is effectively
        // never reached.
        if (castleDist < 0)
            castleDistance = 9999999.0f;
        else
            castleDistance = castleDist;
    }

    /// <summary>
    /// Getter for castle distance.
    /// </summary>
    public float GetCastleDistance()
    {
        return castleDistance;
    }

    /// <summary>
    /// Generates a level section.
    /// </summary>
    private void GenerateLevelSection()
    {
        // The next piece starts where the previous one ended: for a previous piece with a
        // terrainSize entry of 10 wide and +1 high at (100, 2), it starts at (110, 3) before any
        // extra distance is added.
        Vector3 newSpawnPos = headObj.transform.position;
        newSpawnPos.x += terrainSize[0][lastTerrainSpawned];
        newSpawnPos.y += terrainSize[1][lastTerrainSpawned];
        this.newSpawnPos = new Vector2(newSpawnPos.x, newSpawnPos.y);

        // if no pieces are available to spawn, fill the terrain list "randomly"
        if (!terrainSpawnList.IsPieceAvailable())
            PopulateTerrainSpawnList(this.newSpawnPos);

        // get next piece and spawn it
        RandomPieceInfo nextPiece = terrainSpawnList.Pop();
        // An INVALID piece is logged and nothing is placed, so the trigger does not move for this
        // call.
        if (nextPiece.terrainNum == (int)TERRAIN_IDS.INVALID)
        {
            Debug.LogError("GenerateLevelSelection ERROR: nextPiece invalid: " + nextPiece.terrainNum);
            return;
        }

        // add "extra" spawn distance for gaps and height changes
        this.newSpawnPos.x += nextPiece.extraSpawnDist.x;
        this.newSpawnPos.y += nextPiece.extraSpawnDist.y;

        // spawn piece
        bool allowExtraFloor = true;
        // Pieces that carry a large object get no bush, so decoration does not overlap it.
        if (nextPiece.objectToSpawn == (int)TERRAIN_OBJECT_SPAWNED_LAST.SCARECROW ||
            nextPiece.objectToSpawn == (int)TERRAIN_OBJECT_SPAWNED_LAST.SPIKETRAP ||
            nextPiece.objectToSpawn == (int)TERRAIN_OBJECT_SPAWNED_LAST.MALLET ||
            nextPiece.objectToSpawn == (int)TERRAIN_OBJECT_SPAWNED_LAST.BARN ||
            nextPiece.objectToSpawn == (int)TERRAIN_OBJECT_SPAWNED_LAST.WINDMILL)
        {
            allowExtraFloor = false;
        }
        SpawnTerrain(nextPiece.terrainNum, this.newSpawnPos, nextPiece.extraSpawnDist.x, allowExtraFloor);
        //spawn objects
        Vector3 objSpawnPos = new Vector3(this.newSpawnPos.x, this.newSpawnPos.y + terrainSize[1][lastTerrainSpawned], 0.0f);
        switch (nextPiece.objectToSpawn)
        {
            case (int)TERRAIN_OBJECT_SPAWNED_LAST.BARN:
                // Barns and spike pits delay the next regular obstacle by 0.25 seconds, so
                // obstacles do not crowd the feature.
                obstacleCounter += 0.25f;
                if (isHutLevel == false)
                {
                    if (barnA != null)
                    {
                        barnA.transform.position = objSpawnPos;
                        SpawnRandomChickens(objSpawnPos, false);
                    }
                }
                else
                {
                    if (hutA != null)
                    {
                        hutA.transform.position = objSpawnPos;
                        hutA.BroadcastMessage("ResetObject");
                    }
                }
                break;
            case (int)TERRAIN_OBJECT_SPAWNED_LAST.SPIKETRAP:
                obstacleCounter += 0.25f;
                // Both traps move only once the second trap is more than 20 units behind the
                // player, so a pit that is still in view is never taken. The first trap goes 0.5
                // to 2 units into the piece and the second 3.5 to 4.5 units after it.
                if (spiketrapB.transform.position.x < thePlayer.transform.position.x - 20.0f)
                {
                    objSpawnPos = new Vector3(objSpawnPos.x + UnityEngine.Random.Range(0.5f, 2.0f), objSpawnPos.y, objSpawnPos.z);
                    spiketrapA.transform.position = objSpawnPos;
                    objSpawnPos = new Vector3(objSpawnPos.x + UnityEngine.Random.Range(3.5f, 4.5f), objSpawnPos.y, objSpawnPos.z);
                    spiketrapB.transform.position = objSpawnPos;
                }
                break;
            case (int)TERRAIN_OBJECT_SPAWNED_LAST.WINDMILL:
                if (obstacleSpawnValid[lastTerrainSpawned])
                    SpawnWindmill(objSpawnPos);
                break;
            case (int)TERRAIN_OBJECT_SPAWNED_LAST.CASTLE:
                SpawnCastle(objSpawnPos);
                break;
            case (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE:
                // A due chest takes priority over a pickup on the same piece; obstacles are
                // checked separately and can share a piece with either.
                if (chestCounter < 0.0f && numChests < numChestsMax)
                {
                    Vector3 chestSpawnPos = new Vector3(objSpawnPos.x, objSpawnPos.y + UnityEngine.Random.Range(4.0f, 7.0f), objSpawnPos.z);
                    SpawnChest(chestSpawnPos);
                    ResetChestCounter();
                }
                else if (pickupCounter < 0.0f && pickupSpawnValid[lastTerrainSpawned] && castleSpawned == false && SpawnRandomPickup(objSpawnPos, terrainSize[0][lastTerrainSpawned]))
                {
                    ResetPickupCounter();
                }
                if (obstacleCounter < 0.0f && obstacleSpawnValid[lastTerrainSpawned] && castleSpawned == false && SpawnRandomObstacle(objSpawnPos))
                {
                    ResetObstacleCounter();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Share function to spawn a random generated pickup.
    /// </summary>
    protected bool SpawnRandomPickup(Vector3 pos, float xRange)
    {
        // Returns true only if a pickup was actually moved into place, which is what lets the
        // caller reset the pickup countdown.
        Vector3 offset;
        // One roll decides both the heart and the attack pickup, checked in that order.
        float rand = UnityEngine.Random.Range(0.0f, 10.0f);

        // allow a heart spawn if the player is hurt
        if (heartCounter < 0.0f && rand < objSpawnChance[6] && thePlayerScript.GetHealth() < thePlayerScript.GetMaxHealth())
        {
            // don't spawn too close in a column and check base generation giving axe
            if (theObjectsControllerScript.GetAttackPickupPosX() < thePlayer.transform.position.x - 10.0f)
            {
                // Hearts go anywhere across the piece width, 3.5 to 6 units above it, and only
                // while the player's health is below its maximum.
                offset = new Vector3(pos.x + UnityEngine.Random.Range(0.0f, xRange), pos.y + UnityEngine.Random.Range(3.5f, 6.0f), pos.z);
                theObjectsControllerScript.ResetHeartPickup(offset);
                ResetHeartCounter();
                return true;
            }
        }

        // attack pickup
        if (rand < (objSpawnChance[5] + (platsSinceLastObj[5] * objSpawnModifier[5])))
        {
            // don't spawn too close in a column and check base generation giving axe
            if (theObjectsControllerScript.GetAttackPickupPosX() < thePlayer.transform.position.x - 10.0f)
            {
                // The attack pickup's odds grow with the pieces since it last spawned: base 4.0
                // plus 10 pieces times 0.02 gives 4.2, so a roll below 4.2 succeeds. Both branches
                // need the existing attack pickup to be more than 10 units behind the player, so
                // the heart and the attack pickup never stand close together.
                offset = new Vector3(pos.x + UnityEngine.Random.Range(0.0f, xRange), pos.y + UnityEngine.Random.Range(3.0f, 6.0f), pos.z);
                theObjectsControllerScript.ResetAttackPickup(offset);
                platsSinceLastObj[5] = 0;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Share function to spawn a random generated obstacle.
    /// </summary>
    protected bool SpawnRandomObstacle(Vector3 pos)
    {
        // Rejected on piece types where obstacles are not allowed, before any random number is
        // drawn.
        if (obstacleSpawnValid[lastTerrainSpawned] == false)
            return false;
        Vector3 obstaclePos;
        // One roll is compared against stacked bands: rock, then corn/scarecrow, then haystack.
        // With defaults and no bonus, rolls below 3.5 give a rock, below 5.5 corn or a scarecrow,
        // below 9.0 a haystack, and anything else nothing.
        float rand = UnityEngine.Random.Range(0.0f, 10.0f);

        // smash mode makes large floor obstacles, but don't
        // spawn on top of the barn
        if (smashModeActive == true || rand < (objSpawnChance[0] + (platsSinceLastObj[0] * objSpawnModifier[0])))
        {
            // The rock goes between 0.5 units and 3 units from the right end of the piece, 0.85
            // above it; on a 5 wide piece that is an offset of 0.5 to 2.
            obstaclePos = new Vector3(UnityEngine.Random.Range(0.5f, terrainSize[0][lastTerrainSpawned] - 3.0f), 0.85f, 0.0f);
            obstaclePos += pos;
            float distToBarn = (barnA.transform.position - obstaclePos).magnitude;
            // A rock within 20 units of the barn is skipped and false is returned, so the obstacle
            // countdown stays due and the next piece tries again.
            if (distToBarn < 20.0f)
                return false;

            // choose a rock
            if (useRockA == true)
            {
                rockA.transform.position = obstaclePos;
                rockA.SendMessage("ResetObject");
            }
            else
            {
                rockB.transform.position = obstaclePos;
                rockB.SendMessage("ResetObject");
            }
            useRockA = !useRockA;

            // Only the rock's counter is zeroed; the other items keep gaining bonus odds.
            platsSinceLastObj[0] = 0;
            return true;
        }

        // corn and scarecrow
        if (rand < (objSpawnChance[0] + objSpawnChance[3] + (platsSinceLastObj[3] * objSpawnModifier[3])) && terrainSize[0][lastTerrainSpawned] > 5.0f)
        {
            // About 60 percent of these rolls try the corn first; if the corn is still near the
            // player, the scarecrow is tried instead. This band only applies to pieces wider than
            // 5.
            if (UnityEngine.Random.value > 0.4f && cornA.transform.position.x < thePlayer.transform.position.x - 10.0f)
            {
                obstaclePos = new Vector3(2.0f + pos.x, pos.y, pos.z);
                cornA.transform.position = obstaclePos;
                cornA.BroadcastMessage("ResetObject");
                platsSinceLastObj[3] = 0;
            }
            else if (scarecrowA.transform.position.x < thePlayer.transform.position.x - 10.0f)
            {
                obstaclePos = new Vector3(2.0f + pos.x, pos.y, pos.z);
                scarecrowA.transform.position = obstaclePos;
                scarecrowA.BroadcastMessage("ResetObject");
                platsSinceLastObj[3] = 0;
            }
            // Returns true even if both objects were still in use, so the obstacle countdown
            // resets without anything being placed.
            return true;
        }

        // haystack
        if (rand < (objSpawnChance[0] + objSpawnChance[3] + objSpawnChance[2] + (platsSinceLastObj[2] * objSpawnModifier[2])))
        {
            // Haystacks go anywhere from 1 unit to 1 unit short of the piece's end, 1.25 above it,
            // and may bring a chicken with them.
            obstaclePos = new Vector3(UnityEngine.Random.Range(1.0f, terrainSize[0][lastTerrainSpawned] - 1.0f), 1.25f, 0.0f);
            obstaclePos += pos;

            if (useHaystackA == true)
            {
                haystackA.transform.position = obstaclePos;
                haystackA.SendMessage("ResetObject");
            }
            else
            {
                haystackB.transform.position = obstaclePos;
                haystackB.SendMessage("ResetObject");
            }
            SpawnRandomChickens(obstaclePos, true);
            useHaystackA = !useHaystackA;

            platsSinceLastObj[2] = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// At a haystack a chicken appears only if a 0 to 10 roll falls below the chicken odds, while
    /// at a barn one appears whenever the odds are above zero; both stop once numChickensMax
    /// chickens are alive.
    /// </summary>
    private void SpawnRandomChickens(Vector3 pos, bool isSpawnedAtHay)
    {
        if (numChickens >= numChickensMax)
            return;
        float rand = UnityEngine.Random.Range(0.0f, 10.0f);
        if (isSpawnedAtHay == true)
        {
            if (rand < objSpawnChance[13])
                SpawnChicken(pos);
        }
        else
        {
            if (objSpawnChance[13] > 0.0f)
                SpawnChicken(pos);
        }
    }

    /// <summary>
    /// The count rises only when the object controller reports a successful spawn, and it is
    /// clamped so it never exceeds the cap.
    /// </summary>
    private void SpawnChicken(Vector3 pos)
    {
        if (theObjectsControllerScript.SpawnRoller(pos))
            numChickens++;
        if (numChickens > numChickensMax)
            numChickens = numChickensMax;
    }

    /// <summary>
    /// Called when a chicken is removed, so a new one may spawn; the count never drops below zero.
    /// </summary>
    public void ChickenWasDeleted()
    {
        numChickens--;
        if (numChickens < 0)
            numChickens = 0;
    }

    public void ChestWasDeleted()
    {
        numChests--;
        if (numChests < 0)
            numChests = 0;
    }

    /// <summary>
    /// Same bookkeeping as SpawnChicken: count only successful spawns, clamped to numChestsMax.
    /// </summary>
    private void SpawnChest(Vector3 pos)
    {
        if (theObjectsControllerScript.SpawnChest(pos))
            numChests++;
        if (numChests > numChestsMax)
            numChests = numChestsMax;
    }

    /// <summary>
    /// Appends one or more pieces to the queue, chosen by position, timers and random rolls;
    /// GenerateLevelSection then places them one per call.
    /// </summary>
    private void PopulateTerrainSpawnList(Vector2 newSpawnPos)
    {
        // load the castle if near last flag
        float rand = 0.0f;
        // Loading starts 250 units before the castle point (at x = 1250 for the default 1500), so
        // the scenes have time to load before SpawnCastle needs them; castleLoaded stops the load
        // from repeating.
        if (castleLoaded == 0 && newSpawnPos.x > castleDistance - 250.0f)
            LoadCastle();

        // castle map is different; choose only first piece to spawn
        if (newSpawnPos.x > castleDistance)
        {
            // The first refill past the castle point queues a flat piece and then the castle
            // piece; every later refill queues plain flat pieces, so the course goes on flat after
            // the castle.
            if (castleSpawned == false)
            {
                AddTerrainInfoToList((int)TERRAIN_IDS.FLAT_TERRAIN_PLATFORM, (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE, new Vector2(0.0f, 0.0f));
                AddTerrainInfoToList((int)TERRAIN_IDS.FLAT_TERRAIN_PLATFORM, (int)TERRAIN_OBJECT_SPAWNED_LAST.CASTLE, new Vector2(0.0f, 0.0f));
                castleSpawned = true;
            }
            else
            {
                AddTerrainInfoToList((int)TERRAIN_IDS.FLAT_TERRAIN_PLATFORM, (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE, new Vector2(0.0f, 0.0f));
            }
        }
        else
        {
            // These offsets become each queued piece's extraSpawnDist and are rounded to whole
            // units in most branches.
            float xAdjustment = 0.0f;   // amt to move spawn point once each piece is spawned
            float yPoint = 0.0f;        // y value to adjust spawn for "ramp" pieces
            rand = UnityEngine.Random.Range(0.0f, 10.0f);

            // spike pit
            if (spikesCounter <= 0.0f && newSpawnPos.y > 1.0f)
            {
                // A spike pit needs its countdown used up and a spawn height above 1. It queues a
                // right cap, a lower platform carrying the traps, another right cap and a platform
                // that climbs back up.
                AddTerrainInfoToList((int)TERRAIN_IDS.GAP, (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE, new Vector2(0.0f, 0.0f));
                ResetSpikesCounter();

                xAdjustment = UnityEngine.Random.Range(1.1f, 2.1f);
                xAdjustment = Mathf.Round(xAdjustment);
                // Rounded drop for the trap platform, typically -4 or -3; the climb-out then draws
                // from the matching rise up to 4.3, so a drop of 3 is followed by a rise of 3 or 4
                // and the path ends no lower than it started.
                yPoint = UnityEngine.Random.Range(-4.2f, -2.5f);
                yPoint = Mathf.Round(yPoint);
                AddTerrainInfoToList((int)TERRAIN_IDS.CAP_LEFT, (int)TERRAIN_OBJECT_SPAWNED_LAST.SPIKETRAP, new Vector2(xAdjustment, yPoint));
                AddTerrainInfoToList((int)TERRAIN_IDS.GAP, (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE, new Vector2(0.0f, 0.0f));

                xAdjustment = UnityEngine.Random.Range(1.1f, 2.1f);
                xAdjustment = Mathf.Round(xAdjustment);
                yPoint = UnityEngine.Random.Range(-yPoint, 4.3f);
                yPoint = Mathf.Round(yPoint);
                AddTerrainInfoToList((int)TERRAIN_IDS.CAP_LEFT, (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE, new Vector2(xAdjustment, yPoint));
            }
            // gaps/ramps
            else if (rand < gapUpChance && newSpawnPos.y < MAX_HEIGHT)
            {
                // Gap up: a rounded 3 to 6 unit gap landing 1 or 2 units higher, only while below
                // MAX_HEIGHT.
                AddTerrainInfoToList((int)TERRAIN_IDS.GAP, (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE, new Vector2(0.0f, 0.0f));
                
                xAdjustment = UnityEngine.Random.Range(3.0f, 6.0f);
                xAdjustment = Mathf.Round(xAdjustment);
                yPoint = UnityEngine.Random.Range(1.4f, 2.4f);
                yPoint = Mathf.Round(yPoint);
                AddTerrainInfoToList((int)TERRAIN_IDS.CAP_LEFT, (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE, new Vector2(xAdjustment, yPoint));
            }
            else if (rand < gapUpChance + gapDownChance && newSpawnPos.y > 2.0f)
            {
                // Gap down: a rounded 3 to 7 unit gap landing 2 to 4 units lower, only while the
                // spawn height is above 2.
                AddTerrainInfoToList((int)TERRAIN_IDS.GAP, (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE, new Vector2(0.0f, 0.0f));
                xAdjustment = UnityEngine.Random.Range(3.0f, 7.0f);
                xAdjustment = Mathf.Round(xAdjustment);
                yPoint = UnityEngine.Random.Range(-4.2f, -2.2f);
                yPoint = Mathf.Round(yPoint);
                AddTerrainInfoToList((int)TERRAIN_IDS.CAP_LEFT, (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE, new Vector2(xAdjustment, yPoint));
            }
            else if (rand < gapUpChance + gapDownChance + gapChance)
            {
                // Level gap: its width grows with the player's speed, with the widest range used
                // only while above a height of 2.8.
                AddTerrainInfoToList((int)TERRAIN_IDS.GAP, (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE, new Vector2(0.0f, 0.0f));
                // Speed is judged by how close the minimum forward speed is to the maximum: above
                // 80 percent allows 6 to 20 units, above 60 percent 6 to 16, and otherwise 6 to
                // 13.
                if (newSpawnPos.y > 2.8f && thePlayerScript.GetForwardSpeedMin() > (thePlayerScript.GetForwardSpeedMax() * 0.8))
                {
                    xAdjustment = UnityEngine.Random.Range(6.0f, 20.0f);
                }
                else if (newSpawnPos.y > 2.8f && thePlayerScript.GetForwardSpeedMin() > (thePlayerScript.GetForwardSpeedMax() * 0.6))
                {
                    xAdjustment = UnityEngine.Random.Range(6.0f, 16.0f);
                }
                else
                {
                    xAdjustment = UnityEngine.Random.Range(6.0f, 13.0f);
                }
                // Shorter jumps may land higher: below 8.5 units they rise 1 or 2, below 10 units
                // 1 to 3, and wider gaps stay level.
                if (xAdjustment < 8.5f)
                {
                    yPoint = UnityEngine.Random.Range(0.9f, 2.4f);
                    yPoint = Mathf.Round(yPoint);
                }
                else if (xAdjustment < 10.0f)
                {
                    yPoint = UnityEngine.Random.Range(1.2f, 3.2f);
                    yPoint = Mathf.Round(yPoint);
                }
                xAdjustment = Mathf.Round(xAdjustment);
                // A gap of 13 or more is split with a trap platform in the middle. Example: a 16
                // unit gap places a spike platform 3 units in and 5 down, then a 6 unit gap to a
                // landing 2 to 4 above that platform, which ends 1 to 3 below where the gap began.
                if (xAdjustment > 12.5)
                {
                    AddTerrainInfoToList((int)TERRAIN_IDS.CAP_LEFT, (int)TERRAIN_OBJECT_SPAWNED_LAST.SPIKETRAP, new Vector2((xAdjustment - 10.0f) * 0.5f, -5.0f));
                    AddTerrainInfoToList((int)TERRAIN_IDS.GAP, (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE, new Vector2(0.0f, 0.0f));
                    xAdjustment -= 10.0f;
                    yPoint = UnityEngine.Random.Range(2.0f, 4.0f);
                }
                AddTerrainInfoToList((int)TERRAIN_IDS.CAP_LEFT, (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE, new Vector2(xAdjustment, yPoint));
            }

            // A second, independent roll picks the piece that follows any gap. With up odds of 1.0
            // and down odds of 0.5, that is a 10 percent up ramp, a 5 percent down ramp and an 85
            // percent flat branch, height limits permitting.
            rand = UnityEngine.Random.Range(0.0f, 10.0f);
            if (rand < rampUpChance && newSpawnPos.y < MAX_HEIGHT)
            {
                AddTerrainInfoToList((int)TERRAIN_IDS.RAMP_UP, (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE, new Vector2(0.0f, 0.0f));
            }
            else if (rand < (rampDownChance + rampUpChance) && newSpawnPos.y > 1.0f)
            {
                AddTerrainInfoToList((int)TERRAIN_IDS.RAMP_DOWN, (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE, new Vector2(0.0f, 0.0f));
            }
            else
            {
                // barn
                if (barnCounter < 0.0f && isHutLevel == false && barnA.transform.position.x < thePlayer.transform.position.x - 20.0f)
                {
                    // The barn or hut is queued only when it is already 20 units behind the
                    // player, because the single pooled copy is moved and must be out of view
                    // first.
                    ResetBarnCounter();
                    AddTerrainInfoToList((int)TERRAIN_IDS.FLAT_TERRAIN_PLATFORM, (int)TERRAIN_OBJECT_SPAWNED_LAST.BARN, new Vector2(0.0f, 0.0f));
                }
                else if (barnCounter < 0.0f && isHutLevel == true && hutA.transform.position.x < thePlayer.transform.position.x - 20.0f)
                {
                    ResetBarnCounter();
                    AddTerrainInfoToList((int)TERRAIN_IDS.FLAT_TERRAIN_PLATFORM, (int)TERRAIN_OBJECT_SPAWNED_LAST.BARN, new Vector2(0.0f, 0.0f));
                }
                else if (windmillCounter < 0.0f)
                {
                    // A windmill takes the flat slot only when no barn or hut was queued, so the
                    // two never share one refill.
                    ResetWindmillCounter();
                    AddTerrainInfoToList((int)TERRAIN_IDS.FLAT_TERRAIN_PLATFORM, (int)TERRAIN_OBJECT_SPAWNED_LAST.WINDMILL, new Vector2(0.0f, 0.0f));
                }
 
                // The flat branch always ends with a plain flat piece, after any feature piece.
                AddTerrainInfoToList((int)TERRAIN_IDS.FLAT_TERRAIN_PLATFORM, (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE, new Vector2(0.0f, 0.0f));
            }
        }
    }

    /// <summary>
    /// Wraps one queue entry. objectToSpawn is set only for real objects; for NONE it keeps
    /// whatever ClearInfo gives it.
    /// </summary>
    private void AddTerrainInfoToList(int newTerrain, int spawnObjNum, Vector2 offset)
    {
        RandomPieceInfo newInfo = new RandomPieceInfo();
        newInfo.ClearInfo();
        newInfo.terrainNum = newTerrain;
        if (spawnObjNum != (int)TERRAIN_OBJECT_SPAWNED_LAST.NONE)
            newInfo.objectToSpawn = spawnObjNum;
        newInfo.extraSpawnDist.x = offset.x;
        newInfo.extraSpawnDist.y = offset.y;
        terrainSpawnList.Add(newInfo);
    }

    /// <summary>
    /// Given a position and terrain number, will "warp" that terrain into the correct position.
    /// Optionally, decoration is spawned on flat pieces.
    /// </summary>
    protected bool SpawnTerrain(int num, Vector3 pos, float xExtraDist, bool spawnObjects)
    {
        // Negative terrain ids, including INVALID if it is negative, are turned into id 0 before
        // lookup.
        int terrainNumAdjusted = num >= 0 ? num : 0;

        // try to reuse terrain instead of spawing a new platform
        headObj = WarpAvailableTerrainPiece(terrainNumAdjusted, pos);

        // if there are no free platform pieces of the correct
        // type, spawn a new piece of terrain and use it instead
        if (headObj == null)
        {
            // When no pooled piece is free a new one is instantiated; it never joins the pool, so
            // each such case adds one object to the scene.
            Debug.LogError("WarpAvailableTerrainPiece FAILED, spawning new piece: " + terrainNumAdjusted);
            headObj = SpawnObject(terrainList[terrainNumAdjusted], pos);
        }

        // save last platform spawned
        lastTerrainSpawned = terrainNumAdjusted;

        // more stuff done to the headObj
        if (headObj != null)
        {
            // Bushes go only on plain flat pieces whose caller allowed extra decoration.
            if (spawnObjects == true && num == (int)TERRAIN_IDS.FLAT_TERRAIN_PLATFORM)
            {
                SpawnRandomBush(pos);
            }
            // Every placed piece ages every item counter by one, which feeds the bonus odds in the
            // pickup and obstacle rolls.
            IncrementTerrainCounter(1);
            MoveTrigger(terrainSize[0][lastTerrainSpawned] + xExtraDist);
            theObjectsControllerScript.SetSpawnHeight(headObj.transform.position.y);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Takes pooled objects and "warps" them into other spawned platforms.
    /// </summary>
    private GameObject WarpAvailableTerrainPiece(int num, Vector3 pos)
    {
        // Returns a pooled piece moved to pos, or null when none of the right type is at least 15
        // units behind the player.
        switch (num)
        {
            case (int)TERRAIN_IDS.FLAT_TERRAIN_PLATFORM:
                currentPlatform++;
                if (currentPlatform >= maxPlatforms)
                    currentPlatform = 0;
                // Only the next slot in the rotation is checked; if that one platform is still
                // near the player, no other slot is tried and SpawnTerrain creates a new platform.
                if (straightPlatforms[currentPlatform].transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    straightPlatforms[currentPlatform].transform.position = pos;
                    return straightPlatforms[currentPlatform];
                }
                break;
            // Left caps come from their three copies, tried in order A, B, C.
            case (int)TERRAIN_IDS.CAP_LEFT:
                if (capLeftA.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    capLeftA.transform.position = pos;
                    return capLeftA;
                }
                else if (capLeftB.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    capLeftB.transform.position = pos;
                    return capLeftB;
                }
                else if (capLeftC.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    capLeftC.transform.position = pos;
                    return capLeftC;
                }
                break;
            // GAP pieces are right caps, the end of the platform before a gap.
            case (int)TERRAIN_IDS.GAP:
                if (capRightA.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    capRightA.transform.position = pos;
                    return capRightA;
                }
                else if (capRightB.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    capRightB.transform.position = pos;
                    return capRightB;
                }
                else if (capRightC.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    capRightC.transform.position = pos;
                    return capRightC;
                }
                break;
            case (int)TERRAIN_IDS.RAMP_UP:
                if (rampUpA.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    rampUpA.transform.position = pos;
                    return rampUpA;
                }
                else if (rampUpB.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    rampUpB.transform.position = pos;
                    return rampUpB;
                }
                else if (rampUpC.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    rampUpC.transform.position = pos;
                    return rampUpC;
                }
                break;
            case (int)TERRAIN_IDS.RAMP_DOWN:
                if (rampDownA.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    rampDownA.transform.position = pos;
                    return rampDownA;
                }
                else if (rampDownB.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    rampDownB.transform.position = pos;
                    return rampDownB;
                }
                else if (rampDownC.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    rampDownC.transform.position = pos;
                    return rampDownC;
                }
                break;
            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// More siloed bush spawner that goes through a pool
    /// and replaces pool objects with new ones.
    /// </summary>
    protected void SpawnRandomBush(Vector3 pos)
    {
        // skip some pieces at random
        if (UnityEngine.Random.value < 0.3f)
            return;

        // don't spawn things near castle
        if (castleLoaded > 0)
            return;

        // After the 30 percent skip and the castle check, a decoration lands 2.5 to 8.75 units
        // into the piece and 0.75 to 1.5 units in front of or behind the course.
        GameObject randBush = null;
        float zOffset = UnityEngine.Random.Range(0.75f, 1.5f);
        if (UnityEngine.Random.value > 0.5f)
            zOffset *= -1.0f;
        Vector3 newBushPos = new Vector3(UnityEngine.Random.Range(2.5f, 8.75f), 0.0f, zOffset);
        newBushPos += pos;
        // The index advances before the switch, so the cycle runs 1, 2, 3, 4, 5, 6, 7, 0.
        bushToSpawn++;
        if (bushToSpawn > 7)
            bushToSpawn = 0;

        // Each object is moved only if it is 15 units behind the player, but it is still selected,
        // so the scaling below applies to its current position whether or not it moved.
        switch (bushToSpawn)
        {
            case 0:
                if (bush1.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    bush1.transform.position = newBushPos;
                }
                randBush = bush1;
                break;
            case 1:
                if (grass1.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    grass1.transform.position = newBushPos;
                }
                randBush = grass1;
                break;
            case 2:
                if (bush2.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    bush2.transform.position = newBushPos;
                }
                randBush = bush2;
                break;
            case 3:
                if (grass2.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    grass2.transform.position = newBushPos;
                }
                randBush = grass2;
                break;
            case 4:
                if (grass3.transform.position.x < thePlayer.transform.position.x - 15.0f)
                {
                    grass3.transform.position = newBushPos;
                }
                randBush = grass3;
                break;
        }
        // shrink decoration placed in front
        if (randBush != null)
        {
            // Decorations in front of the course (negative z) are drawn at 60 percent size, and
            // the ones behind at full size.
            if (randBush.transform.position.z < 0.0f)
            {
                randBush.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            else
            {
                randBush.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Given an object and a position, will spawn a new object
    /// and return it as a GameObject.
    /// </summary>
    public GameObject SpawnObject(Object obj, Vector3 pos)
    {
        // Creates a copy of the prefab and places it.
        GameObject temp = Instantiate(obj) as GameObject;
        temp.transform.position = pos;
        return temp;
    }

    /// <summary>
    /// Windmills alternate between two copies, each placed 0.5 to 3 units into the piece with a
    /// random 0.9 to 1.15 scale on x and y.
    /// </summary>
    private void SpawnWindmill(Vector3 pos)
    {
        float randScale = UnityEngine.Random.Range(0.9f, 1.15f);
        pos = new Vector3(pos.x + UnityEngine.Random.Range(0.5f, 3.0f), pos.y, pos.z);
        if (useWindmillA == true)
        {
            windmillA.transform.position = pos;
            windmillA.transform.localScale = new Vector3(randScale, randScale, 1.0f);
        }
        else
        {
            windmillB.transform.position = pos;
            windmillB.transform.localScale = new Vector3(randScale, randScale, 1.0f);
        }
        useWindmillA = !useWindmillA;
    }

    /// <summary>
    /// Starts loading a castle and a wizard.
    /// </summary>
    private void LoadCastle()
    {
        // Set before the coroutine starts, so later refills do not start another load while this
        // one is running.
        castleLoaded = 1;
        StartCoroutine(StartCastleSpawn());
    }

    IEnumerator StartCastleSpawn()
    {
        // Picks one of three castle scenes with roughly equal odds and tells the player script
        // which one was chosen.
        float randCastle = UnityEngine.Random.value;
            
        if (randCastle < 0.34f)
        {
            AsyncOperation async = Application.LoadLevelAdditiveAsync("LC_castle_inflated");
            thePlayerScript.SetCastleNum(0);
            yield return async;
        }
        else if (randCastle < 0.66f)
        {
            AsyncOperation async = Application.LoadLevelAdditiveAsync("LC_castle_cardboard");
            thePlayerScript.SetCastleNum(1);
            yield return async;
        }
        else
        {
            AsyncOperation async = Application.LoadLevelAdditiveAsync("LC_castle_propped");
            thePlayerScript.SetCastleNum(2);
            yield return async;
        }
        
        // castleLoaded becomes 2 only if an object named "castle" exists after loading; otherwise
        // it stays 1 and SpawnCastle instantiates its fallback.
        castleSpawn = GameObject.Find("castle");
        if (castleSpawn != null)
        {
            castleLoaded = 2;
        }

        // The wizard scene loads only after the castle scene has finished loading.
        yield return Application.LoadLevelAdditiveAsync("LC_wizard");
        wizardSpawn = GameObject.Find("wizard");
    }
    
    /// <summary>
    /// Waits, checking every 0.1 seconds, until the castle is hit or the player dies, then plays
    /// the explosion, a sound, the princess sound and removes the wizard, with pauses of 2.5, 4 and
    /// 2 seconds between the steps.
    /// </summary>
    IEnumerator WizardExplode()
    {
        GameObject wizardAnim = GameObject.Find("wizardAnim");
        while (thePlayerScript.IsCastleHit() == false && thePlayerScript.isDead == false)
        {
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(2.5f);

        if (wizardAnim != null)
        {
            if (wizardAnim.animation != null)
            {
                wizardAnim.animation.Play("wizardExplode");
            }
            // wizardSpawn is looked up separately from wizardAnim, so it is checked on its own.
            if (wizardSpawn != null && wizardSpawn.particleEmitter != null)
            {
                wizardSpawn.particleEmitter.Emit();
            }
            mainScript.PlayThisSound((int)soundEnum.PLAYER_TERRAIN_HIT);
        }
        yield return new WaitForSeconds(4.0f);

        if (wizardSpawn != null)
        {
            theHudScript.PlayPrincessSound();
        }
        yield return new WaitForSeconds(2.0f);

        if (wizardSpawn != null)
        {
            Destroy(wizardSpawn);
        }
    }

    /// <summary>
    /// Spawns up a castle.
    /// </summary>
    private void SpawnCastle(Vector3 pos)
    {
        // If the castle scene left no object named "castle", the first castle prefab is
        // instantiated instead, and an error is logged.
        if (castleSpawn == null)
        {
            Debug.LogError("castleSpawn not valid, need to instantiate a new castle");
            castleSpawn = Instantiate(castleList[0]) as GameObject;
        }

        castleSpawn.transform.position = pos;
        if (wizardSpawn != null)
        {
            // The wizard stands 14 units past the castle's position.
            wizardSpawn.transform.position = new Vector3(pos.x + 14.0f, pos.y, pos.z);
        }
        // Only on this level is the wizard enlarged by 25 percent and the explosion sequence
        // started.
        if (theHudScript.GetCurrentLevelNum() == (int)LEVELS.E3_DEMO_WIN)
        {
            if (wizardSpawn != null)
                wizardSpawn.transform.localScale = new Vector3(wizardSpawn.transform.localScale.x * 1.25f, wizardSpawn.transform.localScale.y * 1.25f, wizardSpawn.transform.localScale.z * 1.25f);
            StartCoroutine(WizardExplode());
        }
    }

    /// <summary>
    /// Moves the trigger that calls for a new
    /// random level section.
    /// </summary>
    private void MoveTrigger(float dist)
    {
        // Moves the trigger along the x axis only.
        triggerObj.transform.position = new Vector3(triggerObj.transform.position.x + dist, triggerObj.transform.position.y, triggerObj.transform.position.z);
    }

    /// <summary>
    /// Increments slots in an array for the facet that
    /// tracks how long it's been since an object has been
    /// spawned.
    /// </summary>
    private void IncrementTerrainCounter(int amount)
    {
        // Loops over all 19 item slots in platsSinceLastObj.
        for (int i=0; i < 19; ++i)
            platsSinceLastObj[i] += amount;
    }
}
