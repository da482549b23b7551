/*
 * Shows a row of turn dots for the main player, using one child root for each possible turn count
 * from 1 to 6. Start looks up each root and its dot renderers by name. Update picks the root for
 * the current turn count and shows or hides it depending on whose turn it is and how many enemies
 * are on screen. It then colours each dot green or red from the turns left in the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptTopTurnsBar : MonoBehaviour
{
	int qtyturns_cache_for_sprites = 0;
	const int MAX_QTY_TURNS = 6;

	Dictionary<int, Transform> dicParentTransforms = new Dictionary<int, Transform>();
	Dictionary<string, SpriteRenderer> dicSpriteRenderers = new Dictionary<string, SpriteRenderer>();

	private void Start ()
	{
		dicParentTransforms.Clear();
		dicSpriteRenderers.Clear();

		for (int i = 1; i <= MAX_QTY_TURNS; ++i)
		{
			Transform turnsRoot = this.transform.Find("root_tps_of_" + i);
			dicParentTransforms.Add(i, turnsRoot);

			for (int x = 1; x <= i; x++)
			{
				// Keys look like 3_sprTurnPoint_2, giving 21 renderers across the six roots.
				dicSpriteRenderers.Add(i + "_sprTurnPoint_" + x, turnsRoot.Find("sprTurnPoint_" + x).GetComponent<SpriteRenderer>());
			}
		}
	}

	void SetAllRootsInactive()
	{
		foreach (KeyValuePair<int, Transform> pair in this.dicParentTransforms)
		{
			pair.Value.gameObject.SetActive(false);
		}
	}

	private void Update ()
	{
		PlayerScript mainPlayer = GameManagerScript._inst._MainPlayer;

		int qtyturns = GBalancingLibrary.CalculateQtyOfTurns(mainPlayer);
		int qtyturnsinpool = TurnsManagerScript.GetQtyOfTurnsPlayerHasInPool(mainPlayer);

		// When the turn count changes, every root is hidden so that only the new count's root can
		// show.
		if (qtyturns != qtyturns_cache_for_sprites)
		{
			qtyturns_cache_for_sprites = qtyturns;
			SetAllRootsInactive();
		}

		if (qtyturns == 0)
		{
			return;
		}

		// The count must be between 1 and MAX_QTY_TURNS here, because only roots 1 to 6 are
		// registered and any other key throws.
		Transform tpointsToActOn = dicParentTransforms[qtyturns];

		if (TurnsManagerScript.IsItsTurn(mainPlayer) && !tpointsToActOn.gameObject.activeSelf && ScreenManager.listEnemiesInScreen.Count > 1)
		{
			tpointsToActOn.gameObject.SetActive(true);
		}
		else if (!TurnsManagerScript.IsItsTurn(mainPlayer) && tpointsToActOn.gameObject.activeSelf
			&& mainPlayer.qtyOfPlayersOnScreenWhenActionScheduled == 1 || ScreenManager.listEnemiesInScreen.Count == 1)
		{
			tpointsToActOn.gameObject.SetActive(false);
		}

		for (int i = 1; i <= qtyturns; i++)
		{
			SpriteRenderer dot = dicSpriteRenderers[string.Format("{0}_sprTurnPoint_{1}", qtyturns, qtyturns - (i - 1))];

			// Dot numbers run from qtyturns down to 1, and a dot is green when its number is at
			// most the pooled turns; e.g. 4 turns with 2 in the pool gives dots 1 and 2 green, 3
			// and 4 red.
			bool greenPoint = (qtyturns) - (i - 1) <= qtyturnsinpool;
			dot.sprite = TextureHelper.GetSprite("tex_gui_1", greenPoint ? "spr_bolita_green" : "spr_bolita_red");
		}
	}
}
