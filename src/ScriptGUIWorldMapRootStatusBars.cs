/*
 * Every 0.1 seconds, reads the player's stats from the saved player data and pushes each one to
 * ScriptGUIWorldMapStatusBar as a fraction with a colour.
 */
using UnityEngine;

public class ScriptGUIWorldMapRootStatusBars : MonoBehaviour
{
    Timer timerUpdateStatusBars = new Timer();

    void Start()
    {
        this.timerUpdateStatusBars.Reset(0.1f);
    }

    void Update()
    {
        if (this.timerUpdateStatusBars.Update())
        {
            this.RefreshStatusBars();
        }
    }

    void UpdateStatBar(ScriptGUIWorldMapStatusBar.BarType barType, float maxVal, float currVal)
    {
        // For example, hp 45 with max 150 gives 0.3.
        float parcial = currVal / maxVal;
        ScriptGUIWorldMapStatusBar.BarColor barColor = ScriptGUIWorldMapStatusBar.BarColor.Green;
        // The thresholds are strict, so exactly 0.7 is yellow and exactly 0.3 is red. In the
        // example above, 0.3 therefore shows red and appears as 30 on the bar.
        if (parcial > 0.7f)
        {
            barColor = ScriptGUIWorldMapStatusBar.BarColor.Green;
        }
        else if (parcial > 0.3f)
        {
            barColor = ScriptGUIWorldMapStatusBar.BarColor.Yellow;
        }
        else
        {
            barColor = ScriptGUIWorldMapStatusBar.BarColor.Red;
        }
        ScriptGUIWorldMapStatusBar.SetBarValue(barType, parcial, barColor);
    }

    void RefreshStatusBars()
    {
        // Max HP is computed from the lineage and the equipped items. The other stats use a fixed
        // maximum of 100.
        int maxHp = GBalancingLibrary.CalculateMaxHP(
            DataManager.playerData.playerLinage
            , DataManager.playerData.dicEquippedItems
            , true);

        this.UpdateStatBar(
            ScriptGUIWorldMapStatusBar.BarType.HP
            , maxHp
            , DataManager.playerData.hp);

        float maxHunger = 100;
        this.UpdateStatBar(ScriptGUIWorldMapStatusBar.BarType.Hunger,
            maxHunger, DataManager.playerData.stat_hunger);

        float maxRest = 100;
        this.UpdateStatBar(ScriptGUIWorldMapStatusBar.BarType.Rest,
            maxRest, DataManager.playerData.stat_rest);

        float maxThirst = 100;
        this.UpdateStatBar(ScriptGUIWorldMapStatusBar.BarType.Thirst,
            maxThirst, DataManager.playerData.stat_thirst);

        float maxTemperature = 100;
        this.UpdateStatBar(ScriptGUIWorldMapStatusBar.BarType.Temperature,
            maxTemperature, DataManager.playerData.stat_temperature);

        float maxStamina = 100;
        this.UpdateStatBar(ScriptGUIWorldMapStatusBar.BarType.Stamina,
            maxStamina, DataManager.playerData.stat_stamina);
    }
}
