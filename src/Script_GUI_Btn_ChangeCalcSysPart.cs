/*
 * Passes a touch on this collider to calcSysScript, which advances the body part named by bodyType
 * and refreshes it. The char-creation touch manager calls onTouch.
 */
using UnityEngine;
using UnityEngine.UI;

public class Script_GUI_Btn_ChangeCalcSysPart : MonoBehaviour
{
    public CalcSysBodyType bodyType;
    public CalcSysScript calcSysScript;
    
    public Script_GUI_Btn_ChangeCalcSysPart()
    {

    }
    void Start()
    {

    }

    void Update()
    {
        
    }
    public void onTouch()
    {
        calcSysScript.AdvanceBodyTypeIndexAndRefresh(bodyType);
    }
}
