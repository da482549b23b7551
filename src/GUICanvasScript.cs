/*
 * Shows a spinning hourglass image whenever it is not the main player's turn and hides it when it
 * is, checked every frame against TurnsManagerScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUICanvasScript : MonoBehaviour {

    public Image imgHourGlass;

	// Use this for initialization
	void Start () {
        
	}

    // Update is called once per frame
    void Update() {
        if (!TurnsManagerScript.IsItsTurn(GameManagerScript._inst._MainPlayer))
        {
            ActivateRotateHourGlass();
        }
        else
        {
            DisableHourGlass();
        }
    }

    void DisableHourGlass()
    {
        // The activeSelf guard means hiding and the rotation reset only run when the image was
        // showing, not on every frame of the player's turn.
        if(imgHourGlass.gameObject.activeSelf == true)
        {
            imgHourGlass.gameObject.SetActive(false);
            imgHourGlass.transform.eulerAngles = new Vector3(0f, 0f, 0f);
        }
    }

    void ActivateRotateHourGlass()
    {
        if (imgHourGlass.gameObject.activeSelf == false)
        {
            imgHourGlass.gameObject.SetActive(true);
        }

        Vector3 currentEulerAngles = imgHourGlass.transform.eulerAngles;
        // Each frame subtracts the time-scaled step from z, turning the image clockwise while it
        // waits.
        imgHourGlass.transform.eulerAngles = new Vector3(0f, 0f, currentEulerAngles.z - TimeHelper.ConvertToTimedValue(5f));
    }
}
