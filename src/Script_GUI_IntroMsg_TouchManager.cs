/*
 * Loads the race-selection scene when the first press of a frame lands on the object tagged as the
 * intro skip button. Off Android it reads the left mouse button, and on Android it takes the first
 * touch that began this frame. The screen point is converted to a world point and tested against
 * 2D colliders.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class Script_GUI_IntroMsg_TouchManager : MonoBehaviour  
{
	
	// Use this for initialization
	void Start () 
	{
		
	}

	
	// Update is called once per frame
	void Update () 
	{
		bool touchPhaseBegan = false;
		
		float finalX = 0;
		float finalY = 0;
		
		if (Application.platform != RuntimePlatform.Android)
		{
			if (Input.GetMouseButtonDown(0))
			{
				Vector3 mousePos = Input.mousePosition;
				touchPhaseBegan = true;
				finalX = mousePos.x;
				finalY = mousePos.y;
			}
		}
		else
		{
			
			foreach (Touch touch in Input.touches) 
			{
				if (touch.phase == TouchPhase.Began)
				{
					touchPhaseBegan = true;
					finalX = touch.position.x;
					finalY = touch.position.y;
					break;
				}
			}
		}
		
		
		if (!touchPhaseBegan)
		{
			return;
		}
		
		
		
		Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(finalX, finalY));
	
		// Only the topmost collider's tag decides, and an empty point leaves hit null.
		Collider2D hit = Physics2D.OverlapPoint(new Vector2(worldPos.x, worldPos.y));

        if (hit != null && hit.gameObject != null && hit.CompareTag("GUI_IntroMsg_ButtonSkip"))
        {
            SceneManager.LoadScene("scene_race_selection");

        }

	}
}
