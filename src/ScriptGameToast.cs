using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a pooled, screen-attached text toast that fades in, holds, fades out and then recycles
/// itself. Init splits the lifetime across three timers, and Update turns their state into the text
/// alpha. A lastForever toast stays fully opaque and never reaches Kill.
/// </summary>
public class ScriptGameToast : MonoBehaviour
{
	public Text txtToast;
    private Timer timerDie = new Timer();
    private Timer timerStartUp = new Timer();
    private Timer timerStartDecrease = new Timer();
    private bool lastForever;
    private const float secsToAppear = 0.25f;
	
	// Update is called once per frame
	void Update ()
    {
        if (lastForever)
            return;
        if (timerDie.Update())
        {
            Kill();
            return;
        }
        if (!timerStartDecrease.hasTickedOnce)
        {
            timerStartDecrease.Update();
        }
        if (!timerStartUp.hasTickedOnce || timerStartDecrease.hasTickedOnce)
        {
            bool startUpUpdateResult = timerStartUp.Update();
            // Before the decrease timer fires, alpha rises with the start-up timer's progress and
            // becomes 1 once it fires. After that, alpha is 1 minus that same timer's progress, or
            // 0 when it fires.
            float coef = (timerStartDecrease.hasTickedOnce) ? (startUpUpdateResult == true ? 0 : 1.0f - timerStartUp.ParcentComplete) : (startUpUpdateResult == true ? 1.0f : timerStartUp.ParcentComplete);
            txtToast.color = new Color(txtToast.color.r, txtToast.color.g, txtToast.color.b, coef);
        }
	}

    public void Init(string text, Color color, bool lastForever, float secondsToLast)
    {
        txtToast.color = new Color(1, 1, 1, 0);
        // This will ensure that the toast timer will always run on seconds above 0.25
        secondsToLast = Mathf.Clamp(secondsToLast, secsToAppear, 10000.0f);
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
        // For example, secondsToLast 4 gives a 1 s start-up timer, a 3 s decrease timer and a 4 s
        // death timer.
        timerStartUp.Reset(secondsToLast * secsToAppear);
        timerStartDecrease.Reset(secondsToLast * 0.75f);

        // The toast is scaled by the ratio between the base screen and the real screen, then
        // parented to the main camera.
        float screenScale = ScreenManager.GetScreenParcBaseVsReal();
        transform.localScale = new Vector3(screenScale, screenScale, transform.localScale.z);
        CameraHelper.AttachGameOjectToMainCamera(gameObject);
    }

    public void Kill()
    {
        GamePoolableManager.Recycle(gameObject);
    }

    public static ScriptGameToast SpawnGameToast(string text, Color color, bool lastForever, float secondsToLast)
    {
        GameObject goToast = GamePoolableManager.GetPrefabInst(GamePoolableObjects.GameToast);
        ScriptGameToast gameToast = goToast.GetComponent<ScriptGameToast>();
        gameToast.Init(text, color, lastForever, secondsToLast);
        return gameToast;
    }
}
