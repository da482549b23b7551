/*
 * Deletes the saved game as soon as the game-over screen starts. It then waits for a tap on the
 * collider tagged GUI_Menu_DeleteGame and loads scene_menu asynchronously. The loading flag is set
 * before the coroutine starts and is never cleared, so every later tap returns early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Script_GUI_GameOver_TouchManager : MonoBehaviour {
    bool loading;//guards against a double tap while the menu scene loads, since the save is already deleted
    public Script_GUI_GameOver_TouchManager()
    {

    }
	void Start () {
        
        // DeleteSave is called only when a save exists.
        if(DataManager.ExistsSave())
        {
            DataManager.DeleteSave();
        }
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
        // This check comes after input detection, so taps are still read but ignored while
        // loading.
        if(this.loading)
        {
            return;
        }

        Vector3 wp = Camera.main.ScreenToWorldPoint(new Vector3(x, y));
        Collider2D col = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        if (col != null && col.gameObject != null)
        {
            if (col.CompareTag("GUI_Menu_DeleteGame"))
            {   
                this.loading = true;
                StartCoroutine(LoadYourAsyncScene_Menu());
            }
        }
    }
    /// <summary>
    /// Yields once per frame until the load finishes. The loaded scene replaces this one, and this
    /// object goes with it.
    /// </summary>
    IEnumerator LoadYourAsyncScene_Menu()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("scene_menu");

        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
}
