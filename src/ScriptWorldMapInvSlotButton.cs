/*
 * Drives one world-map action button. Its btnType picks what a click does: equip, unequip, drop,
 * inspect, trade items with the current map tile, rest, eat, drink or move on. Clicks act on the
 * static ScriptWorldMapInventorySlot.invSlotSelected and on the player data in DataManager. Item
 * actions then rebuild the affected inventory roots and reselect the slot by item name. Meal,
 * water and food clicks start a timed overlay and set a flag; Update polls the overlay and applies
 * the delayed effect once it has closed, then clears the flag so the effect runs one time.
 */
using UnityEngine;

public class ScriptWorldMapInvSlotButton : MonoBehaviour {
    /// <summary>
    /// Chooses the click branch in OnMouseDown and the polling branch in Update, and is the key
    /// under which Start registers this button.
    /// </summary>
    public Type btnType;
    public enum Type
    {
        Equip,
        Unequip,
        Use,
        Drop,
        Buy,
        Sell,
        Stats,
        Rest,
        Meal,
        MoveOnIntoANewWorldMapTile,
        DrinkWaterFromInventory,
        EatFoodFromInventory,
    }
    /// <summary>
    /// Set by a Meal click; while true, Update waits for the cooldown overlay to close and then
    /// makes a single sickness roll.
    /// </summary>
    [HideInInspector]public bool waitForOverlayLogToFinishToCheckSickChanceBecauseOfBadFoodEat = false;

    /// <summary>
    /// Shared by the water and food branches; set on click and cleared by Update once the stat gain
    /// has been applied.
    /// </summary>
    [HideInInspector]
    public bool waitForOverlayGenericAction = false;
    // Use this for initialization
    void Start () {
        // Only the first button of each type is registered; later buttons with the same type are
        // skipped, so Dictionary.Add never meets a duplicate key.
        if(!SceneControlWorldMap.dicButtonsServices.ContainsKey(btnType))
            SceneControlWorldMap.dicButtonsServices.Add(btnType, this);
	}
	
	// Update is called once per frame
	void Update () {
	    // Only Meal, DrinkWaterFromInventory and EatFoodFromInventory do work here; every other
	    // type is handled entirely on click.
	    switch(btnType)
        {
        case Type.Equip:
            break;
        case Type.Unequip:
            break;
        case Type.Use:
            break;
        case Type.Drop:
            break;
        case Type.Buy:
            break;
        case Type.Sell:
            break;
        case Type.Stats:
            break;
        case Type.Rest:
            break;
        case Type.Meal:
                // Rolls once the overlay closes: with RandResult(PROB_TO_SICK_WITH_LEFTOVERS_NOTGOOD) and not already sick, adds
                // Sick.
                if (waitForOverlayLogToFinishToCheckSickChanceBecauseOfBadFoodEat)
                {
                    // While the overlay is still active, the roll waits for a later frame.
                    if (!ScriptWorldMapTownView._inst.overlayCooldowned.gameObject.activeSelf)
                    {
                        if (RandomHelper.RandResult(GBalancingLibrary.PROB_TO_SICK_WITH_LEFTOVERS_NOTGOOD) && !ScriptWorldMapConditionsContainer.HasCondition(ScriptWorldMapConditionRow.ConditionType.Sick))
                        {
                            ScriptWorldMapConditionsContainer.AddCondition(ScriptWorldMapConditionRow.ConditionType.Sick);
                            ScriptWorldMapGameLog.AddEntry("You got sick by eating leftovers.");
                            ScriptWorldMapTownView.ShowNotice("YOU GOT SICK", "After eating those leftovers you satisfied your hunger but now you don't feel really well...");
                        }
                        // Cleared whether or not the roll hit, so each meal gives one chance of
                        // sickness.
                        waitForOverlayLogToFinishToCheckSickChanceBecauseOfBadFoodEat = false;
                    }
                }
            break;
        case Type.MoveOnIntoANewWorldMapTile:
            break;
            case Type.DrinkWaterFromInventory:
                // Thirst +20 capped at 100, e.g. 90 becomes 100; the water item was used on the click.
                if(waitForOverlayGenericAction)
                {
                    // The gain is applied on the first frame the overlay is found inactive, so if
                    // the overlay is not active when Update runs, the stat rises at once.
                    if (!ScriptWorldMapTownView._inst.overlayCooldowned.gameObject.activeSelf)
                    {
                        DataManager.playerData.stat_thirst += GBalancingLibrary.STAT_INCREASE_PER_WATER_DRINK_FROM_INV;
                        DataManager.playerData.stat_thirst = Mathf.Clamp(DataManager.playerData.stat_thirst, 0, 100);
                        ScriptWorldMapGameLog.AddEntry("You drank some water.");
                        waitForOverlayGenericAction = false;
                    }
                }
                
                break;
            case Type.EatFoodFromInventory:
                // Same as drinking: hunger +20 capped at 100; the food item was used on the click.
                if (waitForOverlayGenericAction)
                {
                    if (!ScriptWorldMapTownView._inst.overlayCooldowned.gameObject.activeSelf)
                    {
                        DataManager.playerData.stat_hunger += GBalancingLibrary.STAT_INCREASE_PER_FOOD_EAT_FROM_INV;
                        DataManager.playerData.stat_hunger = Mathf.Clamp(DataManager.playerData.stat_hunger, 0, 100);
                        ScriptWorldMapGameLog.AddEntry("You ate some food.");
                        waitForOverlayGenericAction = false;
                    }
                }
                
                break;
        }
	}

    public void OnMouseDown()
    {
        switch (btnType)
        {
            case Type.Equip:
                    // Equip replaces whatever sits in the item's wear slot; the old entry is
                    // removed first because Dictionary.Add throws on an existing key.
                    var invSlotSelected = ScriptWorldMapInventorySlot.invSlotSelected;
                    var itemInfo = invSlotSelected.itemInfo;
                    if (DataManager.playerData.dicEquippedItems.ContainsKey((int)itemInfo.wearType))
                    {
                        DataManager.playerData.dicEquippedItems.Remove((int)itemInfo.wearType);
                    }
                    DataManager.playerData.dicEquippedItems.Add((int)itemInfo.wearType, itemInfo.name);
                    // Equipping a weapon also resets the attack mode to the weapon's first mode
                    // and marks slot 1 as the active one.
                    if (itemInfo.wearType == CalcSysBodyType.Weapon)
                    {
                        DataManager.playerData.weaponAttackMode = itemInfo.WeaponMode_1;
                        DataManager.playerData.weaponAttackMode_Slot = 1;
                    }
                    // The page is rebuilt so slot backgrounds show the new equipped state. The
                    // selection is then found again by item name, and Select restores the
                    // highlight and the item panel.
                    var prevSelectedName = invSlotSelected.itemInfo.name;
                    invSlotSelected.invRootParent.OnDisable();
                    ScriptWorldMapInventoryRoot._instPlayerItems.Init(ScriptWorldMapInventoryRoot._instPlayerItems.navCurrentPage);
                    foreach (var invSlot in ScriptWorldMapInventorySlot.invSlotSelected.invRootParent.listInventorySlots)
                    {
                        if (invSlot.itemInfo.name == prevSelectedName)
                        {
                            invSlot.Select();
                            break;
                        }
                    }
                break;
            case Type.Unequip:
                    // Clears the wear slot of the selected item and rebuilds the player page.
                    UnequipItem(ScriptWorldMapInventorySlot.invSlotSelected.itemInfo);
                break;
            case Type.Use:
                break;
            case Type.Drop:
                    var droppedItem = ScriptWorldMapInventorySlot.invSlotSelected.itemInfo;
                    // Dropping the last copy of an equipped item unequips it first, so
                    // dicEquippedItems does not keep a name the player no longer holds. With two
                    // or more copies, the equipment stays. Example: count 1 and equipped in its
                    // wear slot → UnequipItem, then the count goes to 0.
                    if ((DataManager.playerData.dicOfItems[droppedItem.name] == 1) && //is equipped
                        DataManager.playerData.dicEquippedItems.ContainsKey((int)droppedItem.wearType) && DataManager.playerData.dicEquippedItems[(int)droppedItem.wearType] == droppedItem.name)
                    {
                        UnequipItem(droppedItem);
                    }
                    // Removes one unit, then rebuilds the page at the same page number.
                    PlayerScript.ModItemInDataManager(droppedItem.name, -1);
                    var prevSelectedName2 = ScriptWorldMapInventorySlot.invSlotSelected.itemInfo.name;
                    ScriptWorldMapInventorySlot.invSlotSelected.invRootParent.OnDisable();
                    ScriptWorldMapInventorySlot.invSlotSelected.invRootParent.Init(ScriptWorldMapInventoryRoot._instPlayerItems.navCurrentPage);
                    // The slot is reselected only while the item name is still a key of
                    // dicOfItems.
                    if (DataManager.playerData.dicOfItems.ContainsKey(droppedItem.name))
                    {
                        foreach (var invSlot in ScriptWorldMapInventorySlot.invSlotSelected.invRootParent.listInventorySlots)
                        {
                            if (invSlot.itemInfo.name == prevSelectedName2)
                            {
                                invSlot.Select();
                                break;
                            }
                        }
                    }
                break;
            case Type.Stats:
                // Opens the stats view for the selected item's name.
                ScriptWorldMapViewItemStats._instActive.Show(ScriptWorldMapInventorySlot.invSlotSelected.itemInfo.name);
                break;
            case Type.Buy:
                // A missing "Gold" entry counts as zero gold.
                int actualGold = DataManager.playerData.dicOfItems.ContainsKey("Gold") ? DataManager.playerData.dicOfItems["Gold"] : 0;
                var price = ScriptWorldMapInventorySlot.invSlotSelected.itemInfo.basePrice;
                // Example: 50 gold against a price of 60 shows the notice and changes nothing; 60
                // gold buys the item and leaves 0.
                if (actualGold < price)
                {
                    ScriptWorldMapTownView.ShowNotice("IMPOSSIBLE", "Not enough gold...");
                }
                else
                {
                    var boughtItem = ScriptWorldMapInventorySlot.invSlotSelected.itemInfo;
                    // One unit moves from the current tile's dicRandItems to the player, and the
                    // full price is taken in gold.
                    PlayerScript.ModItemInNormalDictionary(SceneControlWorldMap.CurrentWorldMapTileIn.dicRandItems, boughtItem.name, -1);
                    PlayerScript.ModItemInDataManager(boughtItem.name, 1);
                    PlayerScript.ModItemInDataManager("Gold", -price);
                    var prevSelectedName3 = ScriptWorldMapInventorySlot.invSlotSelected.itemInfo.name;
                    // The entity root's item dictionary is refreshed from the tile before both
                    // roots are rebuilt at their current pages, so both grids show the new counts.
                    ScriptWorldMapTownView._inst.RefreshItemDicBasedInCurrentWorldMapTileInForEntityInventoryRoot();
                    ScriptWorldMapInventoryRoot._instEntityItems.OnDisable();
                    ScriptWorldMapInventoryRoot._instEntityItems.Init(ScriptWorldMapInventoryRoot._instEntityItems.navCurrentPage);
                    ScriptWorldMapInventoryRoot._instPlayerItems.OnDisable();
                    ScriptWorldMapInventoryRoot._instPlayerItems.Init(ScriptWorldMapInventoryRoot._instPlayerItems.navCurrentPage);

                    // The item is reselected only while the tile still lists it; the search runs
                    // over the root that owned the clicked slot.
                    if (SceneControlWorldMap.CurrentWorldMapTileIn.dicRandItems.ContainsKey(boughtItem.name))
                    {
                        foreach (var invSlot in ScriptWorldMapInventorySlot.invSlotSelected.invRootParent.listInventorySlots)
                        {
                            if (invSlot.itemInfo.name == prevSelectedName3)
                            {
                                invSlot.Select();
                                break;
                            }
                        }
                    }
                }
                break;
            case Type.Sell:
                var sellBasePrice = ScriptWorldMapInventorySlot.invSlotSelected.itemInfo.basePrice;
                // The sale returns a tenth of the base price, e.g. 100 gives 10 gold, and the sold
                // unit goes into the tile's stock.
                var returnPrice = sellBasePrice / 10;
                var soldItem = ScriptWorldMapInventorySlot.invSlotSelected.itemInfo;
                PlayerScript.ModItemInNormalDictionary(SceneControlWorldMap.CurrentWorldMapTileIn.dicRandItems, soldItem.name, 1);
                PlayerScript.ModItemInDataManager(soldItem.name, -1);
                PlayerScript.ModItemInDataManager("Gold", returnPrice);
                var prevSelectedName4 = ScriptWorldMapInventorySlot.invSlotSelected.itemInfo.name;
                ScriptWorldMapTownView._inst.RefreshItemDicBasedInCurrentWorldMapTileInForEntityInventoryRoot();
                ScriptWorldMapInventoryRoot._instEntityItems.OnDisable();
                ScriptWorldMapInventoryRoot._instEntityItems.Init(ScriptWorldMapInventoryRoot._instEntityItems.navCurrentPage);
                ScriptWorldMapInventoryRoot._instPlayerItems.OnDisable();
                ScriptWorldMapInventoryRoot._instPlayerItems.Init(ScriptWorldMapInventoryRoot._instPlayerItems.navCurrentPage);

                // Same reselect rule as Buy: only while the tile's dicRandItems still has the
                // item.
                if (SceneControlWorldMap.CurrentWorldMapTileIn.dicRandItems.ContainsKey(soldItem.name))
                {
                    foreach (var invSlot in ScriptWorldMapInventorySlot.invSlotSelected.invRootParent.listInventorySlots)
                    {
                        if (invSlot.itemInfo.name == prevSelectedName4)
                        {
                            invSlot.Select();
                            break;
                        }
                    }
                }
                break;
            case Type.Rest:
                    // Rest applies all its effects at once; the overlay only shows the text.
                    ScriptWorldMapTownView.ShowOverlayCooldownedText("RESTING...", 3);
                    DataManager.playerData.stat_rest = 100;
                    // Temperature rises by 30 and is clamped to 0..100, e.g. 85 becomes 100.
                    DataManager.playerData.stat_temperature += 30;
                    DataManager.playerData.stat_temperature = Mathf.Clamp(DataManager.playerData.stat_temperature, 0, 100);
                    // HP is set to the maximum computed from lineage and the current equipment.
                    DataManager.playerData.hp = GBalancingLibrary.CalculateMaxHP(DataManager.playerData.playerLinage, DataManager.playerData.dicEquippedItems, true);
                    ScriptWorldMapGameLog.AddEntry("You stopped to rest in a suitable place.");

                break;
            case Type.Meal:
                    ScriptWorldMapTownView.ShowOverlayCooldownedText("EATING...", 3);
                    // Hunger and thirst are filled to 100 right away; only the sickness roll waits
                    // for the overlay.
                    DataManager.playerData.stat_hunger = 100;
                    DataManager.playerData.stat_thirst = 100;
                    DataManager.playerData.stat_hunger = Mathf.Clamp(DataManager.playerData.stat_hunger, 0, 100);
                    DataManager.playerData.stat_thirst = Mathf.Clamp(DataManager.playerData.stat_thirst, 0, 100);
                    // Hands off to Update, which rolls for sickness after the overlay closes.
                    waitForOverlayLogToFinishToCheckSickChanceBecauseOfBadFoodEat = true;
                    ScriptWorldMapGameLog.AddEntry("You ate some leftovers.");
                break;

            case Type.MoveOnIntoANewWorldMapTile:
                // Always moves east; the button supplies no direction.
                SceneControlWorldMap._inst.SetMoveTarget(CardinalDirections.East);
                break;
            case Type.DrinkWaterFromInventory:
                    // The item is removed on the click; the flag lets Update add the stat gain
                    // once the overlay is gone.
                    PlayerScript.RemoveFirstWaterEncounter(DataManager.playerData.dicOfItems);
                    waitForOverlayGenericAction = true;
                    ScriptWorldMapTownView.ShowOverlayCooldownedText("DRINKING WATER...", 3);
                break;
            case Type.EatFoodFromInventory:
                    PlayerScript.RemoveFirstFoodEncounter(DataManager.playerData.dicOfItems);
                    waitForOverlayGenericAction = true;
                    ScriptWorldMapTownView.ShowOverlayCooldownedText("EATING FOOD...", 3);
                break;
        }

		
	}
    /// <summary>
    /// Removes whatever entry sits in the item's wear slot, then rebuilds the player page. It
    /// reselects by the name of the currently selected slot, which is not necessarily the item
    /// passed in.
    /// </summary>
    void UnequipItem(GItemInfo itemInfo)
    {
        DataManager.playerData.dicEquippedItems.Remove((int)itemInfo.wearType);
        var prevSelectedName = ScriptWorldMapInventorySlot.invSlotSelected.itemInfo.name;
        ScriptWorldMapInventoryRoot._instPlayerItems.OnDisable();
        ScriptWorldMapInventoryRoot._instPlayerItems.Init(ScriptWorldMapInventoryRoot._instPlayerItems.navCurrentPage);
        foreach (var invSlot in ScriptWorldMapInventorySlot.invSlotSelected.invRootParent.listInventorySlots)
        {
            if (invSlot.itemInfo.name == prevSelectedName)
            {
                invSlot.Select();
                break;
            }
        }
    }
}
