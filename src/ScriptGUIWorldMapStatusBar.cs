/*
 * Provides world-map stat bars that each register themselves by BarType in a shared static
 * dictionary. SetBarValue finds a bar by type, stores its value and colour, redraws it, and shows
 * the red arrow only for Red. RefreshVfx shows exactly one colour object and scales the bar root
 * along x by value divided by 100.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScriptGUIWorldMapStatusBar : MonoBehaviour
{
    public static Dictionary<BarType, ScriptGUIWorldMapStatusBar> dicBars = new Dictionary<BarType, ScriptGUIWorldMapStatusBar>();

    public GameObject goSprRedArrow;
    public Text txtType;
    public GameObject goGreen;
    public GameObject goYellow;
    public GameObject goRed;
    public GameObject goRootBar;

    public BarType barType;
    [HideInInspector]
    public BarColor barColor;
    [HideInInspector]
    public int barValue;

    void OnDestroy()
    {
        // Destroying any single bar empties the whole shared registry. Bars re-register only in
        // Start.
        ScriptGUIWorldMapStatusBar.dicBars.Clear();
    }

    void Start()
    {
        this.txtType.text = barType.ToString();

        // Only the first bar of each type is registered.
        if (!dicBars.ContainsKey(this.barType))
        {
            dicBars.Add(this.barType, this);
        }

        this.goSprRedArrow.SetActive(false);
    }

    void Update()
    {
        this.RefreshVfx();
    }

    public void RefreshVfx()
    {
        // All three colour objects are hidden first, so only the one matching barColor ends up
        // visible.
        this.goGreen.SetActive(false);
        this.goYellow.SetActive(false);
        this.goRed.SetActive(false);

        switch (this.barColor)
        {
            case BarColor.Green:
                {
                    this.goGreen.SetActive(true);
                }
                break;
            case BarColor.Yellow:
                {
                    this.goYellow.SetActive(true);
                }
                break;
            case BarColor.Red:
                {
                    this.goRed.SetActive(true);
                }
                break;
        }

        int val = barValue;
        // A value of zero or below hides the bar entirely rather than scaling it to nothing.
        if (val <= 0)
        {
            this.goRootBar.SetActive(false);
        }
        else
        {
            this.goRootBar.SetActive(true);
            // For example, 45 gives an x scale of 0.45, and values above 100 stretch the bar past
            // full width.
            float scale = val / 100f;
            this.goRootBar.transform.localScale = new Vector3(scale, 1, 1);
        }
    }

    static public void SetBarValue(BarType type, int value, BarColor color)
    {
        // The indexer throws KeyNotFoundException if no bar of this type has run Start yet.
        ScriptGUIWorldMapStatusBar bar = ScriptGUIWorldMapStatusBar.dicBars[type];
        if (bar.barType == type)
        {
            bar.barValue = value;
            bar.barColor = color;
            bar.RefreshVfx();

            if (bar.barColor == BarColor.Red)
            {
                bar.goSprRedArrow.SetActive(true);
            }
            else
            {
                bar.goSprRedArrow.SetActive(false);
            }
        }
    }

    static public void SetBarValue(BarType type, float valueInParc, BarColor color)
    {
        // The cast truncates, so 0.456 becomes 45.
        int val = (int)(valueInParc * 100);
        ScriptGUIWorldMapStatusBar.SetBarValue(type, val, color);
    }

    static public void RefreshAllBars()
    {
        foreach (KeyValuePair<BarType, ScriptGUIWorldMapStatusBar> kvp in ScriptGUIWorldMapStatusBar.dicBars)
        {
            ScriptGUIWorldMapStatusBar bar = kvp.Value;
            bar.RefreshVfx();
        }
    }

    public enum BarColor
    {
        Green,
        Yellow,
        Red
    }

    public enum BarType
    {
        HP,
        Hunger,
        Thirst,
        Rest,
        Temperature,
        Stamina
    }
}
