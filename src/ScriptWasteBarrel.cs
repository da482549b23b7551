/*
 * Damages players standing on a waste barrel or waste floor. Entering the trigger adds a
 * non-interaction player to the target list and hits it at once, and leaving removes it. Update
 * then hits every listed target each time the timer fires, dropping targets whose object has
 * become inactive. SpawnBarrel blocks its tile; SpawnWasteFloor does not.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ScriptWasteBarrel : MonoBehaviour {
	
	List<PlayerScript> listPlayersToAffect = new List<PlayerScript>();
	Timer timerAffectTargets = new Timer();

	// init a waste barrel
	public void Init(int vPosX, int vPosY, bool blocksWalkable)
	{
		// if it blocks movement, set it as non walkable
		if (blocksWalkable)
        {
            TileManagerScript.SetVPOSAsNonWalkable(vPosX, vPosY);
        }
		Vector2 position = TileManagerScript.ConvertVirtualPosToWorldSpace(vPosX, vPosY);
		this.transform.position = new Vector3(position.x, position.y, -4f);

		// Clearing the list and re-arming the timer here means each Init starts with no targets
		// and a full interval, even if this object was set up before.
		this.listPlayersToAffect.Clear();
		this.timerAffectTargets.Reset(GBalancingLibrary.WASTEBARREL_AFFECT_INTERVAL_SECS);
	}

	private void Update () {

		if (!timerAffectTargets.Update()) { return; }

		// Walks backwards so that RemoveAt does not shift entries still to be visited.
		for (int i = this.listPlayersToAffect.Count-1; i >= 0; i--)
		{
			PlayerScript target = this.listPlayersToAffect[i];

			#region REMOVE FROM LIST IF NOT ACTIVE

			if (!target.gameObject.activeSelf)
			{
				this.listPlayersToAffect.RemoveAt(i);
				continue;
			}

			#endregion

			DamageChar(target);
		}
	}

	void DamageChar(PlayerScript target)
	{
		// Each hit deals 1 damage, both on entry and on every interval afterwards.
		int DAMAGE_VALUE = 1;

		target.Hit(
			DAMAGE_VALUE,
			GAttackType.None,
			false,
            PlayerScript.AggroChannel.None,
			this.gameObject.transform.position,
			false,
			WeaponAttackMode.Single,
			false,
			CrippleType.None,
			ColorHelper.HexToColor("00FF0CFF"),
			Color.black,
			false);

		// Only the main player gets the screen overlay; other players just take the hit.
		if (target.isMainPlayer)
		{
            ScreenManager._inst.StartRadDamageOverlay();
		}
	}

	public static ScriptWasteBarrel SpawnBarrel(int vPosX, int vPosY)
	{
		GameObject goInst = GamePoolableManager.GetPrefabInst(GamePoolableObjects.WasteBarrel);
		ScriptWasteBarrel script = goInst.GetComponent<ScriptWasteBarrel>();
		script.Init(vPosX, vPosY, true);
		
		return script;
	}

	public static ScriptWasteBarrel SpawnWasteFloor(int vPosX, int vPosY)
	{
		GameObject goInst = GamePoolableManager.GetPrefabInst(GamePoolableObjects.WasteFloor);
		ScriptWasteBarrel script = goInst.GetComponent<ScriptWasteBarrel>();
		script.Init(vPosX, vPosY, false);
		
		return script;
	}

	#region COLLIDER TRIGGERS
	
	void OnTriggerEnter2D(Collider2D other)
	{
        if (other.gameObject.GetComponent<PlayerScript>() != null)
        {
	        PlayerScript target = other.gameObject.GetComponent<PlayerScript>();

	        if (!target.isInteraction)
	        {
	            // Stops a player already in the list from being added again or taking a second
	            // entry hit.
	            if (!listPlayersToAffect.Contains(target))
	            {
	                listPlayersToAffect.Add(target);

	                #region AFFECT TARGET ON GET IN

	                DamageChar(target);

	                #endregion
	            }
	        }
        }
    }
    
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.GetComponent<PlayerScript>() != null)
        {
	        PlayerScript target = other.gameObject.GetComponent<PlayerScript>();
	        
	        if (!target.isInteraction)
	        {
	            // Interaction players were never added on entry, so they are skipped here as well.
	            if (listPlayersToAffect.Contains(target))
	            {
	                listPlayersToAffect.Remove(target);
	            }
	        }
	    }
    }

	#endregion
}
