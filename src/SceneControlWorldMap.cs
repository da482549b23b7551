/*
 * Runs the world-map scene: it restores the character's tile position from saved player data,
 * spawns the current map tile, moves the character one tile in the direction given to
 * SetMoveTarget, and drains survival stats on fixed-step timers. A move sets targetPosX/Y and
 * isMoving. FixedUpdate then steps the character toward the target, and one second after the move
 * began it saves the position and reloads the world-map scene, so each move ends with a reload
 * rather than inside this class. The static _inst and vPosSetX/Y let other scripts start moves and
 * save the position before gameplay. The camera follows the character only while it is not moving.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class SceneControlWorldMap : MonoBehaviour
{

	/// <summary>
	/// _inst is the instance constructed last, and other scripts reach the scene through it.
	/// </summary>
	public static SceneControlWorldMap _inst;
	
	public AudioClip soundDiscoverTile;

	public GameObject goWorldMapTiles;
	private Vector3 originalCameraLocalPosition;

	public GameObject goToMove;

	public CalcSysScript calcSys;

	/// <summary>
	/// Tile coordinates of the character's current tile. They are static, so they outlive a scene
	/// reload, and Awake and Start reload them from player data.
	/// </summary>
	public static int vPosSetX = 0;
	public static int vPosSetY = 0;
	/// <summary>
	/// Tile coordinates of the move in progress. ApproachNextWaypoint treats (0,0) as no target and
	/// ends the move.
	/// </summary>
	[HideInInspector] public int targetPosX = 0;
	[HideInInspector] public int targetPosY = 0;
	[HideInInspector] public CardinalDirections directionHeading;
	[HideInInspector] public bool isMoving;

	public AudioSource audioSource_Steps;
	public AudioClip soundStep;

	public GameObject goRootBodyChar;

	public GameObject goDisableActionBar;



	private Timer timerUpdateStatsConsumption = new Timer();
	private Timer timerUpdateFoodConsumption = new Timer();
	private Timer timerUpdateWaterConsumption = new Timer();
	/// <summary>
	/// While this timer is enabled, SetMoveTargetTo refuses to start another move. It only counts
	/// down while the character is standing.
	/// </summary>
	public Timer timerDelayPostMove = new Timer();
	/// <summary>
	/// Fires one second after a move starts, and its expiry saves the position and reloads the
	/// world-map scene.
	/// </summary>
	private Timer timerMoveToNewWorldMapTileAfterStartedMoving = new Timer();


	/// <summary>
	/// Base distance for one fixed step before TimeHelper.ConvertToTimedValue scales it. The
	/// arrival tolerance is twice the scaled value.
	/// </summary>
	private float playerSpeedPerFrame = 0.0025f;
	private Timer timerWalkEffectSpeed = new Timer();


	public SceneControlWorldMap()
	{
		_inst = this;
	}



	private void OnGUI()
	{
		
	}




	private int CalculateCurrentPosX
	{
		get
		{
			return 500 + (int)(goToMove.transform.localPosition.x / 0.461f);

		}
	}

	private int CalculateCurrentPosY
	{
		get
		{
			return 500 + (int)(goToMove.transform.localPosition.z / 0.461f);

		}
	}



	/// <summary>
	/// Saving on quit keeps the stat changes FixedUpdate made since the last save.
	/// </summary>
	private void OnApplicationQuit()
	{
		DataManager.SavePlayerData();
	}


	private void Awake()
	{
		// Static fields survive scene loads, so the service-button table filled by the previous
		// load is emptied first.
		dicButtonsServices.Clear();

		GamePoolableManager.RecycleAll();


		// Gold is read before LoadPlayerData replaces playerData, so the score display starts from
		// the in-memory count rather than the saved one. With no Gold entry it starts at 0.
		int pScore = DataManager.playerData.dicOfItems.ContainsKey("Gold") ? DataManager.playerData.dicOfItems["Gold"] : 0;
		DataManager.LoadPlayerData();
		ScriptGUIWorldMapEyeVisScore.currentScore = pScore;
		GameManagerScript.PrepareStaticGamePoolableUsageAndZonesPerma();
		ScriptGUIWorldMapActionButton.Init();

		// A tile left active by an earlier load is recycled so that Start can spawn a fresh one.
		if (ScriptWorldMapTile.activeMapTile != null)
		{
			ScriptWorldMapTile.activeMapTile.Recycle();
			ScriptWorldMapTile.activeMapTile = null;
		}

		timerWalkEffectSpeed.Reset(0.05f);

		vPosSetX = DataManager.playerData.worldMapPosX;
		vPosSetY = DataManager.playerData.worldMapPosY;

		isMoving = false;

		// Disabled so the first move after the scene loads is not blocked.
		timerDelayPostMove.enabledFlag = false;
	}

	/// <summary>
	/// Starts a move to the given tile unless the post-move delay is still running. It arms both
	/// the delay and the one-second timer that triggers the scene reload.
	/// </summary>
	private void SetMoveTargetTo(int vPosX, int vPosY)
	{
		if (timerDelayPostMove.enabledFlag)
		{
			return;
		}

		targetPosX = vPosX;
		targetPosY = vPosY;
		isMoving = true;
		timerDelayPostMove.Reset(GBalancingLibrary.WORLD_MAP_SECONDS_DELAY_UNTIL_ABLE_TO_MOVE_TO_ANOTHER_TILE);
		timerMoveToNewWorldMapTileAfterStartedMoving.Reset(1f);
	}

	/// <summary>
	/// Converts a tile index to a local offset, with tile 500 at the origin and tiles 0.461 apart.
	/// Tile 502 gives (502 - 500) * 0.461 = 0.922.
	/// </summary>
	public float CalcCharOffsetX(int posX)
	{
		return (posX - 500f) * 0.461f;
	}

	public float CalcCharOffsetY(int posY)
	{
		return (posY - 500f) * 0.461f;
	}

	/// <summary>
	/// Maps a direction to the neighbouring tile: North is y + 1, South is y - 1, East is x + 1 and
	/// West is x - 1. The call is ignored while a move is already in progress.
	/// </summary>
	public void SetMoveTarget(CardinalDirections dir)
	{
		if (isMoving)
		{
			return;
		}


		switch (dir)
		{
			case CardinalDirections.North:
			{
				SetMoveTargetTo(vPosSetX, vPosSetY + 1);
				break;
			}

			case CardinalDirections.East:
			{
				SetMoveTargetTo(vPosSetX + 1, vPosSetY);
				break;
			}

			case CardinalDirections.South:
			{
				SetMoveTargetTo(vPosSetX, vPosSetY - 1);
				break;
			}

			case CardinalDirections.West:
			{
				SetMoveTargetTo(vPosSetX - 1, vPosSetY);
				break;
			}


		}





	}


	// Use this for initialization
	void Start()
	{
		GameManagerScript.LoadLayouts();
		calcSys.RefreshSpritesBasedInDataManagerEquippedItems();

		// The tile is spawned and the camera placed while the tile container is at unit scale. The
		// container is enlarged to 100 only after that.
		goWorldMapTiles.transform.localScale = new Vector3(1, 1, 1);

		// The tile data is looked up with worldMapPosY_StartForAllLevels as the row, but the tile
		// is spawned at worldMapPosY. If the key is missing, the dictionary indexer throws.
		PlayerData.VPos pVPos = new PlayerData.VPos(DataManager.playerData.worldMapPosX, DataManager.playerData.worldMapPosY_StartForAllLevels);
		PlayerData.WorldMapTileSerializableData pSerializData = DataManager.playerData.dicWorldMapTiles[pVPos];
		ScriptWorldMapTile.Spawn(goWorldMapTiles, DataManager.playerData.worldMapPosX, DataManager.playerData.worldMapPosY, pSerializData);
		ScriptWorldMapTownView._inst.RefreshItemDicBasedInCurrentWorldMapTileInForEntityInventoryRoot();

		vPosSetX = DataManager.playerData.worldMapPosX;
		vPosSetY = DataManager.playerData.worldMapPosY;

		goToMove.transform.localPosition = new Vector3(CalcCharOffsetX(vPosSetX), 0, CalcCharOffsetY(vPosSetY));

		// The camera's position at scene start becomes the base that UpdateCameraToPlayer offsets
		// by the character's x and z.
		originalCameraLocalPosition = Camera.main.transform.localPosition;
		UpdateCameraToPlayer();


		goWorldMapTiles.transform.localScale = new Vector3(100, 100, 100);


		// The three consumption timers share one period but are checked independently in
		// FixedUpdate.
		timerUpdateStatsConsumption.Reset(GBalancingLibrary.STATS_CONSUMPTION_TIME_CHECK);
		timerUpdateFoodConsumption.Reset(GBalancingLibrary.STATS_CONSUMPTION_TIME_CHECK);
		timerUpdateWaterConsumption.Reset(GBalancingLibrary.STATS_CONSUMPTION_TIME_CHECK);

		SoundPlayerScript.Spawn_SoundPlayer_AsMusic(SoundHelper.GetAudioClip("music/Factory"), Camera.main.transform.position, 1, true);

		ScriptWorldMapGameActionContainer._inst.RefreshRows();
	}

	// Update is called once per frame
	void LateUpdate()
	{
		// Camera follow pauses for the whole move, because the move ends with a scene reload.
		if (isMoving)
		{
			return;
		}

		UpdateCameraToPlayer();
	}

	private void UpdateCameraToPlayer()
	{
		// The camera keeps its original height, and only x and z track the character.
		Camera.main.transform.localPosition = new Vector3(originalCameraLocalPosition.x + goToMove.transform.localPosition.x,
															originalCameraLocalPosition.y,
															originalCameraLocalPosition.z + goToMove.transform.localPosition.z);
	}

	/// <summary>
	/// Copies the static tile position into player data and saves it, for callers that leave for
	/// gameplay.
	/// </summary>
	public static void SaveStuffBeforeProceedingToGameplay()
	{
		DataManager.playerData.worldMapPosX = vPosSetX;
		DataManager.playerData.worldMapPosY = vPosSetY;
		DataManager.SavePlayerData();
	}

	private void FixedUpdate()
	{
		// In the inventory, town and scavenge views nothing below runs, so stat timers, movement
		// and the death check all pause.
		if (ScriptWorldMapGUIButtonChangeView.worldMapViewActive == ScriptWorldMapGUIButtonChangeView.WorldMapView.Inventory ||
			ScriptWorldMapGUIButtonChangeView.worldMapViewActive == ScriptWorldMapGUIButtonChangeView.WorldMapView.Town ||
			ScriptWorldMapGUIButtonChangeView.worldMapViewActive == ScriptWorldMapGUIButtonChangeView.WorldMapView.Scavenge)
		{
			return;
		}


		// Each stat has its own tick counter. A timer expiry decrements it, and at zero the
		// counter is refilled and the stat changes. With STATS_TICKS_FOR_REST = 3, rest drops on
		// every fourth expiry.
		if (timerUpdateStatsConsumption.Update())
		{
			if (DataManager.playerData.checkTicks_Temperature > 0)
			{
				DataManager.playerData.checkTicks_Temperature--;
			}
			else
			{
				DataManager.playerData.checkTicks_Temperature = GBalancingLibrary.STATS_TICKS_FOR_TEMPERATURE;

				{
					// Temperature rises by 20 per cycle and is capped at 100, so 90 becomes 110
					// and is clamped to 100.
					DataManager.playerData.stat_temperature += 20;
					DataManager.playerData.stat_temperature = Mathf.Clamp(DataManager.playerData.stat_temperature, 0, 100);	
				}
			}

			if (DataManager.playerData.checkTicks_Rest > 0)
			{
				DataManager.playerData.checkTicks_Rest--;
			}
			else
			{
				DataManager.playerData.checkTicks_Rest = GBalancingLibrary.STATS_TICKS_FOR_REST;

				DataManager.playerData.stat_rest -= GBalancingLibrary.STATS_REMOVE_EACH_REST;
				
			}

			if (DataManager.playerData.checkTicks_Stamina > 0)
			{
				DataManager.playerData.checkTicks_Stamina--;
			}
			else
			{
				DataManager.playerData.checkTicks_Stamina = GBalancingLibrary.STATS_TICKS_FOR_STAMINA;

				DataManager.playerData.stat_stamina += GBalancingLibrary.STATS_ADD_EACH_STAMINA;
				DataManager.playerData.stat_stamina = Mathf.Clamp(DataManager.playerData.stat_stamina, 0, 100);	
			}

			// While any of hunger, rest, temperature or thirst is at or below zero, HP loses a
			// share of max HP every STATS_TICKS_FOR_HP_HURT + 1 expiries.
			if ((DataManager.playerData.stat_hunger <= 0) ||
				(DataManager.playerData.stat_rest <= 0) ||
				(DataManager.playerData.stat_temperature <= 0) ||
				(DataManager.playerData.stat_thirst <= 0))
			{
				if (DataManager.playerData.checkTicks_HP_Hurt > 0)
				{
					DataManager.playerData.checkTicks_HP_Hurt--;
				}
				else
				{
					DataManager.playerData.checkTicks_HP_Hurt = GBalancingLibrary.STATS_TICKS_FOR_HP_HURT;

					int pMaxHP = GBalancingLibrary.CalculateMaxHP(DataManager.playerData.playerLinage, DataManager.playerData.dicEquippedItems, true);
					// The loss is truncated. A max HP of 250 with a share of 0.1 loses 25, and a
					// product below 1 loses nothing.
					int pMinusHP = (int)(pMaxHP * GBalancingLibrary.STATS_HP_PARC_TO_LOSE_FROM_MAX_HP_CUZ_OF_STATS);

					DataManager.playerData.hp -= pMinusHP;
					DataManager.playerData.hp = Mathf.Clamp(DataManager.playerData.hp, 0, 100000);
				}
			}
		}



		// Thirst and hunger run on their own timers and use the same counter pattern as the stats
		// above.
		if (timerUpdateWaterConsumption.Update())
		{
			if (DataManager.playerData.checkWaterTicks > 0)
			{
				DataManager.playerData.checkWaterTicks--;
			}
			else
			{
				DataManager.playerData.checkWaterTicks = GBalancingLibrary.STATS_TICKS_FOR_WATER;

				DataManager.playerData.stat_thirst -= GBalancingLibrary.STATS_REMOVE_EACH_WATER;

			}
		}

		if (timerUpdateFoodConsumption.Update())
		{
			if (DataManager.playerData.checkFoodTicks > 0)
			{
				DataManager.playerData.checkFoodTicks--;
			}
			else
			{
				DataManager.playerData.checkFoodTicks = GBalancingLibrary.STATS_TICKS_FOR_FOOD;

				DataManager.playerData.stat_hunger -= GBalancingLibrary.STATS_REMOVE_EACH_FOOD;
				
			}
		}


		if (isMoving)
		{
			ApproachNextWaypoint();

			// Every 0.05 s of movement the walk bob toggles and a quiet step plays. Any step still
			// playing on the source is stopped first.
			if (timerWalkEffectSpeed.Update())
			{
				calcSys.SwitchUpDownWalkingEffect(false);

				if (audioSource_Steps.isPlaying)
				{
					audioSource_Steps.Stop();
				}

				audioSource_Steps.PlayOneShot(soundStep, 0.05f);
			}


			UpdateRootBodyBasedInDirectionHeading();
		}
		else
		{
			// The post-move delay counts down only while the character is standing. When it
			// expires, SetMoveTargetTo accepts moves again.
			if (timerDelayPostMove.enabledFlag)
			{
				if (timerDelayPostMove.Update())
				{
					timerDelayPostMove.enabledFlag = false;
				}
			}

			calcSys.SetMoveGroupUp();
		}


		// One second after the move starts, the trip is committed whether or not the character has
		// reached the target.
		if (isMoving && timerMoveToNewWorldMapTileAfterStartedMoving.enabledFlag)
		{
			if (timerMoveToNewWorldMapTileAfterStartedMoving.Update())
			{
				// Moving to another tile removes the Hidden condition.
				if (ScriptWorldMapConditionsContainer.HasCondition(ScriptWorldMapConditionRow.ConditionType.Hidden))
				{
					ScriptWorldMapConditionsContainer.RemoveCondition(ScriptWorldMapConditionRow.ConditionType.Hidden);
				}
				
				// The saved position takes the chosen target's x before the world-map scene reloads;
				// the row stays, as the map's tiles are read on it and the tiles north of it hold
				// the dungeons' data. Past the map's edge there is no tile, and the character stays.
				if (DataManager.playerData.dicWorldMapTiles.ContainsKey(new PlayerData.VPos(targetPosX, DataManager.playerData.worldMapPosY)))
				{
					DataManager.playerData.worldMapPosX = targetPosX;
				}
				DataManager.SavePlayerData();
				timerMoveToNewWorldMapTileAfterStartedMoving.enabledFlag = false;
				ScriptSceneLoaderControl.StartLoadScene_For3DWorldMap("scene_world_map_old");
			}
		}


		CheckIftimeToDie();
	}

	/// <summary>
	/// Game over needs both a survival stat at or below zero and HP at or below zero. HP at zero
	/// with all four stats positive does not trigger it here.
	/// </summary>
	private void CheckIftimeToDie()
	{
		if ((DataManager.playerData.stat_hunger <= 0) ||
			(DataManager.playerData.stat_rest <= 0) ||
			(DataManager.playerData.stat_temperature <= 0) ||
			(DataManager.playerData.stat_thirst <= 0))
		{
			if (DataManager.playerData.hp <= 0)
			{

				SceneManager.LoadScene("scene_gameover");
			}
		}
	}



	public static ScriptWorldMapTile CurrentWorldMapTileIn
	{
		get
		{
			return ScriptWorldMapTile.activeMapTile;
		}
	}


	/// <summary>
	/// Turns the body model to face the heading: East is yaw 0, South is 90, West is 180 and North
	/// is 270.
	/// </summary>
	private void UpdateRootBodyBasedInDirectionHeading()
	{
		switch (directionHeading)
		{
			case CardinalDirections.North:
				{
					goRootBodyChar.transform.localEulerAngles = new Vector3(0, 270, 0);
					break;
				}

			case CardinalDirections.East:
				{
					goRootBodyChar.transform.localEulerAngles = new Vector3(0, 0, 0);
					break;
				}

			case CardinalDirections.South:
				{
					goRootBodyChar.transform.localEulerAngles = new Vector3(0, 90, 0);
					break;
				}

			case CardinalDirections.West:
				{
					goRootBodyChar.transform.localEulerAngles = new Vector3(0, 180, 0);
					break;
				}
		}

	}


	/// <summary>
	/// Moves the character one step toward the target tile. The step length comes from
	/// TimeHelper.ConvertToTimedValue of the base speed, and the heading is taken from the position
	/// before the step.
	/// </summary>
	private void ApproachNextWaypoint()
	{
		if (targetPosX == 0 && targetPosY == 0)
		{
			isMoving = false;
			return;
		}

		float xTarget = CalcCharOffsetX(targetPosX);
		float yTarget = CalcCharOffsetY(targetPosY);

		Vector2 currentPos = new Vector2(goToMove.transform.localPosition.x, goToMove.transform.localPosition.z);
		Vector2 targetPos = new Vector2(xTarget, yTarget);

		float dist = Vector2.Distance(currentPos, targetPos);


		// Within two step lengths of the target, the character stops advancing but isMoving stays
		// set. It waits in place until the one-second timer reloads the scene.
		if (Mathf.Abs(dist) <= TimeHelper.ConvertToTimedValue(playerSpeedPerFrame * 2.0f))
		{

			return;
		}


		Vector2 v = targetPos - currentPos;
		v.Normalize();

		v = v * TimeHelper.ConvertToTimedValue(playerSpeedPerFrame);

		goToMove.transform.localPosition = new Vector3(goToMove.transform.localPosition.x + v.x, 0, goToMove.transform.localPosition.z + v.y);

		directionHeading = VectorHelper.CalculateDirection(currentPos, targetPos);

		isMoving = true;
		// Action buttons are disabled again on every step of the move.
		ScriptGUIWorldMapActionButton.DisableAll();
	}

	/// <summary>
	/// Static, so entries outlive scene loads, which is why Awake clears it.
	/// </summary>
	public static Dictionary<ScriptWorldMapInvSlotButton.Type, ScriptWorldMapInvSlotButton> dicButtonsServices = new Dictionary<ScriptWorldMapInvSlotButton.Type, ScriptWorldMapInvSlotButton>();

}
