/*
 * Builds and handles one row of the world-map action list. Init fills the row's description and up
 * to three option buttons from a WorldMapActionOption, and OnClic runs the chosen button's action.
 * Rows remember outcomes in the player's named-variable dictionary under keys built from the
 * current tile position and the row's option number: a visited key greys the row, and a don't-put
 * key makes Init destroy it. Actions mostly hand off to encounter, service-button or scene-loading
 * code and then ask the action container to refresh its rows. Init must run before OnClic, since
 * it assigns button types, parameters and dungeon tile data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScriptWorldMapActionRow : MonoBehaviour
{
    /// <summary>
    /// The situation a row describes. Init maps each value to a description and decides which
    /// buttons appear and which ActionButtonType each one gets.
    /// </summary>
    public enum RowType
    {
        YouThinkYouCanHide,
        YouSeeADungeon,
        YouSeePeople,
        YouSeeFood,

        YouSeeAPlaceYouCanRestAt,

        YouFeelLikeMovingOn,
        YouSeeAPileOfRubble,

        YouHaveWaterInYourInventory,
        YouHaveFoodInYourInventory,

    }

    /// <summary>
    /// What a clicked option button does; OnClic switches on this value, and Init sets it per
    /// button according to the row type.
    /// </summary>
    public enum ActionButtonType
    {
        Hide,
        GoDungeon,

        TryTalk,
        TryTrade,
        Attack,

        EatLeftOvers_NotGood,
        SmallCaveForRest,

        MoveOnIntoNextWorldMapTile,

        SearchForItems,

        DrinkWaterFromInventory,
        EatFoodFromInventory,

    }

    /// <summary>
    /// Serializable so the text references can be wired in the Inspector. Init overwrites type and
    /// parameters at runtime: the integer holds a head count for people rows or an item count for
    /// rubble rows, and the string holds the dialogue used when talking.
    /// </summary>
    [System.Serializable]
    public struct OptionButton
    {
        public Text txtButton;

        public ActionButtonType type;

        public int optionalParameter_Integer;
        public string optionalParameter_String;
    }

    public Text txtActionNumber;
    public Text txtActionDescription;

    /// <summary>
    /// Must hold at least three entries, since Init indexes 0, 1 and 2 directly.
    /// </summary>
    public OptionButton[] optionButtons;

    /// <summary>
    /// Part of both storage keys, so Init must set it before either key is read.
    /// </summary>
    public int optionNumber;

    public PlayerData.WorldMapActionOption optionData;

    /// <summary>
    /// Static across all rows. Init shows its current value as the row number and increments it
    /// only for rows it keeps, so kept rows get consecutive numbers. This class never resets it.
    /// </summary>
    public static int optionsPutCounter = 0;

    /// <summary>
    /// A key such as "3-0-2-VA" for tile X 3, tile Y 0 and option 2. Its presence marks the row as
    /// visited, which makes Init draw the row greyed.
    /// </summary>
    private string KeyForStorageInfo_VisitedAlready
    {
        get
        {
            return $"{SceneControlWorldMap.vPosSetX}-{SceneControlWorldMap.vPosSetY}-{optionNumber}-VA";
        }
    }

    /// <summary>
    /// Same layout, ending in "-DEL". Once this key is stored, Init destroys the row for this tile
    /// and option instead of showing it.
    /// </summary>
    private string KeyForStorageInfo_DontPutAnymore
    {
        get
        {
            return $"{SceneControlWorldMap.vPosSetX}-{SceneControlWorldMap.vPosSetY}-{optionNumber}-DEL";
        }
    }

    /// <summary>
    /// Tile data captured by Init for dungeon and people rows; GoDungeon reads its layout ID and
    /// seeds.
    /// </summary>
    public PlayerData.WorldMapTileSerializableData tileDataToLoad;

    void Update()
    {
        
    }


    public void OnClic(int buttonNumber)
    {
        // Clicks are ignored while the cooldown overlay is visible or while the player is moving
        // on the map.
        if (ScriptWorldMapTownView._inst.overlayCooldowned.gameObject.activeSelf)
        {
            return;
        }

        if(SceneControlWorldMap._inst.isMoving)
        {
            return;
        }

        // Buttons pass 1-based numbers, which are converted to an index into optionButtons, so 1
        // selects element 0.
        buttonNumber -= 1;

        var optionBtn = optionButtons[buttonNumber];
        switch (optionBtn.type)
        {
            // Toggles the Hidden condition. While hidden, the player's sprite renderers are set to
            // half alpha with their RGB kept, and they return to full alpha when unhidden. The
            // button label and the description are rewritten to match the new state.
            case ActionButtonType.Hide:
                {
                    if(!ScriptWorldMapConditionsContainer.HasCondition(ScriptWorldMapConditionRow.ConditionType.Hidden))
                    {
                        ScriptWorldMapConditionsContainer.AddCondition(ScriptWorldMapConditionRow.ConditionType.Hidden);
                        optionButtons[0].txtButton.text = "Unhide";
                        txtActionDescription.text = "You are currently hidden.";
                        SceneControlWorldMap._inst.calcSys.SR_Accesory.color = new Color(SceneControlWorldMap._inst.calcSys.SR_Accesory.color.r, SceneControlWorldMap._inst.calcSys.SR_Accesory.color.g, SceneControlWorldMap._inst.calcSys.SR_Accesory.color.b, 0.5f);
                        SceneControlWorldMap._inst.calcSys.SR_Body.color = new Color(SceneControlWorldMap._inst.calcSys.SR_Body.color.r, SceneControlWorldMap._inst.calcSys.SR_Body.color.g, SceneControlWorldMap._inst.calcSys.SR_Body.color.b, 0.5f);
                        SceneControlWorldMap._inst.calcSys.SR_Face.color = new Color(SceneControlWorldMap._inst.calcSys.SR_Face.color.r, SceneControlWorldMap._inst.calcSys.SR_Face.color.g, SceneControlWorldMap._inst.calcSys.SR_Face.color.b, 0.5f);
                        SceneControlWorldMap._inst.calcSys.SR_Helmet.color = new Color(SceneControlWorldMap._inst.calcSys.SR_Helmet.color.r, SceneControlWorldMap._inst.calcSys.SR_Helmet.color.g, SceneControlWorldMap._inst.calcSys.SR_Helmet.color.b, 0.5f);
                        SceneControlWorldMap._inst.calcSys.SR_Legs.color = new Color(SceneControlWorldMap._inst.calcSys.SR_Legs.color.r, SceneControlWorldMap._inst.calcSys.SR_Legs.color.g, SceneControlWorldMap._inst.calcSys.SR_Legs.color.b, 0.5f);
                        SceneControlWorldMap._inst.calcSys.SR_Weapon.color = new Color(SceneControlWorldMap._inst.calcSys.SR_Weapon.color.r, SceneControlWorldMap._inst.calcSys.SR_Weapon.color.g, SceneControlWorldMap._inst.calcSys.SR_Weapon.color.b, 0.5f);

                        SceneControlWorldMap._inst.calcSys.SR_Accesory.color = new Color(SceneControlWorldMap._inst.calcSys.SR_Accesory.color.r, SceneControlWorldMap._inst.calcSys.SR_Accesory.color.g, SceneControlWorldMap._inst.calcSys.SR_Accesory.color.b, 0.5f);
                        SceneControlWorldMap._inst.calcSys.SR_Accesory.color = new Color(SceneControlWorldMap._inst.calcSys.SR_Accesory.color.r, SceneControlWorldMap._inst.calcSys.SR_Accesory.color.g, SceneControlWorldMap._inst.calcSys.SR_Accesory.color.b, 0.5f);

                        ScriptWorldMapGameLog.AddEntry("You hid inside a situable place.");

                    }
                    else
                    {
                        ScriptWorldMapConditionsContainer.RemoveCondition(ScriptWorldMapConditionRow.ConditionType.Hidden);
                        optionButtons[0].txtButton.text = "Hide";
                        txtActionDescription.text = "You think you can hide in this place.";
                        ScriptWorldMapGameLog.AddEntry("You stopped hidding.");

                        SceneControlWorldMap._inst.calcSys.SR_Accesory.color = new Color(SceneControlWorldMap._inst.calcSys.SR_Accesory.color.r, SceneControlWorldMap._inst.calcSys.SR_Accesory.color.g, SceneControlWorldMap._inst.calcSys.SR_Accesory.color.b, 1f);
                        SceneControlWorldMap._inst.calcSys.SR_Body.color = new Color(SceneControlWorldMap._inst.calcSys.SR_Body.color.r, SceneControlWorldMap._inst.calcSys.SR_Body.color.g, SceneControlWorldMap._inst.calcSys.SR_Body.color.b, 1f);
                        SceneControlWorldMap._inst.calcSys.SR_Face.color = new Color(SceneControlWorldMap._inst.calcSys.SR_Face.color.r, SceneControlWorldMap._inst.calcSys.SR_Face.color.g, SceneControlWorldMap._inst.calcSys.SR_Face.color.b, 1f);
                        SceneControlWorldMap._inst.calcSys.SR_Helmet.color = new Color(SceneControlWorldMap._inst.calcSys.SR_Helmet.color.r, SceneControlWorldMap._inst.calcSys.SR_Helmet.color.g, SceneControlWorldMap._inst.calcSys.SR_Helmet.color.b, 1f);
                        SceneControlWorldMap._inst.calcSys.SR_Legs.color = new Color(SceneControlWorldMap._inst.calcSys.SR_Legs.color.r, SceneControlWorldMap._inst.calcSys.SR_Legs.color.g, SceneControlWorldMap._inst.calcSys.SR_Legs.color.b, 1f);
                        SceneControlWorldMap._inst.calcSys.SR_Weapon.color = new Color(SceneControlWorldMap._inst.calcSys.SR_Weapon.color.r, SceneControlWorldMap._inst.calcSys.SR_Weapon.color.g, SceneControlWorldMap._inst.calcSys.SR_Weapon.color.b, 1f);

                        SceneControlWorldMap._inst.calcSys.SR_Accesory.color = new Color(SceneControlWorldMap._inst.calcSys.SR_Accesory.color.r, SceneControlWorldMap._inst.calcSys.SR_Accesory.color.g, SceneControlWorldMap._inst.calcSys.SR_Accesory.color.b, 1f);
                        SceneControlWorldMap._inst.calcSys.SR_Accesory.color = new Color(SceneControlWorldMap._inst.calcSys.SR_Accesory.color.r, SceneControlWorldMap._inst.calcSys.SR_Accesory.color.g, SceneControlWorldMap._inst.calcSys.SR_Accesory.color.b, 1f);
                    }
                    break;
                }
            case ActionButtonType.GoDungeon:
                {
                    // Marked as visited before the load, so the row shows greyed on return. The
                    // key is only added when absent because Dictionary.Add throws on a duplicate
                    // key.
                    if(!DataManager.playerData.dicNamedVariables.ContainsKey(KeyForStorageInfo_VisitedAlready))
                        DataManager.playerData.dicNamedVariables.Add(KeyForStorageInfo_VisitedAlready, "1");

                    ScriptWorldMapGameLog.AddEntry("You entered a dungeon.");
                    GoDungeon();                    
                    break;
                }
            case ActionButtonType.TryTalk:
                {
                    // A roll that succeeds against the failure probability turns the talk into a
                    // fight. Both outcomes store the don't-put key, so the row does not return for
                    // this tile and option, and both pass the row's head count to the encounter.
                    if(RandomHelper.RandResult(GBalancingLibrary.PROB_PARC_TO_FAIL_PACIFIC_APPROACH_TALK))
                    {
                        ScriptEvent.enableSayMsg_PacificApproachAfterSpawnEncounters_Fail = true;
                        ScriptWorldMapGameLog.AddEntry("You tried to talk but failed, getting into a direct conflict.");

                        if (!DataManager.playerData.dicNamedVariables.ContainsKey(KeyForStorageInfo_DontPutAnymore))
                            DataManager.playerData.dicNamedVariables.Add(KeyForStorageInfo_DontPutAnymore, "1");

                        ScriptWorldMapGameLog.AddEntry("You got yourself into a direct conflict.");
                        ScriptWorldMapEncounter.qtyScavengersToSpawn = optionBtn.optionalParameter_Integer;
                        ScriptWorldMapEncounter.talkToScavengersInsteadOfFight = false;
                        ScriptWorldMapEncounter.GoIntoCounter();
                    }
                    else
                    {
                        if (!DataManager.playerData.dicNamedVariables.ContainsKey(KeyForStorageInfo_DontPutAnymore))
                            DataManager.playerData.dicNamedVariables.Add(KeyForStorageInfo_DontPutAnymore, "1");

                        ScriptWorldMapGameLog.AddEntry("You tried to talk and succeed, you were able to approach.");
                        ScriptEvent.enableSayMsg_PacificApproachAfterSpawnEncounters_Success = true;

                        // On success the encounter is set to talk rather than fight, using this
                        // row's dialogue string and head count.
                        ScriptWorldMapEncounter.dialogueToUse = optionBtn.optionalParameter_String;
                        ScriptWorldMapEncounter.qtyScavengersToSpawn = optionBtn.optionalParameter_Integer;

                        ScriptWorldMapEncounter.talkToScavengersInsteadOfFight = true;
                        ScriptWorldMapEncounter.GoIntoCounter();
                    }
                    break;
                }
            case ActionButtonType.TryTrade:
                {
                    // The don't-put key is stored before the roll, so either outcome removes the
                    // row. A failed roll starts a fight; success switches the map view to Town and
                    // refreshes the rows.
                    if (!DataManager.playerData.dicNamedVariables.ContainsKey(KeyForStorageInfo_DontPutAnymore))
                        DataManager.playerData.dicNamedVariables.Add(KeyForStorageInfo_DontPutAnymore, "1");

                    if (RandomHelper.RandResult(GBalancingLibrary.PROB_PARC_TO_FAIL_PACIFIC_APPROACH_TRADE))
                    {
                        ScriptEvent.enableSayMsg_PacificApproachAfterSpawnEncounters_Fail = true;
                        ScriptWorldMapGameLog.AddEntry("You tried to trade but failed, getting into a direct conflict.");
                        ScriptWorldMapGameLog.AddEntry("You got yourself into a direct conflict.");
                        ScriptWorldMapEncounter.qtyScavengersToSpawn = optionBtn.optionalParameter_Integer;
                        ScriptWorldMapEncounter.talkToScavengersInsteadOfFight = false;
                        ScriptWorldMapEncounter.GoIntoCounter();
                    }
                    else
                    {
                        ScriptWorldMapGameLog.AddEntry("You tried to trade and succeed.");
                        ScriptWorldMapGUIButtonChangeView.dicAllButtons[ScriptWorldMapGUIButtonChangeView.WorldMapView.Town].OnMouseDown(true);

                        ScriptWorldMapGameActionContainer._inst.RefreshRows();
                    }
                    break;
                }
            case ActionButtonType.Attack:
                {
                    // Always fights; the row's head count sets how many scavengers spawn.
                    if (!DataManager.playerData.dicNamedVariables.ContainsKey(KeyForStorageInfo_DontPutAnymore))
                        DataManager.playerData.dicNamedVariables.Add(KeyForStorageInfo_DontPutAnymore, "1");

                    ScriptWorldMapGameLog.AddEntry("You got yourself into a direct conflict.");
                    ScriptWorldMapEncounter.qtyScavengersToSpawn = optionBtn.optionalParameter_Integer;
                    ScriptWorldMapEncounter.talkToScavengersInsteadOfFight = false;
                    ScriptWorldMapEncounter.GoIntoCounter();
                    break;
                }
            case ActionButtonType.EatLeftOvers_NotGood:
                {
                    if (!DataManager.playerData.dicNamedVariables.ContainsKey(KeyForStorageInfo_DontPutAnymore))
                        DataManager.playerData.dicNamedVariables.Add(KeyForStorageInfo_DontPutAnymore, "1");

                    // Reuses the Meal service button's handler and then refreshes the row list.
                    SceneControlWorldMap.dicButtonsServices[ScriptWorldMapInvSlotButton.Type.Meal].OnMouseDown();
                    ScriptWorldMapGameActionContainer._inst.RefreshRows();
                    break;
                }
            case ActionButtonType.SearchForItems:
                {
                    string itemsNames = string.Empty;

                    // Rolls one item per unit of the integer parameter; Unity's integer
                    // Random.Range excludes its maximum. With parameter 1, itemStack stays 1 and
                    // the quantity is Range(1, 1 + Range(1, 2)), which is Range(1, 2), always 1.
                    // With parameter 2, itemStack is 1 + Range(1, 4), so 2 to 4, and the quantity
                    // adds 0 to 2 on top of that.
                    for (int i = 0; i < optionBtn.optionalParameter_Integer; i++)
                    {
                        int itemStack = 1;
                        if (optionBtn.optionalParameter_Integer > 1)
                        {
                            itemStack = itemStack + UnityEngine.Random.Range(1, optionBtn.optionalParameter_Integer*2);
                        }

                        string itemName = GClassLibrary.GetRandomItem();
                        int itemStackQty = UnityEngine.Random.Range(itemStack, itemStack + UnityEngine.Random.Range(1, optionBtn.optionalParameter_Integer * 2));

                        // Builds a comma-separated list such as "2x name,3x name"; the final
                        // period is appended after the loop.
                        if (itemsNames.Length == 0)
                        {
                            itemsNames = itemStackQty.ToString() + "x " + itemName;
                        }
                        else
                        {
                            itemsNames += "," + itemStackQty.ToString() + "x " + itemName;
                        }

                        // New item names start at zero so the following addition reads an existing
                        // entry.
                        if (!DataManager.playerData.dicOfItems.ContainsKey(itemName))
                        {
                            DataManager.playerData.dicOfItems.Add(itemName, 0);
                        }

                        DataManager.playerData.dicOfItems[itemName] = DataManager.playerData.dicOfItems[itemName] + itemStackQty;
                    }

                    itemsNames = itemsNames + ".";

                    // Stored after the items are granted, so the pile is searched only once for
                    // this tile and option.
                    if (!DataManager.playerData.dicNamedVariables.ContainsKey(KeyForStorageInfo_DontPutAnymore))
                        DataManager.playerData.dicNamedVariables.Add(KeyForStorageInfo_DontPutAnymore, "1");

                    string textToShow = $"You found {itemsNames}";

                    ScriptWorldMapTownView.ShowNotice("ITEMS FOUND", textToShow);
                    ScriptWorldMapGameLog.AddEntry($"You searched inside a pile of rubble for items and found {itemsNames}");
                    ScriptWorldMapGameActionContainer._inst.RefreshRows();
                    break;
                }
            case ActionButtonType.SmallCaveForRest:
                {
                    if (!DataManager.playerData.dicNamedVariables.ContainsKey(KeyForStorageInfo_VisitedAlready))
                        DataManager.playerData.dicNamedVariables.Add(KeyForStorageInfo_VisitedAlready, "1");

                    SceneControlWorldMap.dicButtonsServices[ScriptWorldMapInvSlotButton.Type.Rest].OnMouseDown();
                    ScriptWorldMapGameActionContainer._inst.RefreshRows();
                    break;
                }
            case ActionButtonType.MoveOnIntoNextWorldMapTile:
                {
                    // Stamina below the move cost shows a notice and returns without refreshing
                    // rows; otherwise the cost is deducted before the move service runs. For
                    // example, stamina 5 against a cost of 10 is refused, while stamina 12 leaves
                    // 2.
                    if(DataManager.playerData.stat_stamina < GBalancingLibrary.REMOVE_STAMINA_FOR_EACH_WORLDMAP_MOVEON)
                    {
                        ScriptWorldMapTownView.ShowNotice("NOT ENOUGH STAMINA", "You are too tired. Wait until you have more stamina.");
                        return;
                    }
                    else
                    {
                        DataManager.playerData.stat_stamina -= GBalancingLibrary.REMOVE_STAMINA_FOR_EACH_WORLDMAP_MOVEON;
                    }

                    SceneControlWorldMap.dicButtonsServices[ScriptWorldMapInvSlotButton.Type.MoveOnIntoANewWorldMapTile].OnMouseDown();
                    ScriptWorldMapGameLog.AddEntry("You decided it was time to move and started walking east...");
                    ScriptWorldMapGameActionContainer._inst.RefreshRows();
                    break;
                }
            case ActionButtonType.DrinkWaterFromInventory:
                {
                    // Inventory rows hand off to the matching service button and refresh the rows;
                    // they store no key, so the row can be used again.
                    SceneControlWorldMap.dicButtonsServices[ScriptWorldMapInvSlotButton.Type.DrinkWaterFromInventory].OnMouseDown();
                    ScriptWorldMapGameActionContainer._inst.RefreshRows();
                    break;
                }
            case ActionButtonType.EatFoodFromInventory:
                {
                    SceneControlWorldMap.dicButtonsServices[ScriptWorldMapInvSlotButton.Type.EatFoodFromInventory].OnMouseDown();
                    ScriptWorldMapGameActionContainer._inst.RefreshRows();
                    break;
                }
        }
    }

    /// <summary>
    /// Saves world-map state first, then sets GameManagerScript's static load flags for a random
    /// dungeon built from tileDataToLoad, and finally starts loading the gameplay scene. The seed
    /// list is cleared before copying so no seeds from an earlier load remain. The theme comes from
    /// the tile at the current X and the player's start Y for all levels, not from tileDataToLoad,
    /// and the big-zone override of the custom theme is switched on.
    /// </summary>
    private void GoDungeon()
    {
        SceneControlWorldMap.SaveStuffBeforeProceedingToGameplay();

        var tileMap = tileDataToLoad;

        GameManagerScript.useCustomSpawnPointInBigZone = false;

        GameManagerScript.loadBigZone = false;
        GameManagerScript.loadRandomDungeon = true;
        GameManagerScript.loadRandomDungeon_RandomlySortAllZonesBeforeAssign = false;

        GameManagerScript.loadRandomDungeon_LayoutIDToLoad = tileMap.layoutID;
        GameManagerScript.loadRandomDungeon_ListParcConfForZoneAssignation.Clear();
        foreach (var seed in tileMap.listIntSeeds)
        {
            GameManagerScript.loadRandomDungeon_ListParcConfForZoneAssignation.Add(seed);
        }

        GameManagerScript.useCustomTheme = true;
        GameManagerScript.enableBigZoneOverrideOfCustomTheme = true;
        GameManagerScript.customTheme = DataManager.playerData.dicWorldMapTiles[new PlayerData.VPos(SceneControlWorldMap.vPosSetX, DataManager.playerData.worldMapPosY_StartForAllLevels)].themeToLoad;

        ScriptSceneLoaderControl.StartLoadScene_For3DWorldMap("scene_gameplay");
    }

    /// <summary>
    /// Coroutine variant that reads the active map tile instead of tileDataToLoad, takes the theme
    /// from that tile with the big-zone override off, and loads the scene itself with
    /// LoadSceneAsync, yielding two frames and then one frame at a time until the load is done.
    /// </summary>
    IEnumerator LoadYourAsyncScene_Dungeon()
    {
        SceneControlWorldMap.SaveStuffBeforeProceedingToGameplay();

        ScriptWorldMapTile tileMap = ScriptWorldMapTile.activeMapTile;

        GameManagerScript.useCustomSpawnPointInBigZone = false;

        GameManagerScript.loadBigZone = false;
        GameManagerScript.loadRandomDungeon = true;
        GameManagerScript.loadRandomDungeon_RandomlySortAllZonesBeforeAssign = false;

        GameManagerScript.loadRandomDungeon_LayoutIDToLoad = tileMap.data.layoutID;
        GameManagerScript.loadRandomDungeon_ListParcConfForZoneAssignation.Clear();
        foreach (var seed in tileMap.data.listIntSeeds)
        {
            GameManagerScript.loadRandomDungeon_ListParcConfForZoneAssignation.Add(seed);
        }

        GameManagerScript.useCustomTheme = true;
        GameManagerScript.customTheme = tileMap.data.themeToLoad;
        GameManagerScript.enableBigZoneOverrideOfCustomTheme = false;        

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("scene_gameplay");

        yield return null;
        yield return null;

        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Called with the row's option number and data. It sets up the text, colours and buttons, or
    /// destroys the row when its don't-put key exists; the local Z position is zeroed first.
    /// </summary>
    public void Init(int optionNumber, PlayerData.WorldMapActionOption optionData)
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
        this.optionNumber = optionNumber;

        // The label takes the shared counter before the destroy check, but the counter only
        // advances for kept rows, so a destroyed row uses up no number. With the counter at 0 and
        // option 2 of 3 removed, options 1 and 3 show 0 and 1.
        txtActionNumber.text = optionsPutCounter.ToString();

        bool visitedAlready = DataManager.playerData.dicNamedVariables.ContainsKey(KeyForStorageInfo_VisitedAlready);
        bool dontCreateAnymore = DataManager.playerData.dicNamedVariables.ContainsKey(KeyForStorageInfo_DontPutAnymore);

        if (dontCreateAnymore)
        {
            // Destroy takes effect at the end of the frame, so the return is needed to skip the
            // remaining setup.
            Destroy(gameObject);
            return;
        }

        optionsPutCounter++;

        // Visited rows are drawn in a muted grey and unvisited rows in a yellow tone.
        if (visitedAlready)            
        {
            txtActionNumber.color = ColorHelper.HexToColor("5F5F65FF");
            txtActionDescription.color = ColorHelper.HexToColor("5F5F65FF");
        }
        else
        {
            txtActionNumber.color = ColorHelper.HexToColor("FFFB7AFF");
            txtActionDescription.color = ColorHelper.HexToColor("FFFB7AFF");
        }

        // All three buttons start hidden, and each row type re-enables only the buttons it uses.
        optionButtons[0].txtButton.transform.parent.gameObject.SetActive(false);
        optionButtons[1].txtButton.transform.parent.gameObject.SetActive(false);
        optionButtons[2].txtButton.transform.parent.gameObject.SetActive(false);

        this.optionData = optionData;

        switch (optionData.rowType)
        {
            case RowType.YouThinkYouCanHide:
                {
                    if(!ScriptWorldMapConditionsContainer.HasCondition(ScriptWorldMapConditionRow.ConditionType.Hidden))
                    {
                        txtActionDescription.text = "You think you can hide in this place.";
                        optionButtons[0].txtButton.transform.parent.gameObject.SetActive(true);
                        optionButtons[0].txtButton.text = "Hide";
                    }
                    else
                    {
                        txtActionDescription.text = "You are currently hidden.";
                        optionButtons[0].txtButton.transform.parent.gameObject.SetActive(true);
                        optionButtons[0].txtButton.text = "Unhide";
                    }

                    optionButtons[0].type = ActionButtonType.Hide;
                    break;
                }
            case RowType.YouSeeADungeon:
                {
                    txtActionDescription.text = "You see a dungeon and you feel like exploring.";
                    optionButtons[0].txtButton.transform.parent.gameObject.SetActive(true);
                    optionButtons[0].txtButton.text = "Enter";
                    optionButtons[0].type = ActionButtonType.GoDungeon;

                    // The dungeon tile is looked up at the current X and at the current Y offset
                    // by the container's count of dungeons placed. The dictionary indexer throws
                    // if no tile exists at that position.
                    tileDataToLoad = DataManager.playerData.dicWorldMapTiles[new PlayerData.VPos(
                        SceneControlWorldMap.vPosSetX, 
                        SceneControlWorldMap.vPosSetY + ScriptWorldMapGameActionContainer.qtyOfDungeonsPut)];
                    break;
                }
            case RowType.YouSeePeople:
                {
                    // param_int is the head count: 1 reads as a single stranger, and any other
                    // number as a gang of that size. All three buttons receive it so a fight
                    // spawns that many, but only Attack and Try Talk receive the dialogue string.
                    if (optionData.param_int == 1)
                    {
                        txtActionDescription.text = $"There is a stranger staring at you.";
                    }
                    else
                    {
                        txtActionDescription.text = $"You see a gang of {optionData.param_int} persons.";
                    }

                    optionButtons[0].txtButton.transform.parent.gameObject.SetActive(true);
                    optionButtons[0].txtButton.text = "Attack";
                    optionButtons[0].type = ActionButtonType.Attack;
                    optionButtons[0].optionalParameter_Integer = optionData.param_int;
                    optionButtons[0].optionalParameter_String = optionData.param_str;

                    optionButtons[1].txtButton.transform.parent.gameObject.SetActive(true);
                    optionButtons[1].txtButton.text = "Try Talk";
                    optionButtons[1].type = ActionButtonType.TryTalk;
                    optionButtons[1].optionalParameter_Integer = optionData.param_int;
                    optionButtons[1].optionalParameter_String = optionData.param_str;

                    optionButtons[2].txtButton.transform.parent.gameObject.SetActive(true);
                    optionButtons[2].txtButton.text = "Try Trade";
                    optionButtons[2].type = ActionButtonType.TryTrade;
                    optionButtons[2].optionalParameter_Integer = optionData.param_int;

                    // Uses the same tile lookup as the dungeon row.
                    tileDataToLoad = DataManager.playerData.dicWorldMapTiles[new PlayerData.VPos(
                        SceneControlWorldMap.vPosSetX,
                        SceneControlWorldMap.vPosSetY + ScriptWorldMapGameActionContainer.qtyOfDungeonsPut)];
                    break;
                }
            case RowType.YouSeeFood:
                {
                    txtActionDescription.text = "You see some food leftovers on the floor, they doesn't look very good though.";
                    optionButtons[0].txtButton.transform.parent.gameObject.SetActive(true);
                    optionButtons[0].txtButton.text = "Eat";
                    optionButtons[0].type = ActionButtonType.EatLeftOvers_NotGood;
                    break;
                }
            case RowType.YouSeeAPlaceYouCanRestAt:
                {
                    txtActionDescription.text = "At far you see a small cave, you feel you could safely rest there.";
                    optionButtons[0].txtButton.transform.parent.gameObject.SetActive(true);
                    optionButtons[0].txtButton.text = "Rest";
                    optionButtons[0].type = ActionButtonType.SmallCaveForRest;
                    break;
                }
            case RowType.YouFeelLikeMovingOn:
                {
                    txtActionDescription.text = "You think it's time to move on.";
                    optionButtons[0].txtButton.transform.parent.gameObject.SetActive(true);
                    optionButtons[0].txtButton.text = "Move On";
                    optionButtons[0].type = ActionButtonType.MoveOnIntoNextWorldMapTile;
                    break;
                }
            case RowType.YouSeeAPileOfRubble:
                {
                    string textDesc = string.Empty;

                    int quantityOfItems = 0;

                    // param_int values 1 to 3 set the pile size and the number of items rolled by
                    // the search. Any other value leaves the description empty and the count at 0,
                    // so searching grants nothing.
                    switch (optionData.param_int)
                    {
                        case 1:
                            textDesc = "You see a small pile of rubble.";
                            quantityOfItems = 1;
                            break;
                        case 2:
                            textDesc = "You see a medium pile of rubble.";
                            quantityOfItems = 2;
                            break;
                        case 3:
                            textDesc = "You see a big pile of rubble.";
                            quantityOfItems = 3;
                            break;
                    }

                    txtActionDescription.text = textDesc;
                    optionButtons[0].txtButton.transform.parent.gameObject.SetActive(true);
                    optionButtons[0].txtButton.text = "Search";
                    optionButtons[0].optionalParameter_Integer = quantityOfItems;
                    optionButtons[0].type = ActionButtonType.SearchForItems;
                    break;
                }
            case RowType.YouHaveWaterInYourInventory:
                {
                    txtActionDescription.text = "You have water supplies in your inventory.";
                    optionButtons[0].txtButton.transform.parent.gameObject.SetActive(true);
                    optionButtons[0].txtButton.text = "Drink";
                    optionButtons[0].type = ActionButtonType.DrinkWaterFromInventory;
                    break;
                }
            case RowType.YouHaveFoodInYourInventory:
                {
                    txtActionDescription.text = "You have food supplies in your inventory.";
                    optionButtons[0].txtButton.transform.parent.gameObject.SetActive(true);
                    optionButtons[0].txtButton.text = "Eat";
                    optionButtons[0].type = ActionButtonType.EatFoodFromInventory;
                    break;
                }
        }
    }
}
