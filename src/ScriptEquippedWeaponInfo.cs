/*
 * Keeps the HUD weapon widget in step with the main player each frame. With a weapon equipped it
 * shows that item's icon and how many of it are held; otherwise it shows a fist icon with no
 * count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptEquippedWeaponInfo : MonoBehaviour 
{
    public SpriteRenderer srIcon;
    public Text txtBullets;
    public GameObject goRootIcon;

	// Use this for initialization
	void Start () 
    {
        txtBullets.text = string.Empty;
        srIcon.sprite = null;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (GameManagerScript._inst._MainPlayer.IsEquipmentSlotOccupied(CalcSysBodyType.Weapon) == true)
        {
            if (goRootIcon.activeSelf == false)
            {
                goRootIcon.SetActive(( true));
            }

            string weaponName = GameManagerScript._inst._MainPlayer.GetItemNameInSlot(CalcSysBodyType.Weapon);
            GItemInfo itemInfo = GClassLibrary.GetItemInfo(weaponName);
            int itemCount = GameManagerScript._inst._MainPlayer.GetItemCount(weaponName);
            // For 12 held items of the weapon's name, the label reads x12.
            string val = "x" + itemCount;
            // The icon is refreshed when the count text or the weapon's sprite changes, not every
            // frame.
            if (txtBullets.text != val || srIcon.sprite == null || srIcon.sprite.name != itemInfo.spriteName)
            {
                txtBullets.text = val;
                itemInfo.SetSpriteIcon(srIcon);
            }
        }
        else
        {
            // The fist sprite is fetched only when the icon is not already the fist, so this
            // branch does no work on later frames.
            if (srIcon.sprite == null || srIcon.sprite.name != "spr_gui_fist")
            {
                txtBullets.text = string.Empty;
                srIcon.sprite = TextureHelper.GetSprite("tex_gui_1", "spr_gui_fist");
            }
        }
	}

    void Refresh()
    {
    }
}
