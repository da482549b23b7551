/*
 * Runs the title menu. On start it loads any save and labels the main button continue or new game.
 * Each frame it turns a mouse click, or on Android the first new touch, into a 2D physics hit test
 * against menu colliders. The delete collider and the Space key remove the save, while the main
 * button starts an asynchronous scene load chosen by save state and the initial-war toggle. The
 * loading flag blocks further presses once a load has begun, and each load coroutine shows its
 * progress on the button text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Script_GUI_Menu_TouchManager : MonoBehaviour {

    /// <summary>
    /// Set when a scene load starts; after that, presses are ignored, though the Return and Space
    /// keys are checked before this flag and still work.
    /// </summary>
    bool loading;

    public Text txtNewGame;

    public GameObject goToggleEnableInitialWar;
    public bool enableInitialWar = true;

    // Use this for initialization
    void Start () {

        Application.backgroundLoadingPriority = ThreadPriority.High;

        //Game Managment
        if (DataManager.ExistsSave())
        {
            DataManager.LoadPlayerData();
        }

        ScriptSFXManager.CheckEnableDisableSoundsBasedOnSettings();


        RefreshButtons();
    }

    void RefreshButtons()
    {
        // The initial-war toggle is only offered when there is no save, because enableInitialWar
        // is read only on the new-game path.
        if (DataManager.ExistsSave())
        {
            txtNewGame.text = "continue";
            goToggleEnableInitialWar.SetActive(false);
        }
        else
        {
            txtNewGame.text = "new game";
            goToggleEnableInitialWar.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            // Return adds SCENELOADER on top of the menu scene without unloading it.
            SceneManager.LoadScene("SCENELOADER", LoadSceneMode.Additive);
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space deletes the save and returns for the frame, so a click in that same frame is
            // dropped.
            if (DataManager.ExistsSave())
            {
                DataManager.DeleteSave();

                ScriptGameToast.SpawnGameToast("Deleted", Color.yellow, false, 2);
                RefreshButtons();
            }
            return;
        }
        
        bool wasPressed = false;
        float mouseX = 0;
        float mouseY = 0;

        // Platforms other than Android use the left mouse button press; Android takes the first
        // touch that began this frame and ignores the rest.
        if (Application.platform != RuntimePlatform.Android)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 mousePos = Input.mousePosition;
                wasPressed = true;
                mouseX = mousePos.x;
                mouseY = mousePos.y;
            }
        }
        else
        {
            foreach (Touch screenTouch in Input.touches)
            {
                if (screenTouch.phase == TouchPhase.Began)
                {
                    wasPressed = true;
                    mouseX = screenTouch.position.x;
                    mouseY = screenTouch.position.y;
                    break;
                }
            }
        }

        if (wasPressed == false)
        {
            return;
        }

        if (loading == true)
        {
            return;
        }

        // The press is converted to world space and tested against 2D colliders at that point; the
        // collider's tag picks the action.
        Vector3 screenToWorldPointPosition = Camera.main.ScreenToWorldPoint(new Vector3(mouseX, mouseY));

        Collider2D col = Physics2D.OverlapPoint(new Vector2(screenToWorldPointPosition.x, screenToWorldPointPosition.y));
        if (col != null)
        {
            if (col.gameObject != null)
            {
                if (col.CompareTag("GUI_Menu_DeleteGame"))
                {
                    if (DataManager.ExistsSave())
                    {
                        DataManager.DeleteSave();
                        ScriptGameToast.SpawnGameToast("Deleted", Color.yellow, false, 2);
                        RefreshButtons();
                    }
                    else
                    {
                        ScriptGameToast.SpawnGameToast("Nothing to delete", Color.red, false, 2);
                    }
                }
                else if (col.CompareTag("GUIBtnFinishClassSelection"))
                {
                    if (DataManager.ExistsSave() == false)
                    {
                        //New game

                        if (enableInitialWar)
                        {
                            StartCoroutine(LoadYourAsyncScene_PeleaInicial());
                        }
                        else
                        {
                            StartCoroutine(LoadYourAsyncScene_DirectoACreacionPersonaje());
                        }
                        
                        loading = true;
                    }
                    else
                    {
                        // A save in any phase other than "WorldMap" starts no load, and loading
                        // stays unset so later presses still count.
                        if(DataManager.playerData.gamePhaseAt == "WorldMap")
                        {
                            StartCoroutine(LoadYourAsyncScene_MapWorld());
                            loading = true;
                        }
                    }
                }
            }
        }
    }

    IEnumerator LoadYourAsyncScene_DirectoACreacionPersonaje()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("scene_race_selection");

        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            // Each frame until the load is done, the button shows progress as a whole percent
            // (0.45 becomes "loading 45%") and tilts another 0.1 degree about x.
            txtNewGame.text = "loading " + ((int)(asyncLoad.progress * 100)).ToString() + "%";
            txtNewGame.transform.localEulerAngles = new Vector3(txtNewGame.transform.localEulerAngles.x + .1f, txtNewGame.transform.localEulerAngles.y, txtNewGame.transform.localEulerAngles.z);
            yield return null;
        }
    }

    IEnumerator LoadYourAsyncScene_PeleaInicial()
    {
        // Static game manager settings for the opening fight are set before the load starts: big
        // zone, custom spawn point and random dungeon off, useCustomTheme and the big-zone
        // override flag on, theme Desert, and custom layout 2001.
        GameManagerScript.useCustomSpawnPointInBigZone = false;
        GameManagerScript.loadBigZone = false;
        GameManagerScript.loadRandomDungeon = false;
        GameManagerScript.useCustomTheme = true;
        GameManagerScript.enableBigZoneOverrideOfCustomTheme = true;
        GameManagerScript.customTheme = TileScript.Theme.Desert;
        GameManagerScript.customLayoutOfTypeCustomToLoad = 2001;

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("scene_gameplay");

        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            txtNewGame.text = "loading " + ((int)(asyncLoad.progress * 100)).ToString() + "%";
            txtNewGame.transform.localEulerAngles = new Vector3(txtNewGame.transform.localEulerAngles.x + .1f, txtNewGame.transform.localEulerAngles.y, txtNewGame.transform.localEulerAngles.z);
            yield return null;
        }
    }

    IEnumerator LoadYourAsyncScene_MapWorld()
    {
        // Save data is read again just before the world map load starts.
        if (DataManager.ExistsSave())
        {
            DataManager.LoadPlayerData();
        }

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("scene_world_map_old");

        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            txtNewGame.text = "loading " + ((int)(asyncLoad.progress * 100)).ToString() + "%";
            txtNewGame.transform.localEulerAngles = new Vector3(txtNewGame.transform.localEulerAngles.x + .1f, txtNewGame.transform.localEulerAngles.y, txtNewGame.transform.localEulerAngles.z);
            yield return null;
        }
    }

    public void ToggleInitialWar()
    {
        enableInitialWar = !enableInitialWar;
    }
}
