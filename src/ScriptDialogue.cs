/*
 * Runs one on-screen conversation between the main player and another PlayerScript. Init hides
 * gameplay objects, fills both portraits, looks up the named dialogue and starts its FIRST node.
 * Each frame, Update reveals the node's text one character per timer tick with a keyboard sound.
 * It then either shows up to three answer buttons or passes the node's end string to
 * ProcessEndBehaviour, directly or after a one-second delay, and TouchAnswer passes a chosen
 * answer's end string to the same method. InterpretateEndBehaviour parses that string and runs any
 * game commands, and ProcessEndBehaviour then either jumps to another node or tears the
 * conversation down to Idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptDialogue : MonoBehaviour
{
    /// <summary>
    /// Holds the most recently constructed instance; IsActive and other scripts reach the dialogue
    /// only through it.
    /// </summary>
    public static ScriptDialogue _inst;

    /// <summary>
    /// A conversation goes from Idle to OnGoingText when a node starts. Once the text is fully
    /// shown it moves to WaitingForAnswer or ProcessCurrentDialogueBehaviourWithDelay, then back to
    /// OnGoingText on a jump or to Idle when it ends.
    /// </summary>
    public enum DialogueStatus {Idle, OnGoingText, WaitingForAnswer, ProcessCurrentDialogueBehaviourWithDelay}
    public Text txtDialogue;
    public AudioSource audioSource;
    /// <summary>
    /// Set in Init from whether each participant's weapon object is active at the moment the
    /// conversation starts.
    /// </summary>
    bool cacheWeaponEnabled_Partner;
    bool cacheWeaponEnabled_MainPlayer;

	public GameObject goRootGUI;
    public DialogueStatus status;
    /// <summary>
    /// Init deactivates these and the end of a conversation reactivates them; null entries are
    /// skipped both times.
    /// </summary>
    public GameObject [] arrObjectstoDisableWhenDialogueActive;

    /// <summary>
    /// True from Init until the conversation ends; while true, Update refreshes the camera offset,
    /// zoom and portrait fade every frame.
    /// </summary>
    bool inited;

    public SpriteRenderer sr_Face1;
    public SpriteRenderer sr_Hair1;
    public SpriteRenderer sr_Accesory1;
    public SpriteRenderer sr_Face2;
    public SpriteRenderer sr_Hair2;
    public SpriteRenderer sr_Accesory2;

    public PlayerScript enemyDialoguingWith;

    public GameObject rootGUI;
    Dialogue dialogue;
    DialogueNodes currentDialogueNode;
    /// <summary>
    /// Count of characters of the current node's text already on screen; reset to 0 for each node.
    /// </summary>
    int indexShowing;
    public AudioClip[] arrSoundsKeyboard;
    public Vector2 valOffset = new Vector2(0.1f, 0.1f);

    public GameObject goRootAnswer1;
    public GameObject goRootAnswer2;
    public GameObject goRootAnswer3;
    public Text txtDialogueAnswer1;
    public Text txtDialogueAnswer2;
    public Text txtDialogueAnswer3;

    Timer timerEndShowDialogueWhenNoAnswers = new Timer();
    Timer timerShowNextLetter = new Timer();
    bool isTextAccelerated;

    public ScriptDialogue()
    {
        ScriptDialogue._inst = this;
    }

    public static bool IsActive
    {
        get
        {
            // True for every status except Idle, including while waiting for an answer.
            return _inst.status != DialogueStatus.Idle;
        }
    }

	// Use this for initialization
	void Start () 
    {
	}

    /// <summary>
    /// Shortens the current letter interval to 40% of its length, so 0.05 s becomes 0.02 s. The
    /// flag stops repeated calls from shrinking it again until RestartDialogueShowOffText clears it
    /// for the next node.
    /// </summary>
    public void AccelerateText()
    {
        if (isTextAccelerated != true)
        {
            timerShowNextLetter.Reset(timerShowNextLetter.SecondsToTick * 0.4f);
            isTextAccelerated = true;
        }
    }

    /// <summary>
    /// Adds a frame-time-scaled 0.01 to the alpha of every SpriteRenderer under the GUI root each
    /// frame; starting from the zeros set in Init, this fades the portraits in.
    /// </summary>
    void UpdateOpacity()
    {
        foreach (var srRonda in goRootGUI.GetComponentsInChildren<SpriteRenderer>())
        {
            srRonda.color = new Color(srRonda.color.r, srRonda.color.g, srRonda.color.b, srRonda.color.a + TimeHelper.ConvertToTimedValue(0.01f));
        }
    }

    /// <summary>
    /// Called by Init right after the GUI root is activated, so the fade in UpdateOpacity starts
    /// from fully transparent.
    /// </summary>
    void SetAllOpacityZero()
    {
        foreach (var srRonda in goRootGUI.GetComponentsInChildren<SpriteRenderer>())
        {
            srRonda.color = new Color(srRonda.color.r, srRonda.color.g, srRonda.color.b, 0.0f);
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (inited == true)
        {
            // Calc offset in order to have the camera focus in a nice place when in dialogue.
            int tileDeltaX = enemyDialoguingWith.VPosX - GameManagerScript._inst._MainPlayer.VPosX;
            int tileDeltaY = enemyDialoguingWith.VPosY - GameManagerScript._inst._MainPlayer.VPosY;
            // Each tile of separation adds 0.116 to the offset (0.216 minus 0.1), and Y is also
            // shifted down by 0.22. A partner two tiles right and one tile up gives (0.232,
            // -0.104, 0).
            ScriptCamera._inst.offsetCameraForShake = new Vector3(tileDeltaX * 0.216f - tileDeltaX * 0.1f, -0.22f + tileDeltaY * 0.216f - tileDeltaY * 0.1f, 0.0f);
            UpdateOpacity();
            // Smoothly zooms the orthographic camera toward size 0.425 while the conversation is
            // open; Init switches off the zone-based zoom so it does not fight this.
            ScreenManager.SetOrthoCameraInOrthoSizeRangeSmooth(0.425f);
        }
        
        if (status == DialogueStatus.OnGoingText)
        {
            if (timerShowNextLetter.Update() == true)
            {
                // Reveals one character per tick. For a text of length 2, ticks one and two show
                // the first character and then both, and the third tick pushes the index to 3,
                // past the length, which moves to the end-of-node handling.
                indexShowing += 1;
                if (indexShowing <= currentDialogueNode.Text.Length)
                {
                    txtDialogue.text = currentDialogueNode.Text.Substring(0, indexShowing);
                    // Any sound still playing on the source is stopped first, then one clip picked
                    // at random from arrSoundsKeyboard plays for each revealed letter.
                    if (audioSource.isPlaying == true)
                    {
                        audioSource.Stop();
                    }
                    AudioClip clipRonda = arrSoundsKeyboard[Random.Range(0, arrSoundsKeyboard.Length)];
                    audioSource.PlayOneShot(clipRonda, 0.8f);
                }
                else
                {
                    // does the node have answers attached to it?
                    if (currentDialogueNode.EndBehaviour == "WAIT_ANSWER")
                    {
                        status = DialogueStatus.WaitingForAnswer;
                        // Only three answer slots exist. A node with more answers shows just the
                        // first three, each slot showing its answer's Text.
                        if (currentDialogueNode.listDialogueAnswers.Count >= 1)
                        {
                            goRootAnswer1.SetActive(( true));
                            txtDialogueAnswer1.text = currentDialogueNode.listDialogueAnswers[0].Text;
                        }
                        if (currentDialogueNode.listDialogueAnswers.Count >= 2)
                        {
                            goRootAnswer2.SetActive(( true));
                            txtDialogueAnswer2.text = currentDialogueNode.listDialogueAnswers[1].Text;
                        }
                        if (currentDialogueNode.listDialogueAnswers.Count >= 3)
                        {
                            goRootAnswer3.SetActive(( true));
                            txtDialogueAnswer3.text = currentDialogueNode.listDialogueAnswers[2].Text;
                        }
                    }
                    else if (currentDialogueNode.listDialogueAnswers != null)
                    {
                        // just process the current behaviour.
                        ProcessEndBehaviour(currentDialogueNode.EndBehaviour);
                    }
                    else
                    {
                        // wait a second and start processing logic.
                        status = DialogueStatus.ProcessCurrentDialogueBehaviourWithDelay;
                        // The end behaviour then runs from the
                        // ProcessCurrentDialogueBehaviourWithDelay branch below once this
                        // one-second timer fires.
                        timerEndShowDialogueWhenNoAnswers.Reset(1.0f);
                    }
                }
            }
        }
        else if (status == DialogueStatus.ProcessCurrentDialogueBehaviourWithDelay)
        {
            // wait a little and after that START PROCESSING WHATEVER LOGIC COMMANDS APPEAR AFTER #p#.
            if (timerEndShowDialogueWhenNoAnswers.Update() == true)
            {
                // just process the current behaviour.
                ProcessEndBehaviour(currentDialogueNode.EndBehaviour);
            }
        }
    }

    /// <summary>
    /// answerIndex is a zero-based answer slot; out-of-range slots are ignored, which also covers slots
    /// that were never shown.
    /// </summary>
    public void TouchAnswer(int answerIndex)
    {
        if (answerIndex >= currentDialogueNode.listDialogueAnswers.Count)
        {
            return;
        }
        DialogueAnswer daAnsw = currentDialogueNode.listDialogueAnswers[answerIndex];
        // Uses the chosen answer's own EndBehaviour string, not the node's, so each answer can end
        // the conversation or jump to a different node.
        ProcessEndBehaviour(daAnsw.EndBehaviour);
    }

    /// <summary>
    /// Acts on the flags parsed from an end string. An end restores the pre-dialogue state, a jump
    /// starts another node of the same dialogue, and anything else leaves the current status
    /// unchanged.
    /// </summary>
    void ProcessEndBehaviour(string endBehaviour)
    {
        bool isEnd;
        bool isEnd_Aggro;
        bool isEnd_Neutral;
        bool isEnd_Friendly;
        bool isGoToOtherDialogue;
        string goToOtherDialogueUniqueID;
        // Game commands and the aggro setup run inside this call, before the cleanup below, while
        // enemyDialoguingWith still refers to the partner that those commands cast and act on.
        InterpretateEndBehaviour(endBehaviour, out isEnd, out isEnd_Aggro, out isEnd_Neutral, out isEnd_Friendly, out isGoToOtherDialogue, out goToOtherDialogueUniqueID);

        if (isEnd == true)
        {
            enemyDialoguingWith = null;

            // Hands zoom back to the zone-based camera logic that Init switched off.
            GameManagerScript.ENABLE_CAMERA_SMOOTH_ZOOM_BASED_ON_CURRENT_ZONE = true;
            goRootGUI.SetActive(( false));
            status = DialogueStatus.Idle;

            // Clears the dialogue camera offset that Update kept setting each frame.
            ScriptCamera._inst.offsetCameraForShake = new Vector3(0.0f, 0.0f, 0.0f);

            foreach (GameObject goRonda in arrObjectstoDisableWhenDialogueActive)
            {
                if (goRonda == null)
                {
                    continue;
                }

                goRonda.SetActive(( true));
            }

            // Clearing inited stops Update from touching the camera and fade. This matters because
            // enemyDialoguingWith is now null and Update reads it while inited is true.
            inited = false;
        }
        else if (isGoToOtherDialogue == true)
        {
            // Looks the target node up by its ID within the same dialogue and restarts the typing
            // from an empty text box.
            currentDialogueNode = dialogue.dicNodes[goToOtherDialogueUniqueID];
            RestartDialogueShowOffText();
        }
    }

    /// <summary>
    /// Starts a conversation with the given partner. The partner needs face, helmet, accessory and
    /// weapon renderers in CalcSys, and dialogueName must be a key of DialogueLibrary.dicDialogues.
    /// </summary>
    public void Init(PlayerScript enemyDialoguingWith, string dialogueName)
    {
        this.enemyDialoguingWith = enemyDialoguingWith;

        GameManagerScript.ENABLE_CAMERA_SMOOTH_ZOOM_BASED_ON_CURRENT_ZONE = false;

        foreach (GameObject goRonda in arrObjectstoDisableWhenDialogueActive)
        {
            if (goRonda == null)
            {
                continue;
            }

            goRonda.SetActive(( false));
        }

        goRootGUI.gameObject.SetActive(( true));
        SetAllOpacityZero();

        // Slot 2 shows the partner and slot 1 the main player, copying the face, helmet and
        // accessory sprites as they are at this moment.
        sr_Face2.sprite = enemyDialoguingWith.CalcSys.SR_Face.sprite;
        sr_Hair2.sprite = enemyDialoguingWith.CalcSys.SR_Helmet.sprite;
        sr_Accesory2.sprite = enemyDialoguingWith.CalcSys.SR_Accesory.sprite;

        sr_Face1.sprite = GameManagerScript._inst._MainPlayer.CalcSys.SR_Face.sprite;
        sr_Hair1.sprite = GameManagerScript._inst._MainPlayer.CalcSys.SR_Helmet.sprite;
        sr_Accesory1.sprite = GameManagerScript._inst._MainPlayer.CalcSys.SR_Accesory.sprite;

        enemyDialoguingWith.FaceToTarget(GameManagerScript._inst._MainPlayer.transform.position);
        GameManagerScript._inst._MainPlayer.FaceToTarget(enemyDialoguingWith.transform.position);
        cacheWeaponEnabled_Partner = enemyDialoguingWith.CalcSys.SR_Weapon.gameObject.activeSelf;
        cacheWeaponEnabled_MainPlayer = GameManagerScript._inst._MainPlayer.CalcSys.SR_Weapon.gameObject.activeSelf;

        // Throws if dialogueName is not in the library. If no node is of type FIRST, no text
        // starts although inited is still set.
        dialogue = DialogueLibrary.dicDialogues[dialogueName];

        // Starts the first node of type FIRST met while enumerating dicNodes and ignores any later
        // ones.
        foreach (var kvpNode in dialogue.dicNodes)
        {
            if (kvpNode.Value.type == DialogueNodeType.FIRST)
            {
                currentDialogueNode = kvpNode.Value;
                RestartDialogueShowOffText();
                break;
            }
        }

        inited = true;
    }

    void RestartDialogueShowOffText()
    {
        isTextAccelerated = false;
        status = DialogueStatus.OnGoingText;
        txtDialogue.text = string.Empty;
        indexShowing = 0;
        // Every node starts at the balancing constant's letter speed, which also undoes any
        // AccelerateText call made during the previous node.
        timerShowNextLetter.Reset(GBalancingLibrary.DIALOG_LETTER_SPEED);

        // Answer slots are hidden and emptied so a node without answers never shows those of the
        // previous node.
        goRootAnswer1.SetActive(( false));
        goRootAnswer2.SetActive(( false));
        goRootAnswer3.SetActive(( false));

        txtDialogueAnswer1.text = string.Empty;
        txtDialogueAnswer2.text = string.Empty;
        txtDialogueAnswer3.text = string.Empty;
    }

    /// <summary>
    /// Splits an end string into a behaviour part and an optional command part, sets the out flags
    /// from the behaviour part and performs the side effects of both. Every out value starts false
    /// or empty, so callers see only what this string sets.
    /// </summary>
    void InterpretateEndBehaviour(string endBehaviour, out bool isEnd, out bool isEnd_Aggro, out bool isEnd_Neutral, out bool isEnd_Friendly, out bool isGoToOtherDialogue, out string goToOtherDialogueUniqueID)
    {
        isEnd = false;
        isEnd_Aggro = false;
        isEnd_Neutral = false;
        isEnd_Friendly = false;
        isGoToOtherDialogue = false;
        goToOtherDialogueUniqueID = string.Empty;
        string otherCommand = null;
        // Everything after the first indicator becomes otherCommand and everything before it
        // becomes the behaviour. For END_A followed by the indicator and finish_encounter,
        // otherCommand is finish_encounter and the behaviour is END_A.
        if (endBehaviour.Contains(DialogueLibrary.OTHER_COMMANDS_WHEN_ENDING_DIALOGUE_INDICATOR) == true)
        {
            int commandStart = (endBehaviour.IndexOf(DialogueLibrary.OTHER_COMMANDS_WHEN_ENDING_DIALOGUE_INDICATOR) + DialogueLibrary.OTHER_COMMANDS_WHEN_ENDING_DIALOGUE_INDICATOR.Length);
            otherCommand = endBehaviour.Substring(commandStart, endBehaviour.Length - commandStart);
            endBehaviour = endBehaviour.Substring(0, endBehaviour.IndexOf(DialogueLibrary.OTHER_COMMANDS_WHEN_ENDING_DIALOGUE_INDICATOR));
        }

        // END_ is checked before GO_, so a behaviour containing both ends the conversation.
        if (endBehaviour.Contains("END_") == true)
        {
            // These two commands take effect only on an ending behaviour; either one marks the
            // sign as spoken to and sets whether spells are enabled.
            if (otherCommand == "ONE_DEVIL_YES")
            {
                GameManagerScript._inst._MainPlayer.isSpellSystemEnabled = true;
                DataManager.playerData.spokenToDemonSign = true;
            }
            else if (otherCommand == "ONE_DEVIL_NO")
            {
                GameManagerScript._inst._MainPlayer.isSpellSystemEnabled = false;
                DataManager.playerData.spokenToDemonSign = true;
            }

            isEnd = true;
            // Removing END_ leaves the attitude code. END_A gives A for aggro, N and F set neutral
            // and friendly, and any other remainder sets no attitude.
            string attitudeCode = endBehaviour.Replace("END_", string.Empty);
            switch (attitudeCode)
            {
                case "A":
                    isEnd_Aggro = true;
                    break;
                case "N":
                    isEnd_Neutral = true;
                    break;
                case "F":
                    isEnd_Friendly = true;
                    break;
                default:
                    break;
            }

            // Aggro needs the partner to be an EnemyScript, since the cast throws otherwise. It
            // targets the main player, then finishes the main player's pending action and advances
            // all turns.
            if (isEnd_Aggro == true)
            {
                EnemyScript es = (EnemyScript)enemyDialoguingWith;
                es.TriggerAggro();
                es.attackOnTouch = true;
                es.SetAttackTarget(GameManagerScript._inst._MainPlayer);
                TurnsManagerScript.FinishAnyActionTurnOnGoingOrPending(GameManagerScript._inst._MainPlayer);
                TurnsManagerScript.FinishAllTurnsAndAdvance();
            }
        }
        else if (endBehaviour.Contains("GO_") == true)
        {
            isGoToOtherDialogue = true;

            Debug.Log("JFSFS");
            // The node ID is the behaviour with GO_ removed, so GO_n4 targets node n4.
            goToOtherDialogueUniqueID = endBehaviour.Replace("GO_", string.Empty);
        }

        Debug.Log("OTHERC: " + otherCommand);
        // Commands run whether the behaviour ended, jumped or did neither. Unlisted commands,
        // including the two devil commands, pass through this switch with no effect.
        if (otherCommand != null)
        {
            switch (otherCommand)
            {
                case "finish_encounter":
                    ScriptEvent.forceGoToWorldMapInEncounter = true;
                    break;

                case "give_and_equip_shotgun_mainplayer":
                    // Adds 10 Shotgun items to the main player, equips the shotgun, refreshes the
                    // item sprites and plays the grab sound.
                    GameManagerScript._inst._MainPlayer.ModItem("Shotgun", 10);

                    bool equipSuccess;
                    string equipMessage;
                    GPlayerEquipmentFunctions.EquipItem("Shotgun", GameManagerScript._inst._MainPlayer, out equipSuccess, out equipMessage);
                    Script_GUI_Gameplay_AgarraderaInicial._inst.RefreshItemsSprites();
                    SoundPlayerScript.Spawn_SoundPlayer_AsSFX(ScriptSFXManager._inst.soundGrab, Camera.main.transform.position, 1.5f);
                    break;

                case "jailtime_explode_saviour_and_drop_its_initial_loot":
                    // Iterates a snapshot array, so changes to the list while enemies are killed
                    // do not disturb the loop. Entries without an EnemyScript or a name are
                    // skipped.
                    foreach (var enemyInScreen in ScreenManager.listEnemiesInScreen.ToArray())
                    {
                        EnemyScript esRonda = enemyInScreen.GetComponent<EnemyScript>();

                        if (esRonda == null || esRonda.enemyName == null)
                        {
                            continue;
                        }

                        if (esRonda.enemyName == "Saviour")
                        {
                            // Every enemy named Saviour shakes the camera, drops a shotgun stack
                            // of 5 plus helmet, armor and legs on its tile, and is then killed
                            // with sound and blood effects.
                            ScriptCamera.Shake(0.25f, 0.025f, 0.0216f);

                            GameManagerScript._inst.SpawnPickableFloorWeapon(esRonda.VPosX, esRonda.VPosY, "Shotgun", 5);
                            GameManagerScript._inst.SpawnPickableFloorWeapon(esRonda.VPosX, esRonda.VPosY, "Ranger Helmet", 1);
                            GameManagerScript._inst.SpawnPickableFloorWeapon(esRonda.VPosX, esRonda.VPosY, "Ranger Armor", 1);
                            GameManagerScript._inst.SpawnPickableFloorWeapon(esRonda.VPosX, esRonda.VPosY, "Scavenger Legs", 1);

                            SoundPlayerScript.Spawn_SoundPlayer_AsSFX(ScriptSFXManager._inst.soundCriticalHit, this.transform.position, 5.0f);
                            esRonda.Kill(true);
                            GameManagerScript._inst.SpawnBloodCriticalHit(esRonda.transform.position.x, esRonda.transform.position.y);
                        }
                    }
                    break;

                // Switches the partner's AI to the follower behaviour; like aggro, this requires
                // the partner to be an EnemyScript.
                case "finish_jailtime_saviour_talk_go_with_him":
                    ((EnemyScript) enemyDialoguingWith).LoadAI("Simple Bot Follower");
                    break;
            }
        }
    }
}
