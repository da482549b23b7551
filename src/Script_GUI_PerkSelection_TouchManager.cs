/*
 * Handles taps and clicks on the perk selection screen and builds a fresh save when the player
 * continues. Update turns the first mouse press, or on Android the first newly begun touch, into a
 * world point and checks which collider lies there. A perk button receives the touch, and the
 * continue-tagged collider runs GoNewGame. GoNewGame resets player stats, inventory and flags,
 * creates world map tiles from the nodes of layout 4000 with randomly chosen procedural layouts
 * and action options, saves, and starts loading the gameplay scene. Start calls
 * GameManagerScript.LoadLayouts before any tap can reach GoNewGame, which reads
 * GameManagerScript.listZonesLayout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/**
 * Check Taps/Mouse Clicks in Perk Selection Screen
 */
public class Script_GUI_PerkSelection_TouchManager : MonoBehaviour
{
	private void Start ()
	{
		GameManagerScript.LoadLayouts();
	}

	void Update ()
	{
		// Input is ignored while the scene loader is still starting, so a tap during the
		// transition can't trigger a perk or a new game.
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
				// Only the first touch that began this frame counts; the break drops any later
				// ones in the same frame.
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

		// The z passed is 0, and only the x and y of the resulting world point are used for the 2D
		// overlap test.
		Vector3 worldPosOfClick = Camera.main.ScreenToWorldPoint( new Vector3( xPos, yPos ) );

        Collider2D hit = Physics2D.OverlapPoint( new Vector2( worldPosOfClick.x, worldPosOfClick.y ) );

		if ( hit != null && hit.gameObject != null )
		{
			Script_GUI_PerkSelection_PerkButton perkButton = hit.GetComponent<Script_GUI_PerkSelection_PerkButton>();
            
			if ( perkButton != null ) // PERK ------------
			{
				perkButton.cOnTouch();
			}
			else  
			{
				if ( hit.CompareTag( "GUIBtnFinishClassSelection" ) ) // CONTINUE -----
				{
					GoNewGame();
				}
			}
		}
	}

	/// <summary>
	/// Static, and it reads GameManagerScript.listZonesLayout, so the layouts must already be
	/// present. Player data fields not assigned here, such as playerRace and playerLinage, keep the
	/// values they already had.
	/// </summary>
	public static void GoNewGame()
	{
		DataManager.playerData.setting_EnableMusic = true;
		DataManager.playerData.setting_EnableSound = true;

		//Player category
		DataManager.playerData.worldMapPosX = -1;
		// Both map coordinates are assigned again from the starting node further down.
		DataManager.playerData.worldMapPosY = -1;

		// PERKS ------------------------
		DataManager.playerData.gPerk1 = Script_GUI_PerkSelection_PerkButton.selectedPerk;

		//Other Stats
		DataManager.playerData.stat_hunger = 100;
		DataManager.playerData.stat_rest = 100;
		DataManager.playerData.stat_temperature = 100;
		DataManager.playerData.stat_stamina = 100;
		DataManager.playerData.stat_thirst = 100;

		// The log is replaced before AddEntry, so the new game begins with only the wake-up line.
		DataManager.playerData.listWorldMapGameLog = new List<string>();
		ScriptWorldMapGameLog.AddEntry( "You wake up in the middle of nowhere." );

		DataManager.playerData.cd = 0;
		// Equipped items are cleared here, before the HP calculation below, so max HP is computed
		// with nothing equipped.
		DataManager.playerData.dicEquippedItems.Clear();

		DataManager.playerData.dicNamedVariables.Clear();
		DataManager.playerData.dicSpellsKnown.Clear();
		DataManager.playerData.experience = 0;
		DataManager.playerData.isSpellSystemEnabled = false;

		DataManager.playerData.is_cripple_body = false;
		DataManager.playerData.is_cripple_eyes = false;
		DataManager.playerData.is_cripple_legs = false;

		// INIT INVENTORYSCRIPT ------------------------
		DataManager.playerData.dicOfItems.Clear();

		// These Add calls follow Clear, so none of the keys can already be present and make Add
		// throw.
		DataManager.playerData.dicOfItems.Add( "Raw Fish", 2 );
		DataManager.playerData.dicOfItems.Add( "Water Bottle", 2 );
		DataManager.playerData.dicOfItems.Add( "9mm Pistol - Common", 10 );

		DataManager.playerData.dicOfItems.Add( "Master Key", 2 );

		DataManager.playerData.maxCd = 0;
		DataManager.playerData.dicOfItems.Add( "Gold", 5 );


		DataManager.playerData.slayedEnemies = 0;
		DataManager.playerData.spokenToDemonSign = false;

		DataManager.playerData.weaponAttackMode = WeaponAttackMode.Punch;
		DataManager.playerData.weaponAttackMode_Slot = 1;

		// HP is computed from the stored lineage and the now empty equipment dictionary.
		DataManager.playerData.hp = GBalancingLibrary.CalculateMaxHP( DataManager.playerData.playerLinage, DataManager.playerData.dicEquippedItems, true );

		DataManager.playerData.gamePhaseAt = "WorldMap";

		DataManager.playerData.dicWorldMapTiles.Clear();

		////////////////////// FIRST FILL LAYOUTS OF TYPE 4000
		Vector2 startingPos = new Vector2();
		// startingSelected makes the first Transport_Lateral node the start. If layout 4000 has no
		// such node or isn't in the list, startingPos stays (0,0) and the player starts at
		// 500,500.
		bool startingSelected = false;
		List<Vector2> listPossibleBornablePositions = new List<Vector2>();

		foreach ( ZoneLayout zoneLayoutI in GameManagerScript.listZonesLayout ) // force special layout of type CUSTOM FIXED LAYOUT
		{
			if ( zoneLayoutI.unique_id == 4000 )
			{
				foreach ( ZoneLayoutNode znNodeI in zoneLayoutI.listZoneLayoutNodes )
				{
                    if ( !startingSelected && znNodeI.type == ZoneLayoutNodeType.Transport_Lateral )
                    {
                        startingPos = new Vector2( znNodeI.zonePos.x, znNodeI.zonePos.y );
                        startingSelected = true;
                    }
					// Every node of layout 4000, including the start, becomes a tile that receives
					// a random layout below.
					listPossibleBornablePositions.Add( znNodeI.zonePos );
				}
				break;
			}
		}

        // Map coordinates are layout node positions offset by 500, so a node at (2,-1) becomes
        // (502,499). The same offset keys dicWorldMapTiles below, so the start lines up with its
        // tile.
        DataManager.playerData.worldMapPosX = 500 + (int) startingPos.x;
        DataManager.playerData.worldMapPosY = 500 + (int)startingPos.y;
        DataManager.playerData.worldMapPosX_StartForAllLevels = DataManager.playerData.worldMapPosX;
        DataManager.playerData.worldMapPosY_StartForAllLevels = DataManager.playerData.worldMapPosY;

        ////////////////////// FILL RANDOM LAYOUTS OF TYPE PROCEDURAL
		Array values = Enum.GetValues( typeof(TileScript.Theme) );
		foreach ( Vector2 vI in listPossibleBornablePositions )
		{
			int px = (int)vI.x;
			int py = (int)vI.y;

			List<int> listIntSeeds = new List<int>();
			// The procedural layouts are filtered and ordered by unique_id again on every pass.
			// The list must not be empty, because Range(0, 0) returns 0 and indexing an empty list
			// throws.
			List<ZoneLayout> listZL = ( from t in GameManagerScript.listZonesLayout where t.type == ZoneLayoutType.Procedural orderby t.unique_id select t ).ToList();
			ZoneLayout chosenZL = listZL[UnityEngine.Random.Range( 0, listZL.Count )];

			foreach ( ZoneLayoutNode znNodeI in chosenZL.listZoneLayoutNodes )
			{
				// Each node of the chosen layout gets one seed from 0 to 10000, so the seed count
				// equals the node count.
				listIntSeeds.Add( UnityEngine.Random.Range( 0, 10001 ) );
			}

			// CREATE OPTIONS dicOf eventChance to show
			List<PlayerData.WorldMapActionOption> listOptionsToShow = new List<PlayerData.WorldMapActionOption>(); // Can Move On
			// The moving-on option is always offered; each other option depends on its own
			// RandResult roll.
			listOptionsToShow.Add( new PlayerData.WorldMapActionOption() {
                rowType = ScriptWorldMapActionRow.RowType.YouFeelLikeMovingOn
			} );
			if ( RandomHelper.RandResult( 30 ) )
			{
				listOptionsToShow.Add( new PlayerData.WorldMapActionOption() {
                    rowType = ScriptWorldMapActionRow.RowType.YouThinkYouCanHide
				} ); // can hide
			}

			// Can Go to a dungeon
			if ( RandomHelper.RandResult( 50 ) )
			{
				// Integer Random.Range excludes the upper bound, so this adds 1 to 3 dungeon rows.
				int dungeonCount = UnityEngine.Random.Range( 1, 4 );
				for ( int iCd = 0; iCd < dungeonCount; iCd++ )
				{
					listOptionsToShow.Add( new PlayerData.WorldMapActionOption() {
                        rowType = ScriptWorldMapActionRow.RowType.YouSeeADungeon
					} );
				}
			}

			// Can Pick Up Items
			if ( RandomHelper.RandResult( 20 ) )
			{
				int totalToSpawn = 1;
                // The quantity is 3 if the first roll passes, otherwise 2 if the second passes,
                // and otherwise stays 1.
                if ( RandomHelper.RandResult( 15 ) ) // can search more quantity
                {
                    totalToSpawn = 3;
                }
                else if ( RandomHelper.RandResult( 25 ) ) // can search more quantity
                {
                    totalToSpawn = 2;
                }

				listOptionsToShow.Add( new PlayerData.WorldMapActionOption() {
                    rowType = ScriptWorldMapActionRow.RowType.YouSeeAPileOfRubble,
					param_int = totalToSpawn
				} );
			}

			// Can Fight with People
			if ( RandomHelper.RandResult( 30 ) )
			{
				// With the exclusive upper bound this is always 1, so the loop adds one people
				// row.
				int encounterCount = UnityEngine.Random.Range( 1, 2 );
				for ( int iCd = 0; iCd < encounterCount; iCd++ )
				{
					int amountToSpawnPeople = 0;
					// Group size is 3 to 5 on the first roll, otherwise 2 on the second roll,
					// otherwise 1.
					if ( RandomHelper.RandResult( 10 ) )
					{
						amountToSpawnPeople = UnityEngine.Random.Range( 3, 6 );
					}
					else if ( RandomHelper.RandResult( 20 ) )
					{
						amountToSpawnPeople = 2;
					}
					else
					{
						amountToSpawnPeople = 1;
					}
					string encounterString = "GangLeader_Encounter_1";

					listOptionsToShow.Add( new PlayerData.WorldMapActionOption() {
                        rowType = ScriptWorldMapActionRow.RowType.YouSeePeople,
						param_int = amountToSpawnPeople,
						param_str = encounterString
					} );
				}
			}

			// Can Eat Food
			if ( RandomHelper.RandResult( 15 ) )
			{
				listOptionsToShow.Add( new PlayerData.WorldMapActionOption() {
                    rowType = ScriptWorldMapActionRow.RowType.YouSeeFood
				} );
			}

			// Can Rest SAFE
			if ( RandomHelper.RandResult( 20 ) )
			{
				listOptionsToShow.Add( new PlayerData.WorldMapActionOption() {
                    rowType = ScriptWorldMapActionRow.RowType.YouSeeAPlaceYouCanRestAt
				} );
			}

			// The theme is cast from an integer in 1 to values.Length - 1, so the enum value for
			// integer 0 is never picked. Each tile also gets its own decoration seed from 0 to
			// 10000.
			PlayerData.WorldMapTileSerializableData wmTd = new PlayerData.WorldMapTileSerializableData() {
				layoutID = chosenZL.unique_id,
				listCacheValuesAtPoses = new SerializableDictionary<PlayerData.VPos, List<string>>(), // init listCacheValuesAtPoses
				listIntSeeds = listIntSeeds,
				themeToLoad = (TileScript.Theme)UnityEngine.Random.Range( 1, values.Length ),
				seedForAddorn = UnityEngine.Random.Range( 0, 10001 ),
				listOptionsToShow = listOptionsToShow
			};

            // Keys use the same +500 offset as the start position; two nodes with the same
            // position would make Add throw.
            DataManager.playerData.dicWorldMapTiles.Add(new PlayerData.VPos(500 + px, 500 + py), wmTd); // add random layout
		}

		// Tick counters are reset to the balancing constants before the save below, so the saved
		// game holds them.
		DataManager.playerData.checkFoodTicks = GBalancingLibrary.STATS_TICKS_FOR_FOOD;
		DataManager.playerData.checkWaterTicks = GBalancingLibrary.STATS_TICKS_FOR_WATER;
		DataManager.playerData.checkTicks_Temperature = GBalancingLibrary.STATS_TICKS_FOR_TEMPERATURE;
		DataManager.playerData.checkTicks_Rest = GBalancingLibrary.STATS_TICKS_FOR_REST;
		DataManager.playerData.checkTicks_HP_Hurt = GBalancingLibrary.STATS_TICKS_FOR_HP_HURT;
			
		// SAVE TO DISK ___ !!!!
		DataManager.SavePlayerData();

		// destroy old audio
		Destroy( ScriptPersistentMusic._inst.gameObject );

		// TRANSITION SCREEN
		GameManagerScript.useCustomSpawnPointInBigZone = false;
        // These static flags are set before StartLoadScene so they are in place when the gameplay
        // scene loads; the save above already holds the new player.
        GameManagerScript.bigZoneToLoad = "begin_1";
		GameManagerScript.loadBigZone = true;
		GameManagerScript.loadRandomDungeon = true;
		GameManagerScript.loadRandomDungeon_LayoutIDToLoad = -1;
		ScriptSceneLoaderControl.StartLoadScene( "scene_gameplay" );
	}
}	
