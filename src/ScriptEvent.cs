/*
 * Runs a scripted event as a pooled object. SpawnEvent takes an instance from the pool and calls
 * Init, which resets the event's state and builds an AI_Behaviour by name with this object as its
 * holder. Update ticks that behaviour each frame, and the behaviour calls back into UpdateAction
 * with an action name. UpdateAction handles the action in one of two ways: names with a prefix
 * carry a parameter in the rest of the string, and every other name must match a fixed switch
 * label exactly. Some actions depend on earlier ones: "Focus camera on saviour" needs "Spawn
 * saviours" to have run first, and "Is demon sign contract active?" needs the demon sign to have
 * been spawned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScriptEvent : MonoBehaviour, IAIHolder
{
    // (BEHAVIOURS & MODULES

    AI_Behaviour aiBehaviour;

    // VARS
    bool isFinished;
    /// <summary>
    /// Set only by the demon sign spawn action and cleared in Init; "Has spawned demon sign
    /// contract?" reports it.
    /// </summary>
    bool hasSpawnedDemonSignContract;
    /// <summary>
    /// While true, Update pulls the orthographic size toward 0.425 every frame, and the zone-based
    /// smooth zoom is switched off.
    /// </summary>
    bool isZoomingPlayer;
    /// <summary>
    /// The Saviour created by "Spawn saviours". "Focus camera on saviour" uses it and then clears
    /// it, so each focus needs a new spawn first.
    /// </summary>
    GameObject spawnRef;
    /// <summary>
    /// Set by the demon sign spawn action. "Is demon sign contract active?" dereferences it, so
    /// that spawn must have succeeded on this instance first.
    /// </summary>
    GameObject goDemonSignContract;
    // UTILITY VARS
    Dictionary<string, bool> dicFlags = new Dictionary<string, bool>();
    /// <summary>
    /// Scratch list of tile offsets used by "Spawn encounter enemies". It is cleared at the start
    /// of each use.
    /// </summary>
    List<Vector2> listUtilityPos = new List<Vector2>();
    /// <summary>
    /// Reset to 0.5 in Start. "Hold until no more enemies on layout" scans the scene only when this
    /// timer's Update returns true, not on every poll.
    /// </summary>
    Timer timerCheckEnemies = new Timer();
    private void OnDisable()
    {
    }




    private void Start()
    {
        this.timerCheckEnemies.Reset(0.5f);
    }

    private void Update()
    {
        // aiBehaviour is assigned only in Init, so an instance must go through Init (as SpawnEvent
        // does) before its first Update.
        aiBehaviour.Update();

        if (isZoomingPlayer)
        {
            ScreenManager.SetOrthoCameraInOrthoSizeRangeSmooth(0.425f);
        }
    }

    public void Init(string aiBehaviourName)
    {
        // Resets the per-event state, because pooled instances are reused.
        isFinished = false;
        hasSpawnedDemonSignContract = false;
        // A zoom the previous event left on is turned off as "Disable smooth zoom to player" does.
        if (isZoomingPlayer)
        {
            GameManagerScript.ENABLE_CAMERA_SMOOTH_ZOOM_BASED_ON_CURRENT_ZONE = true;
            isZoomingPlayer = false;
        }
        spawnRef = null;

        // A new behaviour is built on every Init. Passing this as the holder routes its actions
        // into UpdateAction.
        this.aiBehaviour = new AI_Behaviour(this, aiBehaviourName);
        this.dicFlags.Clear();
    }

    public void UpdateAction(string behaviour_name, string module_name, string action_name,
        float param_1, float param_2, float param_3,
        out bool actionFinished, ref int actionState, out bool actionResult)
    {
        // Each call starts out unfinished with a false result. Branches that wait on a condition
        // just leave these values as they are.
        actionFinished = false;
        actionResult = false;

        // Prefixes are tested with Contains, in this order, and Replace removes every occurrence
        // of the prefix. For example, "ISF door" looks up the key "door". A name that contains two
        // prefixes goes to whichever is tested first.
        if (action_name.Contains("ISF "))
        {
            string parsedFlag = action_name.Replace("ISF ", string.Empty);
            // The query finishes in the same call. A flag that was never set gives false.
            if (dicFlags.ContainsKey(parsedFlag))
            {
                actionFinished = true;
                actionResult = dicFlags[parsedFlag];
            }
            else
            {
                actionFinished = true;
                actionResult = false;
            }
        }
        else if (action_name.Contains("SETFT "))
        {
            // Creates the flag or overwrites it with true. The result stays false.
            string parsedFlag = action_name.Replace("SETFT ", string.Empty);
            if (dicFlags.ContainsKey(parsedFlag))
            {
                dicFlags[parsedFlag] = true;
            }
            else
            {
                dicFlags.Add(parsedFlag, true);
            }

            actionFinished = true;
        }
        else if (action_name.Contains("SETFF "))
        {
            // Same as SETFT, but stores false.
            string parsedFlag = action_name.Replace("SETFF ", string.Empty);
            if (dicFlags.ContainsKey(parsedFlag))
            {
                dicFlags[parsedFlag] = false;
            }
            else
            {
                dicFlags.Add(parsedFlag, false);
            }

            actionFinished = true;
        }
        else if (action_name.Contains("GOTOSCENE "))
        {
            string sceneName = action_name.Replace("GOTOSCENE ", string.Empty);
            // The remaining text is used as the scene name, and the action reports finished in the
            // same call.
            SceneManager.LoadScene(sceneName);
            actionFinished = true;
        }
        else if (action_name.Contains("SETLAYOUTID "))
        {
            string layoutIDText = action_name.Replace("SETLAYOUTID ", string.Empty);
            // int.Parse throws on text that is not an integer. For example, "SETLAYOUTID 12" gives
            // 12, and "SETLAYOUTID x" throws.
            int layoutID = int.Parse(layoutIDText);

            // Only writes the static GameManagerScript selection fields, choosing the custom
            // layout and turning off the random dungeon and big zone options. Nothing is loaded
            // here.
            GameManagerScript.useCustomSpawnPointInBigZone = false;
            GameManagerScript.customLayoutOfTypeCustomToLoad = layoutID;
            GameManagerScript.loadRandomDungeon = false;
            GameManagerScript.loadBigZone = false;
            GameManagerScript.useCustomTheme = false;
            GameManagerScript.enableBigZoneOverrideOfCustomTheme = true;

            actionFinished = true;
        }
        else if (action_name.Contains("GAMELOG "))
        {
            string logText = action_name.Replace("GAMELOG ", string.Empty);
            ScriptGameLog.Log(logText);
            actionFinished = true;
        }
        else
        {
            // Any other name must match a case label exactly, including spelling and spaces. An
            // unmatched name reaches default and throws.
            switch (action_name)
            {
                case "Is event finished?":
                    {
                        actionResult = isFinished;
                        actionFinished = true;
                    }
                    break;
                case "Start Raining":
                    {
                        // The rain object and the rain sound flag are switched together, and "Stop
                        // Raining" reverses both.
                        GameManagerScript._inst.goRaining.gameObject.SetActive(true);
                        ScriptSFXManager._inst.PlayRainingSFX = true;
                        actionFinished = true;
                    }
                    break;
                case "Stop Raining":
                    {
                        GameManagerScript._inst.goRaining.gameObject.SetActive(false);
                        ScriptSFXManager._inst.PlayRainingSFX = false;
                        actionFinished = true;
                    }
                    break;
                case "Has spawned demon sign contract?":
                    {
                        actionResult = hasSpawnedDemonSignContract;
                        actionFinished = true;
                    }
                    break;
                case "Give equip Darian Set to MainPlayer":
                    {
                        GameManagerScript._inst._MainPlayer.AddAndWearDarianSet();
                        actionFinished = true;
                    }
                    break;
                case "Is demon sign contract active?":
                    {
                        actionResult = goDemonSignContract.gameObject.activeSelf;
                        actionFinished = true;
                    }
                    break;
                case "Did player accept to become one with evil?":
                    {
                        // Answers from the main player's spell-system flag.
                        actionResult = GameManagerScript._inst._MainPlayer.isSpellSystemEnabled;
                        actionFinished = true;
                    }
                    break;
                case "Play song warintro":
                    {
                        // Stops the current music track if one exists, then stops all audio,
                        // before starting the war intro. The new player is stored in goMusic so
                        // the next music change can stop it.
                        if (ScriptSFXManager._inst.goMusic != null)
                        {
                            if (ScriptSFXManager._inst.goMusic.audioSource.isPlaying)
                            {
                                ScriptSFXManager._inst.goMusic.audioSource.Stop();
                            }
                        }

                        GameManagerScript.StopAllAudios();
                        ScriptSFXManager._inst.goMusic = SoundPlayerScript.Spawn_SoundPlayer_AsMusic(ScriptSFXManager._inst.soundMusicWarIntroSong,
                            Camera.main.transform.position,
                            0.6f,
                            true);
                        actionFinished = true;
                    }
                    break;
                case "Enable Main Player AutoRecoverHP":
                    {
                        GameManagerScript._inst._MainPlayer.enableAutoRecoverHP = true;
                        actionFinished = true;
                    }
                    break;
                case "Disable Main Player AutoRecoverHP":
                    {
                        GameManagerScript._inst._MainPlayer.enableAutoRecoverHP = false;
                        actionFinished = true;
                    }
                    break;
                case "Show go sign":
                    {
                        // Starts the go sign with 4 hide phases. ScriptGoSign handles the blinking
                        // on its own frames, so this action finishes immediately.
                        ScriptGoSign.Init(4);
                        actionFinished = true;
                    }
                    break;
                case "Hold until no more enemies on layout":
                    {
                        if (this.timerCheckEnemies.Update())
                        {
                            // Only counts enemies that are inited and on the Baddies aggro
                            // channel. Objects with the tag that are uninitialised or on other
                            // channels do not hold the event. The action stays unfinished until a
                            // scan finds zero.
                            GameObject[] goEnemies = GameObject.FindGameObjectsWithTag(GamePoolableObjects.EnemyPlayer.ToString());
                            int count = 0;
                            foreach (GameObject go in goEnemies)
                            {
                                EnemyScript es = go.GetComponent<EnemyScript>();
                                if (es.IsInited && es.aggroChannel == PlayerScript.AggroChannel.Baddies)
                                {
                                    count++;
                                }
                            }

                            if (count == 0)
                            {
                                actionFinished = true;
                            }
                        }
                    }
                    break;
                case "Start black screen slowly":
                    {
                        // Only starts the fade. "Hold until black screen is fully black" is the
                        // step that waits for it to finish.
                        ScriptBlackScreen.Init(4f);
                        actionFinished = true;
                    }
                    break;
                case "Hold until black screen is fully black":
                    {
                        if (ScriptBlackScreen.IsFinished)
                        {
                            actionFinished = true;
                        }
                    }
                    break;
                case "Spawn demon sign contract in adyacent walkable tile to main player":
                    {
                        // Uses the fixed virtual tile (1005, 995). If that tile is not walkable,
                        // nothing spawns and the action stays unfinished for this call.
                        int testXPos = 1005;
                        int testYPos = 995;
                        if (TileManagerScript.IsWalkable(testXPos, testYPos))
                        {
                            EnemyScript es = GameManagerScript._inst.SpawnEnemy("Demon Sign", testXPos, testYPos);
                            es.FaceToTarget(GameManagerScript._inst._MainPlayer.transform.position);
                            // Also plays the freakout sound at the main player's position.
                            SoundPlayerScript.Spawn_SoundPlayer_AsSFX(ScriptSFXManager._inst.soundFreakout,
                            (Vector2)GameManagerScript._inst._MainPlayer.transform.position, 1f);
                            hasSpawnedDemonSignContract = true;
                            this.goDemonSignContract = es.gameObject;
                            actionFinished = true;
                        }
                    }
                    break;
                case "Init main player dialogue with demon sign contract":
                    {
                        // Searches the on-screen list for the first EnemyScript named "Demon Sign"
                        // and starts its dialogue. The inner break leaves only the foreach loop.
                        // If no match is found, the action stays unfinished.
                        foreach (PlayerScript ps in ScreenManager.listEnemiesInScreen)
                        {
                            EnemyScript es = ps.gameObject.GetComponent<EnemyScript>();
                            if (es != null)
                            {
                                if (es.enemyName == "Demon Sign")
                                {
                                    ScriptDialogue._inst.Init(es, es.dialogueName);
                                    actionFinished = true;
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case "Block UI":
                    {
                        TouchManagerScript.blockUI = true;
                        actionFinished = true;
                    }
                    break;
                case "Enable zmooth zoom to player":
                    {
                        // Zone-based zoom is turned off while Update drives the zoom toward the
                        // player. "Disable smooth zoom to player" and Init both restore it.
                        GameManagerScript.ENABLE_CAMERA_SMOOTH_ZOOM_BASED_ON_CURRENT_ZONE = false;
                        isZoomingPlayer = true;
                        actionFinished = true;
                    }
                    break;
                case "Disable smooth zoom to player":
                    {
                        GameManagerScript.ENABLE_CAMERA_SMOOTH_ZOOM_BASED_ON_CURRENT_ZONE = true;
                        isZoomingPlayer = false;
                        actionFinished = true;
                    }
                    break;
                case "Unblock UI":
                    {
                        TouchManagerScript.blockUI = false;
                        actionFinished = true;
                    }
                    break;
                case "Finish event":
                    {
                        // The flag that "Is event finished?" reports. Only Init clears it.
                        isFinished = true;
                        actionFinished = true;
                    }
                    break;
                case "Schedule convert to demon on main player":
                    {
                        GameManagerScript._inst._MainPlayer.ScheduleTransformToDemonSign();
                        actionFinished = true;
                    }
                    break;
                case "Spawn saviours":
                    {
                        int testXPos = 1005;
                        int testYPos = 995;
                        // Spawns three tiles to the right of the fixed tile, at (1008, 995), and
                        // keeps the object for the camera focus step.
                        this.spawnRef = GameManagerScript._inst.SpawnEnemy("Saviour", testXPos + 3, testYPos).gameObject;
                        actionFinished = true;
                    }
                    break;
                case "Shake camera for a while":
                    {
                        ScriptCamera.Shake(1, 0.025f, 0.0216f);

                        actionFinished = true;
                    }
                    break;
                case "Do VFX Thunder":
                    {
                        Script_VFX_StormThunder.SpawnVFXStormThunder();
                        actionFinished = true;
                    }
                    break;
                case "Focus camera on saviour":
                    {
                        // Throws unless a Saviour has been spawned since the last focus, because
                        // spawnRef is cleared below after each use.
                        if (spawnRef == null)
                        {
                            throw new System.Exception("Cannot be null");
                        }
                        // Switches the camera from following the main player to following the
                        // Saviour's EnemyScript.
                        ScriptCamera.updatePosToMainPlayer = false;
                        ScriptCamera.updatePostoTarget = true;
                        ScriptCamera.updatePostoTarget_Target = spawnRef.gameObject.GetComponent<EnemyScript>();

                        spawnRef = null;

                        ScriptSFXManager.shouldLoopRandomMusic = true;

                        actionFinished = true;
                    }
                    break;
                case "Is encounter enemies gone":
                    {
                        // Unlike the hold action, this counts every object with the enemy tag,
                        // with no filter. The result is true only when there are none.
                        GameObject[] enemies = GameObject.FindGameObjectsWithTag(GamePoolableObjects.EnemyPlayer.ToString());
                        actionResult = enemies.Length == 0;
                        actionFinished = true;
                    }
                    break;
                case "Is go to world map forced enabled":
                    {
                        actionResult = forceGoToWorldMapInEncounter;
                        actionFinished = true;
                    }
                    break;
                case "Spawn encounter enemies":
                    {
                        // The formation is centred on the custom enemy spawn point.
                        int centralSpawnX = GameManagerScript.customSpawnPointInBigZone_Enemy.X;
                        int centralSpawnY = GameManagerScript.customSpawnPointInBigZone_Enemy.Y;

                        this.listUtilityPos.Clear();
                        Vector2 dialogueVec = new Vector2();
                        // A count from 1 to 5 picks vertical offsets in a single column, and
                        // dialogueVec marks the orc that will talk. For example, 3 gives y offsets
                        // +1, 0 and -1, with the middle orc talking. Any other count leaves the
                        // list empty, so nothing spawns, but the toasts and finish below still
                        // run.
                        switch (ScriptWorldMapEncounter.qtyScavengersToSpawn)
                        {
                            case 1:
                                {
                                    this.listUtilityPos.Add(new Vector2(0, 0));
                                    dialogueVec = new Vector2(0, 0);
                                }
                                break;
                            case 2:
                                {
                                    this.listUtilityPos.Add(new Vector2(0, -1));
                                    this.listUtilityPos.Add(new Vector2(0, 1));
                                    dialogueVec = new Vector2(0, 1);
                                }
                                break;
                            case 3:
                                {
                                    this.listUtilityPos.Add(new Vector2(0, 1));
                                    this.listUtilityPos.Add(new Vector2(0, 0));
                                    this.listUtilityPos.Add(new Vector2(0, -1));
                                    dialogueVec = new Vector2(0, 0);
                                }
                                break;
                            case 4:
                                {
                                    this.listUtilityPos.Add(new Vector2(0, 1));
                                    this.listUtilityPos.Add(new Vector2(0, 2));
                                    this.listUtilityPos.Add(new Vector2(0, -1));
                                    this.listUtilityPos.Add(new Vector2(0, -2));
                                    dialogueVec = new Vector2(0, 1);
                                }
                                break;
                            case 5:
                                {
                                    this.listUtilityPos.Add(new Vector2(0, 1));
                                    this.listUtilityPos.Add(new Vector2(0, 2));
                                    this.listUtilityPos.Add(new Vector2(0, 0));
                                    this.listUtilityPos.Add(new Vector2(0, -1));
                                    this.listUtilityPos.Add(new Vector2(0, -2));
                                    dialogueVec = new Vector2(0, 0);
                                }
                                break;
                        }

                        foreach (Vector2 vec in this.listUtilityPos)
                        {
                            // In talk mode every orc gets the "Simple Bot" behaviour and does not
                            // attack on touch. Only the orc at dialogueVec receives the dialogue
                            // and has dialogue on touch turned on.
                            if (ScriptWorldMapEncounter.talkToScavengersInsteadOfFight)
                            {
                                string parmDialogue = null;
                                string parmAIBehaviourName = "Simple Bot";
                                if ((vec.x == dialogueVec.x) && (vec.y == dialogueVec.y))
                                {
                                    parmDialogue = ScriptWorldMapEncounter.dialogueToUse;
                                }

                                EnemyScript es = GameManagerScript._inst.SpawnEnemyOrc(centralSpawnX + (int)vec.x, centralSpawnY + (int)vec.y,
                                    null,
                                    parmDialogue,
                                    parmAIBehaviourName,
                                     PlayerScript.AggroChannel.Baddies,
                                     50,
                                     100,
                                     GClass.None,
                                     string.Empty);
                                if ((vec.x == dialogueVec.x) && (vec.y == dialogueVec.y))
                                {
                                    es.dialogueOnTouchEnabled = true;
                                }
                                es.attackOnTouch = false;
                                es.FaceToTarget(GameManagerScript._inst._MainPlayer.transform.position);
                            }
                            else
                            {
                                // In fight mode no dialogue or behaviour name is passed. Every orc
                                // still faces the main player.
                                EnemyScript es = GameManagerScript._inst.SpawnEnemyOrc(centralSpawnX + (int)vec.x, centralSpawnY + (int)vec.y,
                                    null,
                                    null,
                                    null,
                                     PlayerScript.AggroChannel.Baddies,
                                     50,
                                     100,
                                     GClass.None,
                                     string.Empty);
                                es.FaceToTarget(GameManagerScript._inst._MainPlayer.transform.position);
                            }
                        }
                        // Both toast flags are one-shot. Each one shows at most once and both are
                        // cleared after the spawn. If both are set, both toasts appear.
                        if (enableSayMsg_PacificApproachAfterSpawnEncounters_Success)
                        {
                            GameManagerScript._inst.SpawnGameToast("Pacific Approach success",
                               Color.green,
                               false,
                               2f);
                        }
                        if (enableSayMsg_PacificApproachAfterSpawnEncounters_Fail)
                        {
                            GameManagerScript._inst.SpawnGameToast("Pacific approach failed",
                               Color.red,
                               false,
                               2f);
                        }
                        enableSayMsg_PacificApproachAfterSpawnEncounters_Success = false;
                        enableSayMsg_PacificApproachAfterSpawnEncounters_Fail = false;
                        actionFinished = true;
                    }
                    break;
                case "Go to world map":
                    {
                        // DoIfPlayerIsOnPortal runs before the world map load starts. The force
                        // flag is then cleared, so it applies to only one trip.
                        GameManagerScript.DoIfPlayerIsOnPortal();

                        ScriptSceneLoaderControl.StartLoadScene("scene_world_map_old");
                        forceGoToWorldMapInEncounter = false;
                        actionFinished = true;
                    }
                    break;
                default:
                    // The unmatched action name is included in the exception message.
                    throw new System.Exception("Not loaded..." + action_name);
            }
        }
    }

    public static ScriptEvent SpawnEvent(string aiBehaviourName)
    {
        // Pooled instances may carry state from an earlier event, and Init resets it.
        GameObject goEvent = GamePoolableManager.GetPrefabInst(GamePoolableObjects.Event);
        ScriptEvent se = goEvent.GetComponent<ScriptEvent>();
        se.Init(aiBehaviourName);
        return se;
    }

    /// <summary>
    /// These static flags are shared by every instance. "Spawn encounter enemies" and "Go to world
    /// map" read them and clear them again.
    /// </summary>
    public static bool enableSayMsg_PacificApproachAfterSpawnEncounters_Success = false;
    public static bool enableSayMsg_PacificApproachAfterSpawnEncounters_Fail = false;
    public static bool forceGoToWorldMapInEncounter = false;
}
