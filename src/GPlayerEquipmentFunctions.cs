/*
 * Static helpers that act on a PlayerScript's equipment and inventory: putting an item into its
 * wear slot, consuming an item that has a unique behaviour, and checking whether an item name is
 * equipped. Both action methods first look up GItemInfo by name and report through out parameters.
 * When the item cannot be used that way, they leave success false and set a text message.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GPlayerEquipmentFunctions
{
    public static void EquipItem(string itemName, PlayerScript player, out bool success, out string equipMessage)
    {
        equipMessage = string.Empty;
        success = false;

        GItemInfo itemInfo = GClassLibrary.GetItemInfo(itemName);

        // Items with no wear slot are rejected before any player state changes, so success stays
        // false.
        if (itemInfo.wearType == CalcSysBodyType.None)
        {
            equipMessage = LanguageHelper.GetText(LanguageTag.ThatIsImpossible);
            return;
        }

        // The occupied slot is emptied before the new item goes in.
        if (player.IsEquipmentSlotOccupied(itemInfo.wearType))
        {
            player.UnequipItemSlot(itemInfo.wearType);
        }

        // The equipped-items range value is read with only the fourth flag set, both before and
        // after equipping. Only a change schedules a camera range change, and it uses the new
        // value; for example, going from 2 to 4 schedules 4.
        int prevRange = player.Get_ATK_DEF_RANGE_FromAllEquippedItems(false, false, false, true);
        player.EquipItem(itemName);
        int posRange = player.Get_ATK_DEF_RANGE_FromAllEquippedItems(false, false, false, true);
        if (prevRange != posRange)
        {
            ScreenManager.ScheduleOrthoCameraInTilesRangeChange(posRange);
        }

        if (player.isMainPlayer == true)
        {
            // Only the main player's attack-mode GUI is refreshed; other players skip this step.
            ScriptATKModeGUI._inst.Refresh();
        }

        // Reset weapon atk mode if it is not applicable... ex: if a nurse does not have a primary weapon atk mode because it equipped a bag
        player.SetFirstAtkModeFromEquippedWeapon();

        // play sound
        SoundPlayerScript.Spawn_SoundPlayer_AsSFX(ScriptSFXManager._inst.soundGrab, Camera.main.transform.position, 1.5f);

        // Return player info
        equipMessage = LanguageHelper.GetText(LanguageTag.Equipped) + " " + itemInfo.name;
        success = true;

    }

    /// <summary>
    /// Applies an item's unique behaviour, ends the player's turn and reports success. A None
    /// behaviour returns early with a message and does not end the turn. The Key case changes
    /// nothing but still ends the turn.
    /// </summary>
    public static void UseItem(string itemName, PlayerScript player, GameObject target, out bool success, out string resultMsg)
    {
        resultMsg = string.Empty;
        success = false;
        
        GItemInfo itemInfo = GClassLibrary.GetItemInfo(itemName);

        if (itemInfo.itemUniqueBehaviour == GItemUniqueBehaviour.None)
        {
            resultMsg = LanguageHelper.GetText(LanguageTag.ThatIsImpossible);
            return;
        }

        switch(itemInfo.itemUniqueBehaviour)
        {
            case GItemUniqueBehaviour.HealthPotion:
                // Calc total heal
                
                Dictionary<int, int> attbs = GClassLibrary.GetClassAttributes[(int)player.playerLinage];
                int atr_intelligence = attbs[(int)GAttribute.INT];

                float heal_base_value = itemInfo.itemUniqueBehaviour_Value_1;

                // Heal is base plus one percent of base per INT point: base 50 with INT 10 gives
                // 50 + 10 * 0.5 = 55.
                float u_res = heal_base_value * 0.01f;
                float bonus_up = atr_intelligence * u_res;
                float totalHeal = heal_base_value + bonus_up;

                if (target != null)
                {
                    // The heal is truncated to int, so base 30 with INT 7 gives 32.1 and adds 32
                    // HP. A non-null target receives the heal instead of the user.
                    target.GetComponent<PlayerScript>().AddHP((int)totalHeal);
                }
                else
                {
                    player.AddHP((int)totalHeal);
                }
                
                // A single unit is removed from the user's inventory, even when a different target
                // was healed.
                if(itemInfo.behaviourAfterUse == GItemBehaviourAfterUse.Destroy)
                {
                    player.RemoveSingleItem(itemInfo.name);
                    if (player.isMainPlayer == true)
                    {
                        int countAfterItem = player.GetItemCount(itemInfo.name);
                        // When the last unit is gone, the main player's item cursor steps back
                        // one, clamped so that a cursor already at 0 stays at 0.
                        if (countAfterItem == 0)
                            Script_GUI_Gameplay_AgarraderaInicial.itemCursor = Mathf.Clamp(Script_GUI_Gameplay_AgarraderaInicial.itemCursor - 1, 0, 10000);
                    }
                }

                resultMsg = LanguageHelper.GetText(LanguageTag.Ahhhh);
            break;
            
            case GItemUniqueBehaviour.Key:
                break;
        }

        // Every behaviour that passes the None check ends the turn here, before success is set.
        TurnsManagerScript.ForceFinishTurn(player);

        success = true;
    }

    /// <summary>
    /// Linear scan over slot-to-name pairs; returns true as soon as any slot holds exactly this
    /// name, and false for an empty dictionary.
    /// </summary>
    public static bool IsItemEquipped(PlayerScript player, string itemName)
    {
        foreach(KeyValuePair<int, string> kvp in player.dicEquippedItems)
        {
            if (kvp.Value == itemName)
                return true;
        }

        return false;
    }

}
