/*
 * Keeps fixed-size pools of chests and rollers built from prefabs through the random generator,
 * plus one attack pickup and one heart pickup, which are created once that generator becomes
 * available. ResetObjects must run before any chests or rollers exist: until then the pool arrays
 * are null and SpawnChest and SpawnRoller return false. Spawning reuses the first inactive pool
 * entry instead of instantiating a new one, and Update drives only the active entries each frame.
 * Chests read spawnHeight through GetSpawnHeight as the base of the height they float toward.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Owns the pooled chests and rollers plus the single attack and heart pickups, and updates them
/// itself only while gameState is MAIN_GAME.
/// </summary>
public class ObjectsController_LC : BaseObjectScript
{
    #region VARIABLES
    /// <summary>
    /// Base height set by callers through SetSpawnHeight. Each chest drifts toward this value plus
    /// its own random offset of 3 to 6.
    /// </summary>
    float spawnHeight;
    public GameObject chestPrefab, chickenPrefab, attackPickupPrefab, heartPrefab;
    ChestPickupScript_LC [] chestPickupScripts;
    RollerSquibScript[] rollerScripts;
    PickupScript_LC attackPickup, heartPickup;
    #endregion

    #region PICKUP POSITIONS
    /// <summary>
    /// Returns 0 when the pickup has not been spawned yet, which callers cannot tell apart from a
    /// pickup really sitting at x = 0.
    /// </summary>
    public float GetAttackPickupPosX()
    {
        if (attackPickup != null)
        {
            return attackPickup.transform.position.x;
        }
        return 0;
    }
    public float GetHeartPickupPosX()
    {
        if (heartPickup != null)
        {
            return heartPickup.transform.position.x;
        }
        return 0;
    }
    #endregion

    /// <summary>
    /// Reports pool capacity, not how many entries are currently active. Returns 0 before the first
    /// ResetChests.
    /// </summary>
    public int GetNumChests()
    {
        if (chestPickupScripts != null)
        {
            return chestPickupScripts.Length;
        }
        return 0;
    }
    public int GetNumRollers()
    {
        if (rollerScripts != null)
        {
            return rollerScripts.Length;
        }
        return 0;
    }

    public float GetSpawnHeight() { return spawnHeight; }
    public void SetSpawnHeight(float val) { spawnHeight = val; }

    void Awake()
    {
        StartCoroutine(SpawnPickups());
    }

    IEnumerator SpawnPickups()
    {
        // Waits frame by frame until the shared random generator reference is set, because
        // SpawnObject is called on it below. WaitForSeconds(0) resumes on a later frame.
        while (theRandomGeneratorScript == null)
        {
            yield return new WaitForSeconds(0);
        }

        // The null checks make the coroutine create each pickup only once per controller, even if
        // it runs again.
        if (attackPickup == null)
        {
            if (attackPickupPrefab == null)
            {
                Debug.LogError("You need to set the attackPickupPrefab", gameObject);
            }
            Vector3 pos = new Vector3(-20, 45, 0);
            GameObject clone = theRandomGeneratorScript.SpawnObject(attackPickupPrefab, pos);
            attackPickup = clone.GetComponent<PickupScript_LC>();
            attackPickup.name = "attackPickup";
            if (attackPickup == null || attackPickup.gameObject == null)
            {
                Debug.LogError("attackPickup creation is broke like a joke");
            }
        }

        if (heartPickup == null)
        {
            if (heartPrefab == null)
            {
                Debug.LogError("You need to set the heartPrefab", gameObject);
            }
            Vector3 pos = new Vector3(-22, 45, 0);
            GameObject clone = theRandomGeneratorScript.SpawnObject(heartPrefab, pos);
            heartPickup = clone.GetComponent<PickupScript_LC>();
            heartPickup.name = "heartPickup";
            if (heartPickup == null || heartPickup.gameObject == null)
            {
                Debug.LogError("heart creation is broke like a joke");
            }
        }
    }

    /// <summary>
    /// Requires SpawnPickups to have finished, because attackPickup is null until then.
    /// ResetHeartPickup below has the same requirement.
    /// </summary>
    public void ResetAttackPickup(Vector3 pos)
    {
        attackPickup.transform.position = pos;
        attackPickup.ResetObject();
    }
    public void ResetHeartPickup(Vector3 pos)
    {
        heartPickup.transform.position = pos;
        heartPickup.ResetObject();
    }

    void Update()
    {
        // Objects are driven from here rather than from their own Update, so they freeze in any
        // state other than MAIN_GAME.
        if (mainScript.gameState == (int)GAMESTATE.MAIN_GAME)
        {
            if (chestPickupScripts != null)
            {
                foreach (ChestPickupScript_LC chest in chestPickupScripts)
                {
                    if (chest && chest.gameObject.active)
                    {
                        chest.ChestUpdate();
                    }
                }
            }
            if (rollerScripts != null)
            {
                foreach (RollerSquibScript roller in rollerScripts)
                {
                    if (roller && roller.gameObject.active)
                    {
                        roller.RollerUpdate();
                    }
                }
            }

            if (heartPickup != null)
            {
                if (heartPickup.gameObject.active)
                {
                    heartPickup.PickupUpdate();
                }
            }
            if (attackPickup != null)
            {
                if (attackPickup.gameObject.active)
                {
                    attackPickup.PickupUpdate();
                }
            }
        }
    }

    /// <summary>
    /// Activates the first inactive chest in pool order and returns true. Returns false when every
    /// chest is active or the pool has not been built, so callers can tell whether a chest was
    /// placed.
    /// </summary>
    public bool SpawnChest(Vector3 pos)
    {
        if(chestPickupScripts != null)
        {
            foreach(ChestPickupScript_LC ch in chestPickupScripts)
            {
                if(ch && !ch.gameObject.active)
                {
                    ch.ActivateChest(pos);
                    return true;
                }
            }
        }
        return false;
    }

    public bool SpawnRoller(Vector3 pos)
    {
        if (rollerScripts != null)
        {
            foreach (RollerSquibScript roller in rollerScripts)
            {
                if (roller && !roller.gameObject.active)
                {
                    roller.ActivateRoller(pos);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Destroys the old pool before building a new one of size GetNumChestsToSpawn. Each chest is
    /// placed 2 units right of and 2 units above the previous one, starting from (-50, 15): the
    /// first lands at (-48, 17) and the second at (-46, 19). Each chest deactivates itself in its
    /// own Awake, so the new pool starts out inactive and ready for SpawnChest.
    /// </summary>
    public void ResetChests()
    {
        DestroyChests();

        //Reposition Chests
        Vector3 pos = new Vector3(-50, 15, 0);
        chestPickupScripts = new ChestPickupScript_LC[theRandomGeneratorScript.GetNumChestsToSpawn()];

        // The count is read again on every pass, so it must not change during the loop or the
        // index would run past the array built above.
        for (int i = 0; i < theRandomGeneratorScript.GetNumChestsToSpawn(); i++)
        {
            pos = new Vector3(pos.x + 2.0f, pos.y + 2.0f, pos.z);
            GameObject newChest = theRandomGeneratorScript.SpawnObject(chestPrefab, pos);
            chestPickupScripts[i] = newChest.GetComponent<ChestPickupScript_LC>();
            if (!chestPickupScripts[i] || !chestPickupScripts[i].gameObject)
            {
                Debug.LogError("Chest creation is broke like a joke");
            }
        }
    }

    /// <summary>
    /// Uses the same staggered layout as ResetChests but builds rollers from chickenPrefab, sized
    /// by GetNumRollersToSpawn.
    /// </summary>
    public void ResetRollers()
    {
        DestroyRollers();

        //Reposition Rollers
        Vector3 pos = new Vector3(-50, 15, 0);
        rollerScripts = new RollerSquibScript[theRandomGeneratorScript.GetNumRollersToSpawn()];
        
        for (int i = 0; i < theRandomGeneratorScript.GetNumRollersToSpawn(); i++)
        {
            pos = new Vector3(pos.x + 2.0f, pos.y + 2.0f, pos.z);
            GameObject newRoller = theRandomGeneratorScript.SpawnObject(chickenPrefab, pos);
            rollerScripts[i] = newRoller.GetComponent<RollerSquibScript>();
            if (!rollerScripts[i] || !rollerScripts[i].gameObject)
            {
                Debug.LogError("Coller creation is broke like a joke");
            }
        }
    }

    /// <summary>
    /// Unity defers Destroy to the end of the frame, and the array keeps its now-destroyed
    /// references until ResetChests replaces it. The checks that treat destroyed objects as false
    /// are what let Update and SpawnChest skip those entries.
    /// </summary>
    public void DestroyChests()
    {
        if (chestPickupScripts != null)
        {
            foreach (ChestPickupScript_LC ch in chestPickupScripts)
            {
                if (ch)
                {
                    Destroy(ch.gameObject);
                }
            }
        }
    }
    public void DestroyRollers()
    {
        if (rollerScripts != null)
        {
            foreach (RollerSquibScript roller in rollerScripts)
            {
                if (roller)
                {
                    Destroy(roller.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds both pools, then parks the two single pickups at x = -50 and x = -52, height 50,
    /// and resets their state.
    /// </summary>
    public void ResetObjects()
    {
        ResetChests();
        ResetRollers();
        ResetAttackPickup(new Vector3(-50, 50, 0));
        ResetHeartPickup(new Vector3(-52, 50, 0));
    }

    /// <summary>
    /// Removes only the pooled chests and rollers. The attack and heart pickups are kept for reuse.
    /// </summary>
    public void DestroyObjects()
    {
        DestroyChests();
        DestroyRollers();
    }
}
