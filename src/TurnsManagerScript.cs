/*
 * Runs a turn order for the characters in ScreenManager.listEnemiesInScreen and the pooled
 * TurnAction records they act through. AdvanceTurn fills listPlayerPoolTurns with one entry per
 * turn each eligible character gets, then sorts it so that the last entry is the character in
 * turn. ScheduleGetTurn queues a TurnAction as pending. LateUpdate then promotes pending actions
 * to ongoing, calls NotifyTurnStart on their owners, drops pool entries for characters that are
 * off screen or inactive, and calls AdvanceTurn once the pool is empty. The Finish methods take
 * actions out of both lists, recycle them and consume pool entries. All of this state is static,
 * so only one set of turns exists, and ReinstantiateStaticsClearAll must run before any of it is
 * used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooled record of one action: who owns it, what it is and which phase it is in. Init sets all six
/// fields, so a recycled instance carries nothing over from its previous use.
/// </summary>
public class TurnAction
{
	public IActionOwner owner;

	public byte statusCode;

	public byte dominance;

	public ActionPhase actionPhase;

	public ActionName actionName;

	public bool blocksPlayerInput;

	public TurnAction()
	{
	}

	public void Init(IActionOwner owner, byte statusCode, byte dominance, ActionName actionName)
	{
		this.owner = owner;
		// Phase starts at None; SetStartPhase, SetOnGoingPhase and SetEndPhase move it on, and
		// nothing here enforces their order.
		this.actionPhase = ActionPhase.None;
		this.actionName = actionName;
		this.statusCode = statusCode;
		this.dominance = dominance;
		this.blocksPlayerInput = false;
	}

	public void SetStartPhase()
	{
		this.actionPhase = ActionPhase.Starting;
	}

	public void SetOnGoingPhase()
	{
		this.actionPhase = ActionPhase.OnGoing;
	}

	public void SetEndPhase()
	{
		this.actionPhase = ActionPhase.Ending;
	}
}

public class TurnsManagerScript : MonoBehaviour
{
	/// <summary>
	/// ScheduleGetTurn draws instances from here, and LateUpdate and the Finish methods return
	/// them.
	/// </summary>
	private static PoolableObject<TurnAction> poolTurnAction;

	/// <summary>
	/// State for the switch in LateUpdate; ReinstantiateStaticsClearAll does not reset it.
	/// </summary>
	public static TurnsExecutionPhase turnsPhase = TurnsExecutionPhase.WaitingToStart;

	/// <summary>
	/// Actions whose owner has already received NotifyTurnStart.
	/// </summary>
	private static List<TurnAction> listOnGoingTurnActions;

	/// <summary>
	/// Actions queued by ScheduleGetTurn and not yet started; each LateUpdate that runs the OnGoing
	/// case empties it.
	/// </summary>
	private static List<TurnAction> listPendingTurnActions;

	/// <summary>
	/// Incremented once per AdvanceTurn call.
	/// </summary>
	public static int globalTurnNumber;

	/// <summary>
	/// Incremented once per call of each Finish method, whether or not that call removed anything.
	/// </summary>
	public static int globalTurnActionNumber;

	/// <summary>
	/// One entry per turn a character holds this round, repeated when it holds several; the last
	/// entry is the character in turn.
	/// </summary>
	public static List<PlayerScript> listPlayerPoolTurns;

	public TurnsManagerScript()
	{
	}

	public static int GetQtyOfAllActions()
	{
		return TurnsManagerScript.listOnGoingTurnActions.Count + TurnsManagerScript.listPendingTurnActions.Count;
	}

	public static int GetActiveTurnActions()
	{
		return TurnsManagerScript.listOnGoingTurnActions.Count;
	}

	/// <summary>
	/// Returns the last pool entry, or null for an empty pool; IsItsTurn compares against this, so
	/// IsItsTurn(null) is true on an empty pool.
	/// </summary>
	public static PlayerScript GetInTurnPlayer()
	{
		if (TurnsManagerScript.listPlayerPoolTurns.Count == 0)
		{
			return null;
		}
		return TurnsManagerScript.listPlayerPoolTurns[TurnsManagerScript.listPlayerPoolTurns.Count - 1];
	}

	/// <summary>
	/// Until this runs the pool and lists are null, so Start, the counters and the scheduling calls
	/// would throw NullReferenceException.
	/// </summary>
	public static void ReinstantiateStaticsClearAll()
	{
		TurnsManagerScript.poolTurnAction = new PoolableObject<TurnAction>(100);
		TurnsManagerScript.listOnGoingTurnActions = new List<TurnAction>();
		TurnsManagerScript.listPendingTurnActions = new List<TurnAction>();
		TurnsManagerScript.listPlayerPoolTurns = new List<PlayerScript>();
	}

	private void Start()
	{
		TurnsManagerScript.listPendingTurnActions.Clear();
		TurnsManagerScript.listOnGoingTurnActions.Clear();
	}

	/// <summary>
	/// Counts every pool entry equal to player, e.g. pool [A, B, A] gives 2 for A and 0 for an
	/// absent player.
	/// </summary>
	public static int GetQtyOfTurnsPlayerHasInPool(PlayerScript player)
	{
		int count = 0;
		if (TurnsManagerScript.listPlayerPoolTurns.Count == 0)
		{
			return 0;
		}
		for (int i = TurnsManagerScript.listPlayerPoolTurns.Count - 1; i >= 0; i--)
		{
			if (player == TurnsManagerScript.listPlayerPoolTurns[i])
			{
				count++;
			}
		}
		return count;
	}

	public static void AdvanceTurn()
	{
		TurnsManagerScript.globalTurnNumber++;
		// Turns are handed out only once the pool is empty; a non-empty pool throws.
		if (TurnsManagerScript.listPlayerPoolTurns.Count > 0)
		{
			throw new Exception("Why would you advance turn if it wasn't the time to do so?");
		}
		foreach (PlayerScript playerScript in ScreenManager.listEnemiesInScreen)
		{
			// A crippled character alternates between rounds. With the switch false, the switch is
			// set and the character gets its turns; on the next call the switch is true, so it is
			// cleared and the character gets none. The switch toggles even for characters that
			// would not join the pool.
			if (playerScript.is_cripple_legs)
			{
				if (playerScript.crippleTurnPassSwitch)
				{
					playerScript.crippleTurnPassSwitch = false;
					if (playerScript.isMainPlayer)
					{
						ScriptGameLog.Log("You lost 1 turn due to being in crippled leg state...");
					}
					else
					{
						ScriptGameLog.Log("An enemy lost 1 turn due to being in crippled leg state...");
					}
					continue;
				}
				playerScript.crippleTurnPassSwitch = true;
			}
			// Only the main player and characters with aggro join the pool, each added as many
			// times as CalculateQtyOfTurns returns; a result of 0 or less adds nothing.
			if (playerScript.isMainPlayer || playerScript.hasAggro)
			{
				int qtyOfTurns = GBalancingLibrary.CalculateQtyOfTurns(playerScript);
				for (int i = 0; i < qtyOfTurns; i++)
				{
					TurnsManagerScript.listPlayerPoolTurns.Add(playerScript);
				}
			}
		}
		// Sort is descending: the pool is consumed from the end, so the entry that compares lowest
		// acts first. Weights 4, 2 and 1 sum sign-valued CompareTo results, so AGI outweighs the
		// main-player flag and the flag outweighs the instance ID, and distinct characters never
		// compare equal: the highest AGI acts first, then the main player, then the lower ID;
		// e.g. AGI x>y (-4), x main and y not (-2), ID x>y (+1) gives -5, negated to +5, placing
		// x later and so acting earlier.
		TurnsManagerScript.listPlayerPoolTurns.Sort((PlayerScript x, PlayerScript y) => -1 * (1 * x.gameObject.GetInstanceID().CompareTo(y.gameObject.GetInstanceID()) + 2 * ((!x.isMainPlayer) ? 2 : 1).CompareTo((!y.isMainPlayer) ? 2 : 1) + 4 * y.GetTotalOfAttTakingIntoAccountItemsAndBaseStats(GAttribute.AGI).CompareTo(x.GetTotalOfAttTakingIntoAccountItemsAndBaseStats(GAttribute.AGI))));
	}

	/// <summary>
	/// Order matters: the main player's entry is dropped while it is still in turn, then all
	/// actions and the rest of the pool are cleared, so AdvanceTurn finds an empty pool and does
	/// not throw.
	/// </summary>
	public static void FinishAllTurnsAndAdvance()
	{
		TurnsManagerScript.ForceFinishTurn(GameManagerScript._inst._MainPlayer);
		TurnsManagerScript.FinishAnyActionTurnOnGoingOrPendingOfAllPlayers();
		TurnsManagerScript.AdvanceTurn();
	}

	public static void ForceFinishTurn(PlayerScript player)
	{
		PlayerScript inTurnPlayer = TurnsManagerScript.GetInTurnPlayer();
		// A null player passes this check; otherwise only the in-turn player may be finished.
		// List.Remove drops that player's first pool entry, which is one turn out of several if it
		// holds more.
		if (player != null && player != inTurnPlayer)
		{
			throw new Exception("Fatal error, next player to do an action must be the one next in stack...");
		}
		TurnsManagerScript.listPlayerPoolTurns.Remove(player);
	}

	public static bool IsItsTurn(PlayerScript player)
	{
		return player == TurnsManagerScript.GetInTurnPlayer();
	}

	private void LateUpdate()
	{
		// Idle and Paused do nothing here, but the pool handling below still runs every frame,
		// whatever the phase.
		switch (TurnsManagerScript.turnsPhase)
		{
		case TurnsExecutionPhase.Idle:
			break;
		case TurnsExecutionPhase.Paused:
			break;
		case TurnsExecutionPhase.OnGoing:
			if (TurnsManagerScript.listPendingTurnActions.Count == 0)
			{
				TurnsManagerScript.turnsPhase = TurnsExecutionPhase.WaitingToStart;
			}
			// Pending actions are promoted to ongoing and started in queue order; an ownerless
			// action is recycled instead and never enters the ongoing list.
			for (int i = 0; i < TurnsManagerScript.listPendingTurnActions.Count; i++)
			{
				TurnAction turnAction = TurnsManagerScript.listPendingTurnActions[i];
				if (turnAction.owner != null)
				{
					TurnsManagerScript.listOnGoingTurnActions.Add(turnAction);
					turnAction.owner.NotifyTurnStart(turnAction);
				}
				else
				{
					TurnsManagerScript.poolTurnAction.Recycle(turnAction);
				}
			}
			TurnsManagerScript.listPendingTurnActions.Clear();
			break;
		case TurnsExecutionPhase.WaitingToStart:
			// A pending action only moves the phase to OnGoing; the action itself is started on
			// the next LateUpdate.
			if (TurnsManagerScript.listPendingTurnActions.Count > 0)
			{
				TurnsManagerScript.turnsPhase = TurnsExecutionPhase.OnGoing;
			}
			break;
		}
		// Pool handling waits only while there are both ongoing and pending actions. The OnGoing
		// case leaves pending empty, so it never returns here.
		if (TurnsManagerScript.listOnGoingTurnActions.Count > 0 && TurnsManagerScript.listPendingTurnActions.Count > 0)
		{
			return;
		}
		for (;;)
		{
			// An empty pool starts a new round; the new in-turn player is checked on the next
			// frame.
			if (TurnsManagerScript.listPlayerPoolTurns.Count == 0)
			{
				TurnsManagerScript.AdvanceTurn();
				break;
			}
			PlayerScript inTurnPlayer = TurnsManagerScript.GetInTurnPlayer();
			inTurnPlayer.CheckIfIsInsideCameraScreen();
			// The in-turn character keeps its turn only if it is listed on screen and its
			// GameObject is active. Otherwise one of its entries is dropped and the new top entry
			// is tested, e.g. pool [A, B] with B off screen leaves [A] and then tests A.
			if (ScreenManager.listEnemiesInScreen.Contains(inTurnPlayer) && inTurnPlayer.gameObject.activeSelf)
			{
				break;
			}
			TurnsManagerScript.listPlayerPoolTurns.Remove(inTurnPlayer);
			// If the removal empties the pool, the loop stops without calling AdvanceTurn; the
			// next frame calls it.
			if (TurnsManagerScript.listPlayerPoolTurns.Count <= 0)
			{
				break;
			}
		}
	}

	public static TurnAction ScheduleGetTurn(PlayerScript playerScript)
	{
		// Only one action may exist at a time: any pending or ongoing action makes this throw.
		if (TurnsManagerScript.GetQtyOfAllActions() > 0)
		{
			throw new Exception("Errrxx");
		}
		if (TurnsManagerScript.GetQtyOfAllActions() > 0)
		{
			throw new Exception("No deberia pedir un turno si hay alguno activo...");
		}
		playerScript.qtyOfPlayersOnScreenWhenActionScheduled = ScreenManager.listEnemiesInScreen.Count;
		// The instance is not initialised here. The caller must Init it with an owner before the
		// next promotion, because a pending action with a null owner is recycled instead of
		// started.
		TurnAction inst = TurnsManagerScript.poolTurnAction.GetInst();
		TurnsManagerScript.listPendingTurnActions.Add(inst);
		return inst;
	}

	public static void RemoveTurnsIfAny(PlayerScript player)
	{
		// Walks backwards so that RemoveAt does not shift entries not yet visited. Every turn the
		// player holds is removed, then its actions are finished.
		for (int i = TurnsManagerScript.listPlayerPoolTurns.Count - 1; i >= 0; i--)
		{
			if (TurnsManagerScript.listPlayerPoolTurns[i] == player)
			{
				TurnsManagerScript.listPlayerPoolTurns.RemoveAt(i);
			}
		}
		TurnsManagerScript.FinishAnyActionTurnOnGoingOrPending(player);
	}

	public static void FinishActionTurn(TurnAction turnAction, int turnsToConsume)
	{
		TurnsManagerScript.globalTurnActionNumber++;
		if (TurnsManagerScript.listPendingTurnActions.Contains(turnAction))
		{
			TurnsManagerScript.listPendingTurnActions.Remove(turnAction);
		}
		if (TurnsManagerScript.listOnGoingTurnActions.Contains(turnAction))
		{
			TurnsManagerScript.listOnGoingTurnActions.Remove(turnAction);
		}
		// Consumes up to turnsToConsume of the owner's pool entries. Remove on an absent entry
		// does nothing, so extra counts are harmless, and 0 leaves the turns intact; e.g. 3
		// entries with turnsToConsume 2 leaves 1.
		for (int i = 0; i < turnsToConsume; i++)
		{
			TurnsManagerScript.listPlayerPoolTurns.Remove(turnAction.owner.GetOwner());
		}
		// Name and owner are cleared before recycling, so a pooled instance keeps no reference to
		// its last owner.
		turnAction.actionName = ActionName.None;
		turnAction.owner = null;
		TurnsManagerScript.poolTurnAction.Recycle(turnAction);
	}

	public static void FinishAnyActionTurnOnGoingOrPending(PlayerScript playerScript)
	{
		TurnsManagerScript.globalTurnActionNumber++;
		if (playerScript.currentTurnAction != null)
		{
			// The current action leaves both lists before its owner is nulled; left in a list with
			// a null owner, it would make the scans below throw on owner.GetOwner().
			if (TurnsManagerScript.listPendingTurnActions.Contains(playerScript.currentTurnAction))
			{
				TurnsManagerScript.listPendingTurnActions.Remove(playerScript.currentTurnAction);
			}
			if (TurnsManagerScript.listOnGoingTurnActions.Contains(playerScript.currentTurnAction))
			{
				TurnsManagerScript.listOnGoingTurnActions.Remove(playerScript.currentTurnAction);
			}
			playerScript.currentTurnAction.actionName = ActionName.None;
			playerScript.currentTurnAction.owner = null;
			TurnsManagerScript.poolTurnAction.Recycle(playerScript.currentTurnAction);
			playerScript.currentTurnAction = null;
		}
		// Any other actions of this player are removed from both lists but not recycled.
		for (int i = TurnsManagerScript.listPendingTurnActions.Count - 1; i >= 0; i--)
		{
			if (TurnsManagerScript.listPendingTurnActions[i].owner.GetOwner() == playerScript)
			{
				TurnsManagerScript.listPendingTurnActions.RemoveAt(i);
			}
		}
		for (int j = TurnsManagerScript.listOnGoingTurnActions.Count - 1; j >= 0; j--)
		{
			if (TurnsManagerScript.listOnGoingTurnActions[j].owner.GetOwner() == playerScript)
			{
				TurnsManagerScript.listOnGoingTurnActions.RemoveAt(j);
			}
		}
	}

	public static void FinishAnyActionTurnOnGoingOrPendingOfAllPlayers()
	{
		TurnsManagerScript.globalTurnActionNumber++;
		// Pending actions are dropped without being recycled.
		for (int i = TurnsManagerScript.listPendingTurnActions.Count - 1; i >= 0; i--)
		{
			TurnsManagerScript.listPendingTurnActions.RemoveAt(i);
		}
		for (int j = TurnsManagerScript.listOnGoingTurnActions.Count - 1; j >= 0; j--)
		{
			TurnAction turnAction = TurnsManagerScript.listOnGoingTurnActions[j];
			PlayerScript owner = turnAction.owner.GetOwner();
			// The owner's current action is recycled and let go; every ongoing action is removed.
			if (owner.currentTurnAction != null)
			{
				owner.currentTurnAction.actionName = ActionName.None;
				owner.currentTurnAction.owner = null;
				TurnsManagerScript.poolTurnAction.Recycle(owner.currentTurnAction);
				owner.currentTurnAction = null;
			}
			TurnsManagerScript.listOnGoingTurnActions.RemoveAt(j);
		}
		// Emptying the pool lets a following AdvanceTurn run without throwing.
		TurnsManagerScript.listPlayerPoolTurns.Clear();
	}
}
