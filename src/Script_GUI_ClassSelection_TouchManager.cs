/*
 * Handles taps on the class-selection screen, using the same click or first-began-touch detection
 * as the other screens. A tap on a class card selects it. A tap on the collider tagged
 * GUIBtnFinishClassSelection stores the selected class as the player's lineage, sets gPerk1 to
 * None and starts a new game through the perk screen's GoNewGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Script_GUI_ClassSelection_TouchManager : MonoBehaviour {

	void Start () {
        // Layouts load when this screen starts, before any tap can reach GoNewGame.
        GameManagerScript.LoadLayouts();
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
            Script_GUI_ClassSelection_ClassButton cBtn = col.gameObject.GetComponent<Script_GUI_ClassSelection_ClassButton>();

            // The card check comes first, so a collider carrying a card is never taken as the
            // finish button.
            if(cBtn != null)
            {
                cBtn.cOnTouch();
            }
            else if (col.CompareTag("GUIBtnFinishClassSelection"))
            {
                DataManager.playerData.playerLinage = Script_GUI_ClassSelection_ClassButton.selectedClass;
                DataManager.playerData.gPerk1 = GPerk.None;
                Script_GUI_PerkSelection_TouchManager.GoNewGame();
                return;
            }
        }
    }
}
