/*
 * Reads clicks, or the first new touch on Android, on the race selection screen. A tap on a race
 * button shows goPaloma and selects that race. The continue-tagged collider copies the selected
 * race into the player data and loads the class selection scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/**
 * Check Taps/Mouse Clicks in Race Selection Screen
 */
public class Script_GUI_RaceSelection_TouchManager : MonoBehaviour
{
    public GameObject goPaloma;
    public CalcSysScript calcSysRef;

    void Awake()
    {
        // Set in Awake so the flag is in place before any Start method runs, including the
        // preview's.
        calcSysRef.setValuesAt1AndWeaponAt0WhereThereIsNoConfBeforeInit = true;
    }

	void Update ()
	{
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
			
		Vector3 worldPosOfClick = Camera.main.ScreenToWorldPoint( new Vector3( xPos, yPos ) );

		Collider2D hit = Physics2D.OverlapPoint (new Vector2 (worldPosOfClick.x, worldPosOfClick.y));

        if ( hit != null && hit.gameObject != null )
        {
    		Script_GUI_RaceSelection_RaceButton raceButton = hit.GetComponent<Script_GUI_RaceSelection_RaceButton> ();
    
    		if (raceButton != null) // RACE ------------
    		{
    			goPaloma.SetActive (true);
                raceButton.cOnTouch ();
    		}
            else  
    		{
    			if (hit.CompareTag ("GUIBtnFinishClassSelection")) // CONTINUE -----
    			{

                    // The race comes from the static selection, so it is Human unless a button was
                    // tapped.
                    DataManager.playerData.playerRace = Script_GUI_RaceSelection_RaceButton.selectedRace;
    
    				SceneManager.LoadScene( "scene_class_selection", LoadSceneMode.Single );
    			}
    		}
        }
	}
}
