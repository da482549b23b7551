/*
 * Runs random world-map encounters as a three-state machine held in static fields. While waiting,
 * each physics step is skipped during scene loading, in the inventory view or while the player
 * moves; otherwise, if the timer is enabled and fires, a roll may switch to GoingIntoEncounter. A
 * later step calls GoIntoCounter, which sets up the encounter zone and the active tile's theme,
 * saves, starts loading the gameplay scene and sets InEncounter, which this script then leaves
 * alone.
 */
using UnityEngine;

public class ScriptWorldMapEncounter : MonoBehaviour 
{
	public enum State
	{
		RunningProbToEncounter,

		GoingIntoEncounter,

		InEncounter
	}

	public static State state;

	public static string dialogueToUse;
	public static int qtyScavengersToSpawn;
	public static bool talkToScavengersInsteadOfFight;

	static Timer timerProbEncounter = new Timer();
	static float intervalSecsProbRunEncounter = 1.5f;
	int probEncounter1In1000 = 5;

	void Start()
	{
		timerProbEncounter.Reset(intervalSecsProbRunEncounter);
		timerProbEncounter.enabledFlag = false;
		state = State.RunningProbToEncounter;
	}

	void FixedUpdate () 
	{
		if (ScriptSceneLoaderControl.isStarting || ScriptSceneLoaderControl_ForEncounter.isStarting)
		{
			return;
		}

		if (ScriptWorldMapGUIButtonChangeView.worldMapViewActive == ScriptWorldMapGUIButtonChangeView.WorldMapView.Inventory)
		{
			return;
		}

		switch (state)
		{
			case State.RunningProbToEncounter:

				// when moving between tiles no prob should be ran

				if (SceneControlWorldMap._inst.isMoving)
				{
					return;
				}

				// Start leaves enabledFlag false, and no roll happens while it stays false.
				if (timerProbEncounter.enabledFlag && timerProbEncounter.Update())
				{
					bool encounterRolled = RandomHelper.RandResult1In1000(this.probEncounter1In1000);

					if (encounterRolled)
					{
						
						state = State.GoingIntoEncounter;
					}
				}
			break;

			case State.GoingIntoEncounter:

				GoIntoCounter();

			break;

			case State.InEncounter:

			break;
		}

		
	}

	public static void GoIntoCounter()
	{
		GameManagerScript.bigZoneToLoad = "encounter_1";
		GameManagerScript.loadBigZone = true;
		GameManagerScript.loadRandomDungeon = true;
		GameManagerScript.loadRandomDungeon_LayoutIDToLoad = -1;

		ScriptWorldMapTile tile = ScriptWorldMapTile.activeMapTile;
		GameManagerScript.useCustomTheme = true;
		GameManagerScript.enableBigZoneOverrideOfCustomTheme = false;
		GameManagerScript.customTheme = tile.data.themeToLoad;

		SceneControlWorldMap.SaveStuffBeforeProceedingToGameplay();

		ScriptSceneLoaderControl_ForEncounter.StartLoadScene_For3DWorldMap_Encounter("scene_gameplay");

		// Restarting the interval means a later return to waiting waits a full interval before the
		// next roll.
		timerProbEncounter.Reset(intervalSecsProbRunEncounter);

		state = State.InEncounter;
	}


}
