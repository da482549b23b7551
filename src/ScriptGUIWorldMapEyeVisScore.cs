/*
 * Shows the player's Gold count as "x" followed by the number. Start stores the singleton and
 * reads the gold. Update reads it again every frame and rewrites the text only when the value has
 * changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptGUIWorldMapEyeVisScore : MonoBehaviour
{
    public static ScriptGUIWorldMapEyeVisScore _inst = null;

    public Text txtScore;
    public static int currentScore;

    const float baseIntervalOfEye = 0.2f;
    public float intervalOfEye = 0.2f;
    public AudioClip soundChock;

    Timer timerIncreaseScore = new Timer();

    void Start()
    {
        _inst = this;
        UpdateText();
        // A player with no "Gold" entry is shown as 0.
        int actualGold = DataManager.playerData.dicOfItems.ContainsKey("Gold") ? DataManager.playerData.dicOfItems["Gold"] : 0;
        currentScore = actualGold;
        UpdateText();
    }

    public void DoPlayStuff()
    {
        SoundPlayerScript.Spawn_SoundPlayer_AsSFX(soundChock,
            Camera.main.transform.position,
            1f);
    }

    void Update()
    {
        int actualGold = DataManager.playerData.dicOfItems.ContainsKey("Gold") ? DataManager.playerData.dicOfItems["Gold"] : 0;
        // Comparing first avoids rewriting the UI text on every frame.
        if (currentScore != actualGold)
        {
            currentScore = actualGold;
            UpdateText();
        }
    }

    void UpdateText()
    {
        this.txtScore.text = "x" + currentScore;
    }
}
