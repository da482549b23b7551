/*
 * Shows the main player's three weapon attack modes as text labels and tilts a switch sprite
 * toward the active slot. Start and every Update call Refresh, which reads the modes and the
 * active slot from GameManagerScript._inst._MainPlayer and repaints the labels each frame. The
 * static _inst holds the most recently constructed instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScriptATKModeGUI : MonoBehaviour {

    /// <summary>
    /// Hex strings given to ColorHelper.HexToColor; the disabled one is picked only when a slot's
    /// mode equals WeaponAttackMode.None.
    /// </summary>
    const string FATS_TXT_COLORHEX_ENABLED = "FFF700FF";
    const string FATS_TXT_COLORHEX_DISABLED = "777777FF";

    public UnityEngine.UI.Text txt_ATKModes_Slot1;
    public UnityEngine.UI.Text txt_ATKModes_Slot2;
    public UnityEngine.UI.Text txt_ATKModes_Slot3;

    /// <summary>
    /// Z rotations in degrees for the switch sprite, one per slot; 316 is the same tilt as -44
    /// degrees.
    /// </summary>
    const int SWITCH_ANGLE_WHEN_UP = 33;
    const int SWITCH_ANGLE_WHEN_MIDDLE = 0;
    const int SWITCH_ANGLE_WHEN_DOWN = 316;
    public GameObject goSwitchSpr;

    public static ScriptATKModeGUI _inst;
    public ScriptATKModeGUI() {
        _inst = this;
    }

    // Use this for initialization
    void Start () {
        Refresh();
    }

    // Update is called once per frame
    void Update () {

        Refresh();
    }

    /// <summary>
    /// Runs every frame, so it assumes GameManagerScript._inst and its main player already exist; an
    /// empty (None) slot is drawn grey, every other mode yellow.
    /// </summary>
    public void Refresh() {
        PlayerScript p = GameManagerScript._inst._MainPlayer;

        WeaponAttackMode mode1;
        WeaponAttackMode mode2;
        WeaponAttackMode mode3;

        // The three modes arrive as out parameters, and each label shows its mode's enum name.
        p.GetAttackModes(out mode1, out mode2, out mode3);
        txt_ATKModes_Slot1.color = ColorHelper.HexToColor(mode1 == WeaponAttackMode.None ? FATS_TXT_COLORHEX_DISABLED : FATS_TXT_COLORHEX_ENABLED);
        txt_ATKModes_Slot1.text = mode1.ToString();
        txt_ATKModes_Slot2.color = ColorHelper.HexToColor(mode2 == WeaponAttackMode.None ? FATS_TXT_COLORHEX_DISABLED : FATS_TXT_COLORHEX_ENABLED);
        txt_ATKModes_Slot2.text = mode2.ToString();
        txt_ATKModes_Slot3.color = ColorHelper.HexToColor(mode3 == WeaponAttackMode.None ? FATS_TXT_COLORHEX_DISABLED : FATS_TXT_COLORHEX_ENABLED);
        txt_ATKModes_Slot3.text = mode3.ToString();

        //Switch
        if (p.weaponAttackMode_Slot == 1) {

            goSwitchSpr.transform.localEulerAngles = new Vector3(goSwitchSpr.transform.localEulerAngles.x, goSwitchSpr.transform.localEulerAngles.y, SWITCH_ANGLE_WHEN_UP);
        } else if (p.weaponAttackMode_Slot == 2) {

            goSwitchSpr.transform.localEulerAngles = new Vector3(goSwitchSpr.transform.localEulerAngles.x, goSwitchSpr.transform.localEulerAngles.y, SWITCH_ANGLE_WHEN_MIDDLE);
        } else if (p.weaponAttackMode_Slot == 3) {

            goSwitchSpr.transform.localEulerAngles = new Vector3(goSwitchSpr.transform.localEulerAngles.x, goSwitchSpr.transform.localEulerAngles.y, SWITCH_ANGLE_WHEN_DOWN);
        }

    }
}
