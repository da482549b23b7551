/*
 * Fades a sprite and a text in over duration, following an animation curve, then deactivates
 * itself. The object going inactive marks the end of the timed action.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptWorldMapOverlayCooldownedText : MonoBehaviour
{
    public SpriteRenderer srFadeInEffect;
    public AnimationCurve acFadeInEffect;

    public Text txtMessage;
    public string textToShow;
    /// <summary>
    /// Read in OnEnable, so this and textToShow must be set before the object is activated.
    /// </summary>
    [HideInInspector]
    public float duration;
    public bool isFinished = false;
    Timer timerFade = new Timer();
    // Use this for initialization
    void OnEnable()
    {
        timerFade.Reset(duration);
        var colorOrig = srFadeInEffect.color;
        // Both start fully transparent; only alpha changes, and the RGB values are kept.
        srFadeInEffect.color = new Color(colorOrig.r, colorOrig.g, colorOrig.b, 0);
        
        var colorOrigText = txtMessage.color;
        txtMessage.color = new Color(colorOrigText.r, colorOrigText.g, colorOrigText.b, 0);

        txtMessage.text = textToShow;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (!timerFade.Update())
        {
            // The curve is sampled by fraction complete, and its value becomes the alpha of both
            // sprite and text.
            float value = acFadeInEffect.Evaluate(timerFade.ParcentComplete);
            var color = srFadeInEffect.color;
            srFadeInEffect.color = new Color(color.r, color.g, color.b, value);
            var colorText = txtMessage.color;
            txtMessage.color = new Color(colorText.r, colorText.g, colorText.b, value);
        }
        else
        {
            // Deactivation ends the cycle; enabling the object again restarts the timer.
            gameObject.SetActive(false);
        }
    }
}
