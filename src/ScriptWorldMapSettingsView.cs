/*
 * Runs the settings panel. On enable it hides the coin GUI, syncs the sound and music toggles from
 * player data and hooks the close button; on disable it undoes the hook and the hiding. Toggle
 * callbacks write the setting and reapply the sound state at once. Save-and-quit saves, shows a
 * notice and sets a flag that Update checks, quitting once the notice is closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptWorldMapSettingsView : MonoBehaviour
{
    [SerializeField]
    public enum ClicType
    {
        EnableSound,
        EnableMusic,
        SaveAndQuit,
        SaveAndContinue
    }
    public GameObject goMonedasGUI;
    public ScriptMouseDownDel delMouseClose;

    public Toggle toggleSound;
    public Toggle toggleMusic;
    bool exitOnNoticeGoingUnactive = false;
    // Use this for initialization
    void Start()
    {
        exitOnNoticeGoingUnactive = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Quits on the first frame the notice is inactive after saving, that is, once it has been
        // dismissed.
        if (exitOnNoticeGoingUnactive && !ScriptWorldMapTownView._inst.notice.gameObject.activeSelf)
        {
            Application.Quit();
        }
    }

    void OnDisable()
    {
        // Unsubscribes so that reopening the panel does not add a second close handler.
        delMouseClose.onMouseDownCicDel -= this.OnCloseButtonView;
        goMonedasGUI.SetActive(true);
    }
    void OnEnable()
    {
        goMonedasGUI.SetActive(false);
        delMouseClose.onMouseDownCicDel += this.OnCloseButtonView;
        // The toggles show the saved values each time the panel opens.
        toggleMusic.isOn = DataManager.playerData.setting_EnableMusic;
        toggleSound.isOn = DataManager.playerData.setting_EnableSound;
        ScriptSFXManager.CheckEnableDisableSoundsBasedOnSettings();
    }

    private void OnCloseButtonView()
    {
        // Closing the panel switches to the Fight view through its registered button.
        ScriptWorldMapGUIButtonChangeView.dicAllButtons[ScriptWorldMapGUIButtonChangeView.WorldMapView.Fight].OnMouseDown(true);
    }

    public void ClicUI_ToggleSound(bool newVal)
    {
        DataManager.playerData.setting_EnableSound = newVal;
        ScriptSFXManager.CheckEnableDisableSoundsBasedOnSettings();
    }
    public void ClicUI_ToggleMusic(bool newVal)
    {
        DataManager.playerData.setting_EnableMusic = newVal;
        ScriptSFXManager.CheckEnableDisableSoundsBasedOnSettings();
    }
    public void ClicUI_SaveAndQuit()
    {
        // Saves before showing the notice, so the data is written before any quit.
        DataManager.SavePlayerData();
        ScriptWorldMapTownView.ShowNotice("GAME SAVED", "Game was saved, press OK to EXIT...");
        exitOnNoticeGoingUnactive = true;
    }

    public void ClicUI_SaveAndContinue()
    {
        // Unlike SaveAndQuit, this sets no flag, so closing the notice just continues play.
        DataManager.SavePlayerData();
        ScriptWorldMapTownView.ShowNotice("GAME SAVED", "Game was saved, press OK to CONTINUE...");
    }
}
