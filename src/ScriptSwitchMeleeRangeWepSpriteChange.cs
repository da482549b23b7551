/*
 * Swaps a GUI icon between the change-to-gun and change-to-melee sprites by polling, every frame,
 * whether the main player's weapon equipment slot is occupied.
 */
using UnityEngine;

public class ScriptSwitchMeleeRangeWepSpriteChange : MonoBehaviour
{
    public SpriteRenderer sr;

    void Start()
    {
        sr.sprite = TextureHelper.GetSprite("tex_gui_1", "spr_icon_change_to_gun");
        isToRangeWep = true;
    }

    /// <summary>
    /// True while the change-to-gun icon is shown. Update only reloads the sprite when the slot
    /// state disagrees with this flag, so the lookup runs only on transitions.
    /// </summary>
    bool isToRangeWep = false;

    // Update is called once per frame
    void Update()
    {

        if (!isToRangeWep)
        {
            if(!GameManagerScript._inst._MainPlayer.IsEquipmentSlotOccupied(CalcSysBodyType.Weapon))
            {
                sr.sprite = TextureHelper.GetSprite("tex_gui_1", "spr_icon_change_to_gun");
                isToRangeWep = true;                
            }
        }
        else
        {
            # region
            if(GameManagerScript._inst._MainPlayer.IsEquipmentSlotOccupied(CalcSysBodyType.Weapon))
            {
                sr.sprite = TextureHelper.GetSprite("tex_gui_1", "spr_icon_change_to_melee");
                isToRangeWep = false;

            }
            #endregion
        }




    }
}
