using UnityEngine;

/// <summary>
/// Turns the dim sprite a quarter turn once every second.
/// </summary>
public class ScriptDoorPortal : MonoBehaviour 
{
    public SpriteRenderer srDim;
    Timer timerRotateDim = new Timer();

	// Use this for initialization
	void Start () 
    {
        timerRotateDim.Reset(1.0f);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (timerRotateDim.Update() == true)
        {
            srDim.transform.localEulerAngles = new Vector3(srDim.transform.localEulerAngles.x, srDim.transform.localEulerAngles.y, srDim.transform.localEulerAngles.z + 90);
        }
	}
}
