using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a pooled floating text that rises slowly, fades in and out, and recycles itself. One Init
/// attaches the text to a game object with an offset; the other places it at a world position with
/// a custom outline and shadow colour. Update applies the rise every frame, even for lastForever
/// toasts, and the fade and death timers only for the others.
/// </summary>
public class ScriptMiniGameToast : MonoBehaviour
{
	public Text txtToast;
    private Timer timerDie = new Timer();
    private Timer timerStartUp = new Timer();
    private Timer timerStartDecrease = new Timer();
    private bool lastForever;
    private const float attachOffsetY = 0.15f;
    /// <summary>
    /// Passed to TimeHelper.ConvertToTimedValue every frame, and the result is added to the local Y
    /// position.
    /// </summary>
    private const float levitateSpeed = 0.001f;
    private const float maxAlpha = 0.75f;

    public Outline outline;
    public Shadow shadow;
	
	// Update is called once per frame
	void Update ()
    {
        // Levitate text
        float levitate = TimeHelper.ConvertToTimedValue(levitateSpeed);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + levitate, transform.localPosition.z);

        // Fading stuff
        if (lastForever)
            return;
        if (!timerStartDecrease.hasTickedOnce)
        {
            timerStartDecrease.Update();
        }
        if (!timerStartUp.hasTickedOnce || timerStartDecrease.hasTickedOnce)
        {
            bool startUpUpdateResult = timerStartUp.Update();
            // Same fade shape as the screen toast: progress while fading in, then 1 minus progress
            // while fading out. The clamp below caps the result at 0.75.
            float alpha = (timerStartDecrease.hasTickedOnce) ? (startUpUpdateResult == true ? 0 : 1.0f - timerStartUp.ParcentComplete) : (startUpUpdateResult == true ? 1.0f : timerStartUp.ParcentComplete);
            // Never go above the maximum alpha
            alpha = Mathf.Clamp(alpha, 0, maxAlpha);
            txtToast.color = new Color(txtToast.color.r, txtToast.color.g, txtToast.color.b, alpha);
        }
        // Unlike the screen toast, the fade step runs before the death check, so the last frame
        // still applies an alpha before Kill.
        if (timerDie.Update())
        {
            Kill();
        }
    }

    public void Init(string text, GameObject goToAttachTo, Color color, bool lastForever, float secondsToLast)
    {
        txtToast.color = new Color(1, 1, 1, 0);
        // This will ensure that the toast timer will always run on seconds above 0.25
        secondsToLast = Mathf.Clamp(secondsToLast, 0.25f, 10000.0f);
        timerDie.Reset(secondsToLast);
        txtToast.text = text;
        this.lastForever = lastForever;
        if (lastForever)
        {
            txtToast.color = new Color(color.r, color.g, color.b, 1);
        }
        else
        {
            txtToast.color = new Color(color.r, color.g, color.b, 0);
        }
        timerStartUp.Reset(secondsToLast * 0.25f);
        // maxAlpha also serves as the time fraction here. For example, 4 s gives a 1 s fade-in, a
        // 3 s decrease timer and a 4 s death.
        timerStartDecrease.Reset(secondsToLast * maxAlpha);

        // Attach to given game object
        CameraHelper.AttachGameOjectToGameObject(goToAttachTo, gameObject, new Vector3(0, attachOffsetY, -50));
    }

    public void Init(string text, Vector3 position, Color color, bool lastForever, float secondsToLast, Color outlineTextColor)
    {
        txtToast.color = new Color(1, 1, 1, 0);
        // This will ensure that the toast timer will always run on seconds above 0.25
        secondsToLast = Mathf.Clamp(secondsToLast, 0.25f, 10000.0f);
        timerDie.Reset(secondsToLast);
        shadow.effectColor = outlineTextColor;
        outline.effectColor = outlineTextColor;
        txtToast.text = text;
        this.lastForever = lastForever;
        if (lastForever)
        {
            txtToast.color = new Color(color.r, color.g, color.b, 1);
        }
        else
        {
            txtToast.color = new Color(color.r, color.g, color.b, 0);
        }
        timerStartUp.Reset(secondsToLast * 0.25f);
        timerStartDecrease.Reset(secondsToLast * maxAlpha);

        transform.position = position;
    }

    public void Kill()
    {
        GamePoolableManager.Recycle(gameObject);
    }
}
