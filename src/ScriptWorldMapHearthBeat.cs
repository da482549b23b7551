/*
 * Pulses a red overlay while any world-map status bar is red. Each frame it checks all bars; the
 * first frame with a red bar starts a one-second timer and shows the overlay fully transparent,
 * and once no bar is red the overlay is hidden and the timer stopped. While the timer runs, the
 * overlay's alpha follows acBeatOpacity sampled at the timer's progress.
 */
using UnityEngine;

public class ScriptWorldMapHearthBeat : MonoBehaviour
{
    public GameObject goSprOverlay;

    public Transform goSprOverlay_Transform;

    public SpriteRenderer goSprOverlay_SpriteRenderer;

    public AnimationCurve acBeatOpacity;

    private Timer timerBeat = new Timer();

    private void Start()
    {
        this.goSprOverlay.SetActive(false);
        this.timerBeat.enabledFlag = false;
    }

    private void Update()
    {
        ScriptGUIWorldMapStatusBar barHP = ScriptGUIWorldMapStatusBar.dicBars[ScriptGUIWorldMapStatusBar.BarType.HP];
        bool isAnyBarRed = false;
        foreach (ScriptGUIWorldMapStatusBar bar in ScriptGUIWorldMapStatusBar.dicBars.Values)
        {
            if (bar.barColor == ScriptGUIWorldMapStatusBar.BarColor.Red)
            {
                isAnyBarRed = true;
                break;
            }
        }

        // The enabled flag doubles as the "already beating" marker, so the timer is only restarted
        // when the beat begins.
        if (isAnyBarRed && !this.timerBeat.enabledFlag)
        {
            this.timerBeat.Reset(1f);
            this.timerBeat.enabledFlag = true;
            this.goSprOverlay.SetActive(true);
            this.goSprOverlay_SpriteRenderer.color = new Color(1f, 0f, 0f, 0f);
        }

        if (!isAnyBarRed && this.timerBeat.enabledFlag)
        {
            this.goSprOverlay.SetActive(false);
            this.timerBeat.enabledFlag = false;
        }

        if (this.timerBeat.enabledFlag)
        {
            // The return value is ignored; only the progress is used to sample the curve.
            this.timerBeat.Update();
            float alpha = this.acBeatOpacity.Evaluate(this.timerBeat.ParcentComplete);
            this.goSprOverlay_SpriteRenderer.color = new Color(1f, 0f, 0f, alpha);
        }
    }
}
