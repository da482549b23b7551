/*
 * Drives a non-player unit on the tile grid. Init resets and configures an instance, then loads an
 * AI_Behaviour. FixedUpdate ticks that behaviour only when the unit is initialised, counted as on
 * screen and the turn system is waiting to start. The behaviour calls back into UpdateAction with
 * an action name and reads the answer from actionFinished and actionResult; actions that span
 * several calls keep their progress in the caller-owned actionState. Walking moves search a path
 * with the shared TileManagerScript.pf and queue only its first one or two waypoints per call.
 * SetAttackTarget shares a target among on-screen units of the same aggroChannel, and Hit and Kill
 * add target selection, loot, gore, experience and orb drops before handing over to PlayerScript.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Implements IAIHolder, and LoadAI passes this instance to AI_Behaviour. Init reassigns most of
/// the fields below, so each Init call starts the unit from a fresh profile.
/// </summary>
public class EnemyScript : PlayerScript, IAIHolder
{
    #region Profile
    /// <summary>
    /// Scratch list shared by every EnemyScript because it is static. "Set target as target from
    /// another ally fighting around" clears it before filling it, so its contents only mean
    /// something during that call.
    /// </summary>
    static public List<PlayerScript> listUtilityPlayers = new List<PlayerScript>();
    /// <summary>
    /// Hit buffer for IsRaycastClearToTarget. RaycastNonAlloc writes at most five hits into it, so
    /// hits beyond the fifth along the ray are not seen.
    /// </summary>
    RaycastHit2D[] arrUtilityRaycast = new RaycastHit2D[5];
    /// <summary>
    /// FixedUpdate clears attackTarget once the target's GameObject is inactive, so this turns
    /// false on the next physics step after the target is disabled.
    /// </summary>
    public bool HasTargetSet
    {
        get { return this.attackTarget != null; }
    }

    /// <summary>
    /// The AI reads this with "Are init params set?" and sets it with "Mark init params as set".
    /// Init resets it to false, so one-off AI setup runs again after each Init.
    /// </summary>
    bool areInitParamsSet = false;

    /// <summary>
    /// Compared against "Jail Guard" by the neighbour scans in UpdateAction.
    /// </summary>
    public string enemyName = string.Empty;
    public string aiBehaviourName = string.Empty;
    /// <summary>
    /// Handed to ScriptDialogue by "Init dialogue with main player"; the "SET DIALOGUE NAME$"
    /// action can replace it while the unit is running.
    /// </summary>
    public string dialogueName = string.Empty;
    /// <summary>
    /// Passed to RandomHelper.RandResult in Kill; zero or less skips the loot roll entirely.
    /// </summary>
    public int lootChance = 0;
    /// <summary>
    /// Set by Hit when the aggressor is the main player and reset by Init. While it is true,
    /// FixedUpdate updates isSlayable and Kill awards experience.
    /// </summary>
    bool wasHitByMainPlayer = false;

    /// <summary>
    /// Only the "Enable dialogue on touch" action sets this; Init clears it.
    /// </summary>
    public bool dialogueOnTouchEnabled = false;

    /// <summary>
    /// Created by LoadAI during Init; FixedUpdate reaches ai.Update only after passing the IsInited
    /// check.
    /// </summary>
    AI_Behaviour ai;
    /// <summary>
    /// Stored by Init and used by Kill to choose the generic body parts spawned on a critical hit.
    /// </summary>
    DeadPartScript.DeadPartType deadPartType;

    /// <summary>
    /// Pool for "Equip a random weapon"; each name is passed unchanged to AddItemAndRecount and
    /// EquipItem.
    /// </summary>
    static List<string> listSomeWeaponNames = new List<string>()
    {
        "9mm Pistol - Common",
        "M16A4 - Common",
        "UMP - Common",
        "Sniper Rifle - Common",
        "Flame Thrower",
        "Wooden Bow - Common",
        "Shotgun"
    };

    #endregion
    #region Methods

    /// <summary>
    /// Shares one target across an aggro group. Every unit in ScreenManager.listEnemiesInScreen
    /// with this unit's aggroChannel gets the target, including this unit when it is listed. Units
    /// that are not in the list, this one included, keep their previous target.
    /// </summary>
    public void SetAttackTarget(PlayerScript target)
    {
        foreach (PlayerScript itCurPlayer in ScreenManager.listEnemiesInScreen)
        {
            if (itCurPlayer.aggroChannel == this.aggroChannel)
            {
                itCurPlayer.attackTarget = target;
            }
        }
    }

    /// <summary>
    /// Builds a new AI_Behaviour bound to this unit and initialises it; any previous behaviour and
    /// its state are replaced.
    /// </summary>
    public void LoadAI(string behaviourName)
    {
        this.ai = new AI_Behaviour(this, behaviourName);
        this.ai.Init();
    }

    /// <summary>
    /// One static generator shared by all enemies and used only by GetRandomRangeForWalking.
    /// </summary>
    static System.Random rand = new System.Random();
    /// <summary>
    /// Resets and configures a unit for spawning, in this order. First the body configurations are
    /// cleared and the base Init runs. Then per-spawn flags are reset and HP is set from
    /// customMaxHP when it is above zero, or from MaxHP otherwise. Optional monster sounds are
    /// loaded next, and the AI is loaded last, after the profile is complete. Finally the unit
    /// turns to face the main player.
    /// </summary>
    public void Init(int vPosX, int vPosY, DeadPartScript.DeadPartType deadPartType, string enemyName, string dialogueName, string aiBehaviourName, PlayerScript.AggroChannel aggroChannel, int lootChance, int customMaxHP, GClass customLinage, string monsterNameForAltCalcSysIfApplies = "")
    {
        // Cleared before the base Init call, which therefore starts from an empty set of body
        // configurations.
        this.CalcSys.dicCalcBodySysConfs.Clear();

        this.Init(vPosX, vPosY, aggroChannel, monsterNameForAltCalcSysIfApplies);
        // Off by default; only the "Enable calaco animation module" action turns it back on.
        this.calacoAnimModuleScript.gameObject.SetActive(false);

        this.dialogueOnTouchEnabled = false;

        this.areInitParamsSet = false;
        this.dialogueName = dialogueName;

        this.enemyName = enemyName;
        this.aiBehaviourName = aiBehaviourName;
        this.wasHitByMainPlayer = false;
        this.lootChance = lootChance;

        // Cleared here so that, when no monster name is given, no custom death sound remains on
        // the unit.
        this.customSoundDie = null;

        // GClass.None keeps the linage that the base Init left in place.
        if (customLinage != GClass.None)
        {
            this.playerLinage = customLinage;
        }

        // Example: customMaxHP 40 sets current HP to 40 and turns useCustomMaxHP on, while 0 or a
        // negative value falls back to MaxHP.
        if (customMaxHP > 0)
        {
            this.useCustomMaxHP = true;
            this.customMaxHP = customMaxHP;
            SetCurrentHP(customMaxHP);
        }
        else
        {
            this.useCustomMaxHP = false;
            SetCurrentHP(this.MaxHP);
        }

        // An empty monster name skips this block, leaving the step sound as the base Init set it.
        if (monsterNameForAltCalcSysIfApplies.Length > 0)
        {
            var refMonsterInfo = GClassLibrary.dicEnemies[monsterNameForAltCalcSysIfApplies];
            if (refMonsterInfo.OptionalSoundStepFilename.Length > 0)
            {
                // Monster step sounds play under a probability timer, reset here to 1.0. The
                // default step sound in the else branch leaves enableSoundStepTimerProb as it was.
                CalcSys.soundStep = SoundHelper.GetAudioClip(String.Format("monsters/{0}", refMonsterInfo.OptionalSoundStepFilename));
                CalcSys.enableSoundStepTimerProb = true;
                CalcSys.timerSoundStepProb.Reset(1.0f);
            }
            else
            {
                this.CalcSys.soundStep = SoundHelper.GetAudioClip("Snd_step");
            }

            if (refMonsterInfo.OptionalSoundDieFileName.Length > 0)
            {
                this.customSoundDie = SoundHelper.GetAudioClip(String.Format("monsters/{0}", refMonsterInfo.OptionalSoundDieFileName));
            }
            else
            {
                this.customSoundDie = null;
            }
        }

        this.deadPartType = deadPartType;
        // Only null falls back to the intro behaviour; an empty string is passed to LoadAI
        // unchanged.
        if (aiBehaviourName != null)
        {
            LoadAI(aiBehaviourName);
        }
        else
        {
            LoadAI("Simple Bad Bot Intro");
        }

        // Runs after the AI is loaded and needs GameManagerScript._inst._MainPlayer to exist at
        // spawn time.
        FaceToTarget(GameManagerScript._inst._MainPlayer.transform.position);
    }

    /// <summary>
    /// Returns -1, 0 or 1 with equal odds, giving MoveToRandomLocation a one-tile offset on one
    /// axis.
    /// </summary>
    int GetRandomRangeForWalking()
    {
        switch (rand.Next(3))
        {
            case 0:
                return -1;
            case 1:
                return 0;
            case 2:
                return 1;
        }
        return 0;
    }

    /// <summary>
    /// Per-physics-step driver. A target whose GameObject has gone inactive is dropped before
    /// base.FixedUpdate runs. After the base step, the AI only ticks if the unit is on camera, is
    /// not being skipped for being off screen, and the turn phase is WaitingToStart.
    /// </summary>
    public void FixedUpdate()
    {
        if (!this.IsInited) return;

        if (this.attackTarget != null)
        {
            if (!this.attackTarget.gameObject.activeSelf)
            {
                this.attackTarget = null;
            }
        }

        base.FixedUpdate();
        // IsInited is read again after the base step. forceBePartOfEnemiesOnScreen overrides the
        // camera check on every step by setting isInCamera to true.
        if (this.IsInited && this.forceBePartOfEnemiesOnScreen)
        {
            isInCamera = true;
        }
        else if (!this.IsInited || !isInCamera)
        {
            return;
        }

        if (skipUpdateBecauseOutOfScreen)
        {
            return;
        }

        // The AI only makes decisions while the turn system is in WaitingToStart.
        if (TurnsManagerScript.turnsPhase != TurnsExecutionPhase.WaitingToStart)
        {
            return;
        }

        ai.Update();

        // Slay eligibility is only tracked for units the main player has hit. Example: if
        // GetParcHealthLeft returns 0.15 or less and the main player's slaying cooldown is
        // inactive, isSlayable becomes true. A return of 0.16, or an active cooldown, sets it back
        // to false on this step.
        if (wasHitByMainPlayer)
        {
            float hpPerc = GetParcHealthLeft();

            if (hpPerc <= 0.15f && !GameManagerScript._inst._MainPlayer.isSlayingInCD)
            {
                isSlayable = true;
            }
            else
            {
                isSlayable = false;
            }
        }
    }

    /// <summary>
    /// Searches a path to the given tile but queues only its first waypoint, clearing earlier
    /// queued waypoints first, so each call moves one step. Returns false, with nothing scheduled,
    /// when the search fails or yields an empty path.
    /// </summary>
    bool ScheduleMoveToPos(int destVPosX, int destVPosY)
    {
        TileManagerScript.pf.FindPath(this.VPosX, this.VPosY, destVPosX, destVPosY);
        this.listDesiredWaypointsToMove.Clear();
        if (TileManagerScript.pf.success && TileManagerScript.pf.listWayHome.Count > 0)
        {
            foreach (var itWaypoint in TileManagerScript.pf.listWayHome)
            {
                this.listDesiredWaypointsToMove.Add(itWaypoint);
                break;
            }
            ScheduleMovementBasedOnListDesiredwaypoints();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rolls a separate offset for each axis; when both rolls give 0, one axis is forced to +1 so
    /// the unit never picks its own tile. Example: at (10,4), rolls of (-1,0) give a destination of
    /// (9,4), and rolls of (0,0) become (10,5) or (11,4). A failed search schedules nothing.
    /// </summary>
    void MoveToRandomLocation()
    {
        int destVPos_x = GetRandomRangeForWalking();
        int destVPos_y = GetRandomRangeForWalking();
        if (destVPos_x == 0 && destVPos_y == 0)
        {
            if (UnityEngine.Random.Range(0, 2) == 1)
            {
                destVPos_y = 1;
            }
            else
            {
                destVPos_x = 1;
            }
        }
        destVPos_x += this.VPosX;
        destVPos_y += this.VPosY;
        TileManagerScript.pf.FindPath(this.VPosX, this.VPosY, destVPos_x, destVPos_y);
        if (TileManagerScript.pf.success && TileManagerScript.pf.listWayHome.Count > 0)
        {
            foreach (var itWaypoint in TileManagerScript.pf.listWayHome)
            {
                this.listDesiredWaypointsToMove.Add(itWaypoint);
                break;
            }
            this.ScheduleMovementBasedOnListDesiredwaypoints();
        }
    }

    /// <summary>
    /// Queues only the first waypoint of a path toward the target's current tile; nothing is
    /// scheduled when no path is found.
    /// </summary>
    void ScheduleMovementToNextWaypointToTargetWithPathFinding(PlayerScript target)
    {
        int destVPos_x = target.VPosX;
        int destVPos_y = target.VPosY;

        TileManagerScript.pf.FindPath(this.VPosX, this.VPosY, destVPos_x, destVPos_y);
        if (TileManagerScript.pf.success && TileManagerScript.pf.listWayHome.Count > 0)
        {
            foreach (var itWaypoint in TileManagerScript.pf.listWayHome)
            {
                this.listDesiredWaypointsToMove.Add(itWaypoint);
                break;
            }
            this.ScheduleMovementBasedOnListDesiredwaypoints();
        }
    }

    /// <summary>
    /// Before the base damage logic, records hits from the main player. When an attacker from
    /// another aggro channel hits a unit that has no target, it also picks one. The pick need not
    /// be the attacker: every on-screen unit whose channel is neither None nor this unit's is a
    /// candidate. A later candidate replaces the current one only when its
    /// GetHighestTileDistInAxesToPlayer value is strictly smaller. Example: candidates at 3 then 2
    /// end on the second, while 2 then 2 keeps the first.
    /// </summary>
    public override void Hit(int damage, GAttackType gEvadeType, bool isAggresorMainPlayer, AggroChannel aggressorAggroChannel, Vector3 aggresorInitialPositionFromCast, bool isCriticalHit, WeaponAttackMode wepAtkModeTriggered, bool isCrippleHit, CrippleType crippleType, Color colorForHitToast, Color colorForHitOutline, bool triggersBloodVFXOnHit)
    {
        if (isAggresorMainPlayer)
        {
            wasHitByMainPlayer = true;
        }
        if (aggressorAggroChannel != AggroChannel.None && this.attackTarget == null)
        {
            if (aggressorAggroChannel != this.aggroChannel)
            {
                foreach (PlayerScript itCurPlayer in ScreenManager.listEnemiesInScreen)
                {
                    if (itCurPlayer.aggroChannel != AggroChannel.None && itCurPlayer.aggroChannel != this.aggroChannel)
                    {
                        // attackTarget only becomes non-null here when SetAttackTarget reached
                        // this unit, that is when it is in listEnemiesInScreen. Otherwise each
                        // matching candidate overwrites the group's target in turn.
                        if (this.attackTarget != null)
                        {
                            int targetDistance = this.GetHighestTileDistInAxesToPlayer(this.attackTarget);
                            int checkTargetDistance = this.GetHighestTileDistInAxesToPlayer(itCurPlayer);
                            if (checkTargetDistance < targetDistance)
                            {
                                SetAttackTarget(itCurPlayer);
                            }
                        }
                        else
                        {
                            SetAttackTarget(itCurPlayer);
                        }
                    }
                }
            }
        }
        // Runs whatever the targeting outcome above.
        base.Hit(damage, gEvadeType, isAggresorMainPlayer, aggressorAggroChannel, aggresorInitialPositionFromCast, isCriticalHit, wepAtkModeTriggered, isCrippleHit, crippleType, colorForHitToast, colorForHitOutline, triggersBloodVFXOnHit);
    }

    /// <summary>
    /// Death effects all run before base.Kill: a loot roll, blood, extra gore on critical hits,
    /// experience for the main player and a possible HP orb.
    /// </summary>
    public override void Kill(bool wasCriticalHit)
    {
        if (this.lootChance > 0)
        {
            if (RandomHelper.RandResult(this.lootChance))
            {
                var randomItemSel = GClassLibrary.GetRandomItem();
                // The integer Range excludes its upper bound, so the amount passed is 1 to 5.
                GameManagerScript._inst.SpawnPickableFloorWeapon(VPosX, VPosY, randomItemSel, UnityEngine.Random.Range(1, 6));
            }
        }

        // The integer Range(13, 22) gives 13 to 21.
        GameManagerScript._inst.SpawnBloodSpawn(this.transform.position.x, this.transform.position.y, UnityEngine.Random.Range(13, 22));

        // Range(0, 101) gives 0 to 100, which is scaled to 0 to 1 and then to -0.108 to 0.108.
        // Example: 25 gives 0.25 * 0.216 - 0.108 = -0.054. One offset pair is rolled per death and
        // reused for every part spawned below.
        float spread_between_parcs_x_axis = UnityEngine.Random.Range(0, 101) / 100.0f * 0.216f - 0.108f;
        float spread_between_parcs_y_axis = UnityEngine.Random.Range(0, 101) / 100.0f * 0.216f - 0.108f;

        // Two to four generic parts, spawned only on a critical hit.
        int rnd_parcs_left2spawn = UnityEngine.Random.Range(2, 5);
        if (wasCriticalHit)
        {
            var hairSr = this.CalcSys.GetSRBasedOnBodyType(CalcSysBodyType.Hair);
            var faceSr = this.CalcSys.GetSRBasedOnBodyType(CalcSysBodyType.Face);

            // The head part is built from the texture and sprite names of the current hair and
            // face renderers, so both must have a sprite set at death.
            GameManagerScript._inst.SpawnDeadBodyPartNew(this.transform.position.x + spread_between_parcs_x_axis, this.transform.position.y + spread_between_parcs_y_axis, hairSr.sprite.texture.name, hairSr.sprite.name, faceSr.sprite.texture.name, faceSr.sprite.name, 10.0f, 7.0f);

            for (int i = 0; i < rnd_parcs_left2spawn; i++)
            {
                GameManagerScript._inst.SpawnDeadBodyPart(this.deadPartType, this.transform.position.x + spread_between_parcs_x_axis, this.transform.position.y + spread_between_parcs_y_axis);
            }
        }

        // Experience goes to the main player only when it landed a hit and this unit is on a
        // different aggro channel.
        if (this.wasHitByMainPlayer)
        {
            if (this.aggroChannel != GameManagerScript._inst._MainPlayer.aggroChannel)
            {
                int expGain = GBalancingLibrary.CalculateExperienceGain(this);
                GameManagerScript._inst._MainPlayer.AddtoExp(expGain);
            }
        }

        // Independent of lootChance: the HP orb roll happens on every death.
        if (RandomHelper.RandResult(30))
        {
            ScriptGameplayOrb newOrb = ScriptGameplayOrb.Spawn();
            newOrb.Init(this.transform.position.x, this.transform.position.y, ScriptGameplayOrb.Type.HP);
        }

        // Called last, after every effect above has read this unit's position and profile.
        base.Kill(wasCriticalHit);
    }

    /// <summary>
    /// The default approach takes one waypoint per call.
    /// </summary>
    void ApproachPlayer(PlayerScript targetAttack)
    {
        ApproachPlayer(targetAttack, 1);
    }

    /// <summary>
    /// Starts the search from the tile under the current world position rather than from
    /// VPosX/VPosY, then queues up to waypointsQtyToTake waypoints. Example: with 2 and a
    /// five-waypoint path, the first two are queued. When no path is found, the unit's remaining
    /// turns are removed so it does not wait on a move that cannot happen.
    /// </summary>
    void ApproachPlayer(PlayerScript targetAttack, int waypointsQtyToTake)
    {
        int myCurVPosX, myCurVPosY;
        this.CalculateVPOSBasedOnCurrentWorldSpacePos(out myCurVPosX, out myCurVPosY);

        // Node.diagonalWeight is static, so this raised value would stay in effect for other
        // searches; resetNodeMoveWeights is called straight after FindPath.
        Node.diagonalWeight = 30;
        TileManagerScript.pf.FindPath(myCurVPosX, myCurVPosY, targetAttack.VPosX, targetAttack.VPosY);
        Node.resetNodeMoveWeights();
        if (TileManagerScript.pf.success && TileManagerScript.pf.listWayHome.Count > 0)
        {
            int waypointsQtyTaken = 0;
            foreach (var itWaypoint in TileManagerScript.pf.listWayHome)
            {
                this.listDesiredWaypointsToMove.Add(itWaypoint);
                waypointsQtyTaken++;
                if (waypointsQtyTaken >= waypointsQtyToTake)
                {
                    break;
                }
            }
            ScheduleMovementBasedOnListDesiredwaypoints();
        }
        else
        {
            TurnsManagerScript.RemoveTurnsIfAny(this);
        }
    }


    /// <summary>
    /// Command handler called by AI_Behaviour with an action name. Each call starts with
    /// actionFinished and actionResult false. Predicate actions set actionResult, and command
    /// actions act and then finish. Multi-call actions keep their step in actionState, which the
    /// caller holds between calls, and leave actionFinished false until they are done. Names are
    /// matched exactly, apart from the two parameterised ones at the end, and an unknown name
    /// throws.
    /// </summary>
    public void UpdateAction(string behaviour_name, string module_name, string action_name, float param_1, float param_2, float param_3, out bool actionFinished, ref int actionState, out bool actionResult)
    {
        actionFinished = false;
        actionResult = false;

        // Branches worded "main player" act on this unit's attackTarget, while those worded "real
        // main player" use GameManagerScript._inst._MainPlayer. Every branch that reads target
        // needs attackTarget to be non-null.
        PlayerScript target = this.attackTarget;
        if (action_name == "Player has melee equipped?")
        {
            if (this.IsEquipmentSlotOccupied(CalcSysBodyType.Weapon))
            {
                var weapon_name = this.GetItemNameInSlot(CalcSysBodyType.Weapon);
                var itemInfo = GClassLibrary.GetItemInfo(weapon_name);
                actionFinished = true;
                actionResult = itemInfo.weaponType == GWeaponType.Melee;
            }
            else
            {
                actionResult = false;
            }
        }
        else if (action_name == "Player has Gun equipped?")
        {
            // Only GWeaponType.Pistol counts here; any other ranged type gives false.
            actionResult = false;
            if (this.IsEquipmentSlotOccupied(CalcSysBodyType.Weapon))
            {
                var weapon_name = this.GetItemNameInSlot(CalcSysBodyType.Weapon);
                var itemInfo = GClassLibrary.GetItemInfo(weapon_name);

                actionResult = itemInfo.weaponType == GWeaponType.Pistol;
            }
            actionFinished = true;
        }
        else if (action_name == "Player has ANY weapon equipped?")
        {
            actionResult = false;
            if (this.IsEquipmentSlotOccupied(CalcSysBodyType.Weapon))
            {
                actionResult = true;
            }
            actionFinished = true;
        }
        else if (action_name == "Has weapon equipped?")
        {
            // Gives the same answer as "Player has ANY weapon equipped?".
            actionResult = false;
            if (this.IsEquipmentSlotOccupied(CalcSysBodyType.Weapon))
            {
                actionResult = true;
            }
            actionFinished = true;
        }
        else if (action_name == "Is near main player?")
        {
            // A value of 0 or 1 from GetHighestTileDistInAxesToPlayer counts as near.
            int targetDistance = target.GetHighestTileDistInAxesToPlayer(this);
            if (targetDistance <= 1)
            {
                actionResult = true;
            }
            else
            {
                actionResult = false;
            }
            actionFinished = true;
        }
        else if (action_name == "Is near the real main player?")
        {
            int targetDistance = GameManagerScript._inst._MainPlayer.GetHighestTileDistInAxesToPlayer(this);
            if (targetDistance <= 1)
            {
                actionResult = true;
            }
            else
            {
                actionResult = false;
            }
            actionFinished = true;
        }
        else if (action_name == "Approach main player")
        {                   
            // Queues one step toward attackTarget and finishes at once; the move itself plays out
            // after this call returns.
            ApproachPlayer(target);
            actionFinished = true;
        }
        else if (action_name == "Approach real main player")
        {
            // Queues two waypoints toward the real main player per call and ignores attackTarget.
            ApproachPlayer(GameManagerScript._inst._MainPlayer, 2);
            actionFinished = true;
        }
        else if (action_name == "Is an action in progress or CD active?")
        {
            actionFinished = true;
            actionResult = this.IsActionOnGoing() || this.IsCD;
        }
        else if (action_name == "Are init params set?")
        {
            actionFinished = true;
            actionResult = this.areInitParamsSet;
        }
        else if (action_name == "Mark init params as set")
        {
            actionFinished = true;
            this.areInitParamsSet = true;			
        }
        else if (action_name == "Enable HP Unkillable")
        {
            this.unkillableEnabled = true;
            actionFinished = true;
        }
        else if (action_name == "Disable HP Unkillable")
        {
            this.unkillableEnabled = false;
            actionFinished = true;
        }		
        else if (action_name == "Is player target set?")
        {
            actionResult = this.attackTarget != null;
            actionFinished = true;
        }
        else if (action_name == "Are there aggro allies fighting around?")
        {
            // True as soon as any on-screen unit, or the main player, has aggro on a channel other
            // than this unit's. The early returns skip the false result below.
            for (int i = 0; i < ScreenManager.listEnemiesInScreen.Count; i++)
            {
                PlayerScript p = ScreenManager.listEnemiesInScreen[i];
                if (p.hasAggro && p.aggroChannel != this.aggroChannel)
                {
                    actionResult = true;
                    actionFinished = true;
                    return;
                }
            }

            PlayerScript mPlayer = GameManagerScript._inst._MainPlayer;
            if (mPlayer.hasAggro && mPlayer.aggroChannel != this.aggroChannel)
            {
                actionResult = true;
                actionFinished = true;
                return;
            }

            actionResult = false;
            actionFinished = true;
        }
        else if (action_name == "Set target as target from another ally fighting around")
        {
            // Picks uniformly among on-screen aggroed units of other channels and shares the pick
            // with this unit's channel. The main player is only used when no such unit exists. The
            // action finishes even when nothing matches, leaving the target as it was.
            listUtilityPlayers.Clear();
            for (int i = 0; i < ScreenManager.listEnemiesInScreen.Count; i++)
            {
                PlayerScript p = ScreenManager.listEnemiesInScreen[i];
                if (p.hasAggro && p.aggroChannel != this.aggroChannel)
                {
                    listUtilityPlayers.Add(p);
                }
            }

            if (listUtilityPlayers.Count > 0)
            {
                // The integer Range excludes its maximum, so the index runs from 0 to Count - 1.
                int rndPlayerAttack = UnityEngine.Random.Range(0, listUtilityPlayers.Count);
                SetAttackTarget(listUtilityPlayers[rndPlayerAttack]);
                actionFinished = true;
                return;
            }

            var mPlayer = GameManagerScript._inst._MainPlayer;
            if (mPlayer.hasAggro && mPlayer.aggroChannel != this.aggroChannel)
            {
                SetAttackTarget(mPlayer);
                actionFinished = true;
                return;
            }

            actionFinished = true;
        }
        else if (action_name == "Attack main player")
        {
            // Dispatches on the equipped weapon's type, and shotguns reuse the single-shot
            // schedule. A type without a branch schedules nothing but still finishes, and a unit
            // without a weapon schedules a melee hit.
            if (this.IsEquipmentSlotOccupied(CalcSysBodyType.Weapon))
            {
                #region enemy player with equipment              

                var weapon_name_equiped = this.GetItemNameInSlot(CalcSysBodyType.Weapon);
                var itemInfo = GClassLibrary.GetItemInfo(weapon_name_equiped);
                if (itemInfo.weaponType == GWeaponType.Pistol)
                {
                    // target and this.attackTarget hold the same reference at this point.
                    ScheduleFireSingleShot(target.transform.position.x, target.transform.position.y, this.attackTarget);
                }
                else if (itemInfo.weaponType == GWeaponType.Melee)
                {
                    this.ScheduleMeleeHit(target);
                }
                else if (itemInfo.weaponType == GWeaponType.Shotgun)
                {
                    this.ScheduleFireSingleShot(target.transform.position.x, target.transform.position.y, target);
                }
                else if (itemInfo.weaponType == GWeaponType.AssaultRifle)
                {
                    this.ScheduleFireAssaultRifle(target.transform.position.x, target.transform.position.y, target);
                }
                else if (itemInfo.weaponType == GWeaponType.SMG)
                {
                    this.ScheduleFireSMG(target.transform.position.x, target.transform.position.y, target);
                }
                else if (itemInfo.weaponType == GWeaponType.Missile)
                {
                    this.ScheduleFireSingleMissile(target.transform.position.x, target.transform.position.y, target);
                }
                else if (itemInfo.weaponType == GWeaponType.SniperRifle)
                {
                    this.ScheduleFireSniperRifle(target.transform.position.x, target.transform.position.y, target);
                }
                else if (itemInfo.weaponType == GWeaponType.FlameThrower)
                {
                    this.ScheduleTriggerFlameThrower(target.transform.position.x, target.transform.position.y, target);
                }
                else if (itemInfo.weaponType == GWeaponType.Bow)
                {
                    this.ScheduleFireSingleArrow(target.transform.position.x, target.transform.position.y, target);
                }
                #endregion
            }
            else
            {                
                #region enemy without weapon                
                this.ScheduleMeleeHit(target);
                #endregion
            }
            actionFinished = true;
        }
        else if (action_name == "Force all enemies on map to target main player")
        {
            // FindGameObjectsWithTag returns only active objects. Of those, only initialised units
            // on the Baddies channel are retargeted, and each one passes the target on to its own
            // channel.
            GameObject[] goEnemiesAI = GameObject.FindGameObjectsWithTag(GamePoolableObjects.EnemyPlayer.ToString());
            foreach (var itGoEnemyAI in goEnemiesAI)
            {
                EnemyScript enemyScript = itGoEnemyAI.GetComponent<EnemyScript>();
                if (enemyScript.IsInited && enemyScript.aggroChannel == AggroChannel.Baddies)
                {
                    enemyScript.SetAttackTarget(GameManagerScript._inst._MainPlayer);
                }
            }
            actionFinished = true;
        }
        else if (action_name == "Walk to a random tile")
        {
            // Two-step state machine. State 0 schedules the move once no action is running and
            // switches to 1. State 1 finishes with true once both the move and any cooldown are
            // over. Example: a call at state 0 while an action is running does nothing and leaves
            // actionFinished false.
            if (actionState == 0 && !this.IsActionOnGoing())
            {
                MoveToRandomLocation();
                actionState = 1;
            }
            else if (actionState == 1 && !this.IsActionOnGoing() && !this.IsCD)
            {
                actionFinished = true;
                actionResult = true;
            }
        }
        else if (action_name == "Equip melee weapon")
        {
            // Finishes without changing any equipment.
            actionFinished = true;
        }
        else if (action_name == "Equip gun")
        {
            // Passes 1000 to AddItemAndRecount before equipping the pistol, and single-shot mode
            // follows.
            AddItemAndRecount("9mm Pistol - Common", 1000);
            EquipItem("9mm Pistol - Common");
            actionFinished = true;
            this.weaponAttackMode = WeaponAttackMode.Single;
        }
        else if (action_name == "Equip assault rifle")
        { 
            this.AddItemAndRecount("M16A4 - Common", 1000);                        
            this.EquipItem("M16A4 - Common");

            actionFinished = true;
            this.weaponAttackMode = WeaponAttackMode.Burst;
        }
        else if (action_name == "Equip a random weapon")
        {
            // The integer Range excludes its maximum, so every entry in listSomeWeaponNames can be
            // drawn. M16A4 gets Burst mode, and every other name in the list falls to Single.
            string randomWeapon2Use = EnemyScript.listSomeWeaponNames[UnityEngine.Random.Range(0, EnemyScript.listSomeWeaponNames.Count)];
            this.AddItemAndRecount(randomWeapon2Use, 300);
            this.EquipItem(randomWeapon2Use);

            switch (randomWeapon2Use)
            {
                case "M16A4 - Common":
                    this.weaponAttackMode = WeaponAttackMode.Burst;
                    break;
                case "SMG - Common":
                    this.weaponAttackMode = WeaponAttackMode.Burst;
                    break;
                default:
                    this.weaponAttackMode = WeaponAttackMode.Single;
                    break;
            }
            actionFinished = true;
        }
        else if (action_name == "Is current path from player to main player without obstacles?")
        {
            // Faces the target before the weapon start position is read. The check passes only
            // when the first collider hit from there, other than this unit, is the target.
            FaceToTarget(this.attackTarget.transform.position);

            var finalWeaponStartPositionOrigin = this.GetEquippedWeaponBulletStartPosition();
            actionResult = IsRaycastClearToTarget(finalWeaponStartPositionOrigin, this.attackTarget.transform.position, this.attackTarget.gameObject);

            actionFinished = true;
        }
        else if (action_name == "Foreach tile cover check around them if new path from player to main player would be without obstacles and move to it")
        {
            // Looks for a tile behind adjacent cover. For each of the eight neighbours that is
            // cover, it tries the tiles around that cover tile, skipping the cover tile itself and
            // any candidate diagonal to this unit. The first walkable candidate whose ray to the
            // target is blocked gets a one-step move, and the result is true. actionFinished is
            // set up front, and when no candidate is found the unit's turns are removed.
            actionFinished = true;
            actionResult = false;
            bool moveScheduled = false;
            for (int i = -1; i <= 1 && !moveScheduled; i++)
            {
                for (int j = -1; j <= 1 && !moveScheduled; j++)
                {
                    if(i == 0 && j == 0)
                    {
                        continue;
                    }

                    var isCoverTile = TileManagerScript.IsCover(this.VPosX + i, this.VPosY + j);
                    if(isCoverTile)
                    {
                        for (int k = -1; k <= 1 && !moveScheduled; k++)
                        {
                            for (int l = -1; l <= 1; l++)
                            {
                                if (k == 0 && l == 0)
                                {
                                    continue;
                                }

                                // Example: unit at (5,5) with cover at (6,5). k=1, l=0 gives
                                // (7,5), which is tried; k=0, l=1 gives (6,6), which is diagonal
                                // to the unit and skipped.
                                var candidateX = this.VPosX + k + i;
                                var candidateY = this.VPosY + l + j;
                                if (Mathf.Abs(this.VPosX - candidateX) == 1 && Mathf.Abs(this.VPosY - candidateY) == 1)
                                {
                                    continue;
                                }

                                #region check tile from candiate if rasycast to player is through obstacles
                                var isCandidateWalkable = TileManagerScript.IsWalkable(candidateX, candidateY);
                                if (isCandidateWalkable)
                                {                                    
                                    var posCoverCandidate = TileManagerScript.ConvertVirtualPosToWorldSpaceV2(candidateX, candidateY);

                                    var isClearToTarget = this.IsRaycastClearToTarget(posCoverCandidate, this.attackTarget.transform.position, this.attackTarget.gameObject);
                                    if (!isClearToTarget)
                                    {
                                        var scheduled = ScheduleMoveToPos(candidateX, candidateY);
                                        if (scheduled)
                                        {
                                            actionResult = true;
                                            moveScheduled = true;
                                            // moveScheduled also ends the outer loops, so only this
                                            // one move is queued.
                                            break;
                                        }                                        
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                }
            }
            if (!moveScheduled)
            {
                TurnsManagerScript.RemoveTurnsIfAny(this);
            }
        }
        else if (action_name == "Is Player's turn?")
        {
            actionResult = TurnsManagerScript.IsItsTurn(this);
            actionFinished = true;
        }
        else if (action_name == "Force finish turn")
        {
            TurnsManagerScript.RemoveTurnsIfAny(this);
            actionFinished = true;
        }
        else if (action_name == "Face East")
        {
            actionFinished = true;
            // A point one unit along +x from the current position, so the unit turns east.
            this.FaceToTarget(this.transform.position + new Vector3(1.0f, 0.0f));
        }
        else if (action_name == "Is an action in progress of any other player?")
        {
            actionResult = TurnsManagerScript.GetQtyOfAllActions() > 0;
            actionFinished = true;
        }
        else if (action_name == "Init dialogue with main player")
        {
            ScriptDialogue._inst.Init(this, this.dialogueName);
            actionFinished = true;
        }
        else if (action_name == "Smoke Dissapear")
        {
            // Only returns this GameObject to the pool; none of Kill's death effects run.
            GamePoolableManager.Recycle(this.gameObject);
            actionFinished = true;
        }
        else if (action_name == "Equip shotgun with lots of ammo")
        {
            // Uses ModItem with 100 rather than AddItemAndRecount.
            this.ModItem("Shotgun", 100);
            this.EquipItem("Shotgun");
            this.weaponAttackMode = WeaponAttackMode.Single;
            actionFinished = true;
        }
        else if (action_name == "Is dialogue in process?")
        {
            actionResult = ScriptDialogue._inst.status != ScriptDialogue.DialogueStatus.Idle;
            actionFinished = true;
        }
        else if (action_name == "Is Jail Guard near?")
        {
            // Scans the eight neighbouring tiles and stops at the first occupant whose EnemyScript
            // has enemyName "Jail Guard". actionFinished is set true after the loops either way,
            // so the answer always comes in one call.
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    if (i == 0 && j == 0)
                    {
                        continue;
                    }

                    if (TileManagerScript.IsVPosOccupiedByPlayer(this.VPosX + i, this.VPosY + j))
                    {
                        var enemyOccupied = TileManagerScript.GetPlayerOccupiedAtPos(this.VPosX + i, this.VPosY + j).GetComponent<EnemyScript>();
                        if (enemyOccupied != null && enemyOccupied.enemyName == "Jail Guard")
                        {
                            actionResult = true;
                            actionFinished = true;
                            break;
                        }
                    }
                }
                if (actionFinished)
                {
                    break;
                }
            }
            actionFinished = true;
        }
        else if (action_name == "Set nearest Jail Guard as target")
        {
            // Scans neighbours in the same order as above. The first Jail Guard found becomes this
            // unit's attackTarget directly, without SetAttackTarget, so allies on the same channel
            // keep their targets. With no guard nearby, the target is unchanged.
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    if (i == 0 && j == 0)
                    {
                        continue;
                    }

                    if (TileManagerScript.IsVPosOccupiedByPlayer(this.VPosX + i, this.VPosY + j))
                    {
                        var enemyOccupied = TileManagerScript.GetPlayerOccupiedAtPos(this.VPosX + i, this.VPosY + j).GetComponent<EnemyScript>();
                        if (enemyOccupied != null && enemyOccupied.enemyName == "Jail Guard")
                        {
                            this.attackTarget = enemyOccupied;
                            actionFinished = true;
                            break;
                        }
                    }
                }
                if (actionFinished)
                {
                    break;
                }
            }
            actionFinished = true;
        }
        else if (action_name == "Disable attack on touch")
        {
            this.attackOnTouch = false;
            actionFinished = true;
        }
        else if (action_name == "Enable attack on touch")
        {
            this.attackOnTouch = true;
            actionFinished = true;
        }
        else if (action_name == "Enable dialogue on touch")
        {
            this.dialogueOnTouchEnabled = true;
            actionFinished = true;
        }
        else if (action_name == "Has spoken to demon sign?")
        {
            actionResult = DataManager.playerData.spokenToDemonSign;
            actionFinished = true;
        }
        else if (action_name == "Set force be on screen")
        {
            this.forceBePartOfEnemiesOnScreen = true;
            actionFinished = true;
        }
        else if (action_name == "Is a dialogue in progress?")
        {
            actionResult = ScriptDialogue._inst.status != ScriptDialogue.DialogueStatus.Idle;
            actionFinished = true;
        }
        else if (action_name == "Are closed jail doors near?")
        {
            actionResult = false;
            // Only active doors in the Closed state at a distance of 1 or less count.
            GameObject[] listDoorLocks = GameObject.FindGameObjectsWithTag(GamePoolableObjects.DoorLocked.ToString());
            foreach(var itDoorLocked in listDoorLocks)
            {
                if (itDoorLocked.activeSelf)
                {
                    var refDoor = itDoorLocked.GetComponent<ScriptDoorLocked>();

                    if (refDoor.state != ScriptDoorLocked.State.Closed)
                    {
                        continue;
                    }

                    var distance2PlayerDoor = this.GetHighestTileDistInAxesToVPos(refDoor.vPosX, refDoor.vPosY);
                    if (distance2PlayerDoor <= 1)
                    {
                        actionResult = true;
                        break;
                    }
                }
            }

            actionFinished = true;
        }
        else if (action_name == "Open closed jail doors")
        {
            actionResult = false;
            // Opens every active closed door on the map regardless of distance; actionResult stays
            // false.
            GameObject[] listDoorLocks = GameObject.FindGameObjectsWithTag(GamePoolableObjects.DoorLocked.ToString());
            foreach (var itDoorLocked in listDoorLocks)
            {
                if (itDoorLocked.activeSelf)
                {
                    var refDoor = itDoorLocked.GetComponent<ScriptDoorLocked>();

                    if (refDoor.state != ScriptDoorLocked.State.Closed)
                    {
                        continue;
                    }

                    refDoor.Open();
                }
            }

            actionFinished = true;
        }
        else if (action_name == "Set target as real main player")
        {
            // Assigned directly, so only this unit retargets; TriggerAggro follows.
            this.attackTarget = GameManagerScript._inst._MainPlayer;
            this.TriggerAggro();
            actionFinished = true;
        }
        else if (action_name == "Clear attack target")
        {
            this.attackTarget = null;
            actionFinished = true;
        }
        else if (action_name == "Reset camera follow")
        {
            // Switches the camera back to following the main player and clears any other follow
            // target.
            ScriptCamera.updatePosToMainPlayer = true;
            ScriptCamera.updatePostoTarget = false;
            ScriptCamera.updatePostoTarget_Target = null;
            actionFinished = true;            
        }
        else if (action_name == "Block UI")
        {
            TouchManagerScript.blockUI = true;

            actionFinished = true;
        }
        else if (action_name == "Unblock UI")
        {
            TouchManagerScript.blockUI = false;

            actionFinished = true;
        }
        else if (action_name == "Randomize Race Linage and Perk")
        {
            this.RandomizeRaceLinagePerk();
            actionFinished = true;
        }
        else if (action_name == "Enable calaco animation module")
        {
            // Activates and initialises the calaco module, then disables CalcSys.
            this.calacoAnimModuleScript.gameObject.SetActive(true);
            this.calacoAnimModuleScript.Init();
            this.CalcSys.enabled = false;
            actionFinished = true;
        }
        else if (action_name == "jump to a nearby wall invulnerable")
        {
            // Spans several calls. It schedules the jump when the unit is not on a wall and is
            // idle, waits while the jump runs, and finishes once isInWallState is true.
            if (!this.isInWallState && !this.IsActionOnGoing())
            {
                this.ScheduleJumpToNearbyWall();
            }
            else if (this.isInWallState)
            {
                actionFinished = true;
            }
        }
        else if (action_name == "jump to a nearby walkable tile")
        {
            // Reverse of the wall jump. It schedules only from the wall state while idle, and
            // finishes once the unit is off the wall with no action running.
            if (this.isInWallState && !this.IsActionOnGoing())
            {
                this.ScheduleJumpToNearbyTile();
            }
            else if (!this.isInWallState && !this.IsActionOnGoing())
            {
                actionFinished = true;
            }
        }
        else if (action_name == "Set collidable body as trigger")
        {
            // Both colliders become triggers, so from then on neither produces physical
            // collisions.
            this.colliderNonTrigger.isTrigger = true;
            this.bodyCollider.isTrigger = true;
            actionFinished = true;
        }
        else if (action_name == "Is player out of jail?")
        {
            // Compares the main player's VPosX with the fixed column 1006; only a strictly greater
            // value counts.
            actionResult = GameManagerScript._inst._MainPlayer.VPosX > 1006;
            actionFinished = true;
        }
        else if (action_name.Contains("SET DIALOGUE NAME"))
        {
            // The whole prefix, including its $, is stripped: "SET DIALOGUE NAME$Intro" gives
            // "Intro". This branch and the next match with Contains and are checked after all the
            // exact names.
            string newDialogueName = action_name.Replace("SET DIALOGUE NAME$", string.Empty);
            this.dialogueName = newDialogueName;
            actionFinished = true;
        }
        else if (action_name.Contains("Set HP#"))
        {
            // Example: "Set HP#250" sets both MaxHP and current HP to 250. Text that is not an
            // integer makes int.Parse throw a FormatException.
            int hpToSet = int.Parse(action_name.Replace("Set HP#", string.Empty));
            this.MaxHP = hpToSet;
            this.SetCurrentHP(hpToSet);
            actionFinished = true;
        }
        else
        {
            // Any action name without a branch stops the AI with an exception that names the
            // action.
            throw new Exception("Not loaded..." + action_name);
        }
    }

    /// <summary>
    /// Enum name arrays, used only for their lengths in RandomizeRaceLinagePerk.
    /// </summary>
    System.Array arrGRace = Enum.GetNames(typeof(GRace));  
    System.Array arrGClass = Enum.GetNames(typeof(GClass));
    System.Array arrGPerk = Enum.GetNames(typeof(GPerk));

    /// <summary>
    /// Line-of-sight test between two world points. The ray has unlimited length and hits the
    /// Player, Enemies, Cover and NonWalkable layers. Physics2D returns hits ordered by distance,
    /// so hits on this unit are skipped and the first other collider decides: the result is true
    /// only if that collider is the target. No hits, or only hits on this unit, give false.
    /// </summary>
    bool IsRaycastClearToTarget(Vector2 fromPos, Vector2 toPos, GameObject target)
    {
        var finalDirection2Target = (toPos - fromPos).normalized;
        int final_layer_mask_hit = (1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("Enemies")) | (1 << LayerMask.NameToLayer("Cover")) | (1 << LayerMask.NameToLayer("NonWalkable"));

        int qtyRaycastHits = Physics2D.RaycastNonAlloc(fromPos, finalDirection2Target, arrUtilityRaycast, Mathf.Infinity, final_layer_mask_hit);
        if (qtyRaycastHits >= 1)
        {
            for (int i = 0; i < qtyRaycastHits; i++)
            {
                GameObject goCollider = arrUtilityRaycast[i].collider.gameObject;
                if (goCollider == this.gameObject)
                {
                    continue;
                }
                else if (goCollider == target)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
        {
            return false;
        }
    }

    void RandomizeRaceLinagePerk()
    {
        // The integer Range excludes its maximum, so each value is drawn from 1 to Length - 2.
        // Example: an enum with 6 names gives 1 to 4 and never index 0 or the last name.
        this.playerRace = (GRace)UnityEngine.Random.Range(1, arrGRace.Length - 1);
        this.playerLinage = (GClass)UnityEngine.Random.Range(1, arrGClass.Length - 1);
        this.gPerk1 = (GPerk)UnityEngine.Random.Range(1, arrGPerk.Length - 1);
        // After the rolls, the FaceAccesory index is always set to 1 and the body is refreshed.
        this.CalcSys.SetBodyTypeIndexAndRefresh(CalcSysBodyType.FaceAccesory, 1);        
    }

    #endregion
}
