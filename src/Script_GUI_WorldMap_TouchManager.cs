/*
 * Watches for a click or new touch on the world map. When the continue-tagged collider is hit
 * during the encounter roll phase, it sets the static load flags for a shelter dungeon with custom
 * layout 2001 and loads the gameplay scene in the background. The loading flag stops further taps
 * from starting a second load, and the coroutine shows load progress on txtNewGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/**
 * Check Taps/Mouse Clicks in World Map Screen
 */
public class Script_GUI_WorldMap_TouchManager : MonoBehaviour 
{
    public Text txtNewGame;

	// Use this for initialization
	void Start () 
	{
	}

    /// <summary>
    /// Set once a load starts and never cleared in this class, so only one load is ever started.
    /// </summary>
    private bool loading = false;
    void Update ()
	{
		if ( ScriptSceneLoaderControl.isStarting )
		{
			return;
		}
        
        bool hasPressed = false;

        float xPos = 0f;
        float yPos = 0f;

        if ( Application.platform != RuntimePlatform.Android )
        {
            if ( Input.GetMouseButtonDown( 0 ) )
            {
                Vector3 mousePos = Input.mousePosition;

                hasPressed = true;
                xPos = mousePos.x;
                yPos = mousePos.y;
            }
        }
        else
        {
            // Mobile, check touch pressed
            foreach ( Touch tI in Input.touches )
            {
                if ( tI.phase == TouchPhase.Began )
                {
                    hasPressed = true;
                    xPos = tI.position.x;
                    yPos = tI.position.y;
                    break;
                }
            }
        }

        if ( !hasPressed )
        {
            return;
        }
        

        if (loading)
        {
            return;
        }

        // Taps count only while the encounter system is in RunningProbToEncounter; in any other
        // state the map ignores them.
        if (ScriptWorldMapEncounter.state != ScriptWorldMapEncounter.State.RunningProbToEncounter)
        {
            return;
        }
        
        Vector3 worldPosOfClick = Camera.main.ScreenToWorldPoint( new Vector3( xPos, yPos ) );

        Collider2D hit = Physics2D.OverlapPoint (new Vector2 (worldPosOfClick.x, worldPosOfClick.y));

        if (hit != null && hit.gameObject != null)
        {
            if (hit.CompareTag ("GUIBtnFinishClassSelection")) // CONTINUE -----
            {
                // These flags are static and are all set before the asynchronous load begins.
                GameManagerScript.useCustomSpawnPointInBigZone = false;
                GameManagerScript.useCustomTheme = true;
                GameManagerScript.enableBigZoneOverrideOfCustomTheme = true;
                GameManagerScript.customTheme = TileScript.Theme.ShelterDungeon; 
                GameManagerScript.loadBigZone = false;
                GameManagerScript.loadRandomDungeon = false;
                GameManagerScript.customLayoutOfTypeCustomToLoad = 2001;
                StartCoroutine (LoadYourAsyncScene ());

                loading = true;
            }
        }
    }


    IEnumerator LoadYourAsyncScene ()
    {
        // The Application loads the Scene in the background as the current Scene runs.

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("scene_gameplay");

        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            // Progress runs from 0 to 1, so 0.45 shows as loading 45%. The text is also tilted by
            // 0.1 degree on its x axis on each frame of the wait.
            txtNewGame.text = "loading " + ( (int)( asyncLoad.progress*100 ) ).ToString() + "%";
            txtNewGame.transform.localEulerAngles = new Vector3( txtNewGame.transform.localEulerAngles.x + .1f, txtNewGame.transform.localEulerAngles.y, txtNewGame.transform.localEulerAngles.z );
            yield return null;
        }
    }
}
