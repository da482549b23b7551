/*
 * Turns a left click, or on Android the first touch that began this frame, into a world point and
 * acts on the 2D collider under it. A body-part button takes the tap first. Otherwise a collider
 * tagged GUIBtnRandom clears calcSysRef's body configurations and calls Init again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Script_GUI_CharCreation_TouchManager : MonoBehaviour {
    public CalcSysScript calcSysRef;
    public Script_GUI_CharCreation_TouchManager()
    {

    }
	void Start () {
		
	}

	void Update () {

        bool foundNormalTouch = false;
        float x = 0;
        float y = 0;
        if (Application.platform != RuntimePlatform.Android)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 mPos = Input.mousePosition;
                foundNormalTouch = true;
                x = mPos.x;
                y = mPos.y;
            }
        }
        else
        {
            foreach (Touch touch in Input.touches)
            {
                // Only a touch in its Began phase counts, so a held finger triggers once, and the
                // loop stops at the first such touch.
                if (touch.phase == TouchPhase.Began)
                {
                    foundNormalTouch = true;
                    x = touch.position.x;
                    y = touch.position.y;
                    break;
                }
            }
        }

        if (foundNormalTouch == false)
        {
            return;
        }

        Vector3 wp = Camera.main.ScreenToWorldPoint(new Vector3(x, y));
        Collider2D col = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        if (col != null && col.gameObject != null)
        {
            Script_GUI_Btn_ChangeCalcSysPart parte = col.gameObject.GetComponent<Script_GUI_Btn_ChangeCalcSysPart>();
            if (parte != null)
            {
                parte.onTouch();

                return;
            }
            if (col.CompareTag("GUIBtnRandom"))
            {
                CalcSysScript calc = calcSysRef.GetComponent<CalcSysScript>();
                // Init then runs with dicCalcBodySysConfs empty, so no earlier body choice remains
                // in it.
                calc.dicCalcBodySysConfs.Clear();
                calc.Init();
                
                return;
            }
        }
    }
}
