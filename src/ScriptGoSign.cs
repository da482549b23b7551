/*
 * Blinks the go sign a set number of times with a beep. Init shows the sign and starts a 0.25
 * second timer, and Update toggles the sprite on each tick. Every hide counts as one switch, and
 * when the count reaches timesToSwitch the whole object is deactivated. For example, Init(4) hides
 * on ticks 1, 3, 5 and 7 and deactivates on the 7th, with 4 beeps in total.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptGoSign : MonoBehaviour
{
    public GameObject goSpriteSign;

    Timer timerSwitch = new Timer();
    int timesToSwitch;
    int timesSwitched;

    public static ScriptGoSign _inst;

    public ScriptGoSign()
    {
        // Set in the constructor, so _inst holds the most recently constructed instance.
        _inst = this;
    }

    void Start()
    {

    }

    void Update()
    {
        if (timerSwitch.Update())
        {
            if (goSpriteSign.activeSelf == true)
            {
                goSpriteSign.SetActive(false);
                timesSwitched++;
                if (timesSwitched >= timesToSwitch)
                {
                    // Deactivating the object stops Update until Init turns it back on.
                    this.gameObject.SetActive(false);
                }
            }
            else
            {
                goSpriteSign.SetActive(true);
                SoundPlayerScript.Spawn_SoundPlayer_AsSFX(ScriptSFXManager._inst.soundBip,
                    Camera.main.transform.position,
                    0.5f);
            }
        }
    }

    static public void Init(int timesToSwitch)
    {
        // Requires _inst to be set. The object is reactivated here because a finished blink
        // sequence leaves it inactive.
        _inst.gameObject.SetActive(true);
        _inst.timesSwitched = 0;
        _inst.timesToSwitch = timesToSwitch;
        _inst.timerSwitch.Reset(0.25f);
        _inst.goSpriteSign.SetActive(true);
        SoundPlayerScript.Spawn_SoundPlayer_AsSFX(ScriptSFXManager._inst.soundBip,
            Camera.main.transform.position,
            0.5f);
    }
}
