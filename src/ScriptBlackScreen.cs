/*
 * Fades a black sprite from clear to opaque over a set time, driven through one static instance.
 * Init shows the object, restarts the timer and sets alpha to 0. Each Update then sets alpha to
 * the timer's completion fraction until the timer expires. After that IsFinished reports true, and
 * callers can hide the screen with Disable.
 */
using UnityEngine;

public class ScriptBlackScreen : MonoBehaviour 
{

    public SpriteRenderer srBlackScreen;

    public static ScriptBlackScreen _inst;


    private Timer timerGoToBlack = new Timer();

    public ScriptBlackScreen()
    {
        _inst = this;
    }


    public static void Init(float secsToFullyBlack)
    {
        _inst.gameObject.SetActive(true);
        _inst.timerGoToBlack.Reset(secsToFullyBlack);
        _inst.srBlackScreen.color = new Color(_inst.srBlackScreen.color.r,
                                                _inst.srBlackScreen.color.g,
                                                _inst.srBlackScreen.color.b,
                                                0);
    }


    public static bool IsFinished
    {
        get
        {
            // Finished means the fade timer has been switched off, which Update does on the frame
            // the timer expires.
            return !_inst.timerGoToBlack.enabledFlag;
        }
    }



	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (_inst.timerGoToBlack.enabledFlag)
        {
            _inst.srBlackScreen.color = new Color(_inst.srBlackScreen.color.r,
                                                _inst.srBlackScreen.color.g,
                                                _inst.srBlackScreen.color.b,
                                                _inst.timerGoToBlack.ParcentComplete);

            if (_inst.timerGoToBlack.Update())
            {
                _inst.timerGoToBlack.enabledFlag = false;
            }
        }
	}


    public static void Disable()
    {
        _inst.gameObject.SetActive(false);
    }
}
