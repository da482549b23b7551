/*
 * Sets GameManagerScript's static load options for a random dungeon with a fixed layout and the
 * Catacombs theme, then starts loading the gameplay scene. This lets gameplay start directly from
 * this scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Script_TestScene_Control : MonoBehaviour  
{	
	
	
	// Use this for initialization
	void Start ()
	{
        GameManagerScript.useCustomSpawnPointInBigZone = false;
        GameManagerScript.loadBigZone = false;
        GameManagerScript.loadRandomDungeon = true;
		GameManagerScript.loadRandomDungeon_RandomlySortAllZonesBeforeAssign = false;
		GameManagerScript.loadRandomDungeon_LayoutIDToLoad = 1014;
		// The list is cleared first because it is static and may still hold values from an earlier
		// load.
		GameManagerScript.loadRandomDungeon_ListParcConfForZoneAssignation.Clear();
		// Adds three random values from 0 to 10000 inclusive, since the int overload of
		// Random.Range excludes its upper bound.
		for (int i = 0; i < 3; i++)
		{
			GameManagerScript.loadRandomDungeon_ListParcConfForZoneAssignation.Add(Random.Range(0, 10000 + 1));
		}

        GameManagerScript.useCustomTheme = true;
        GameManagerScript.enableBigZoneOverrideOfCustomTheme = true;
        GameManagerScript.customTheme = TileScript.Theme.Catacombs;

		// go to gameplay
		ScriptSceneLoaderControl.StartLoadScene("scene_gameplay"); 
	}

	
	// Update is called once per frame
	void Update () 
	{
		
	}


}
