/*
 * Handles the town view of the world map. Enabling it moves transMonedasGUI, makes its own item
 * viewer the active one, copies the current tile's random items into the entity inventory root,
 * refreshes that inventory and subscribes the close control; disabling unsubscribes and moves
 * transMonedasGUI back. Static helpers reach the instance through _inst to show notices and timed
 * overlay text.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptWorldMapTownView : MonoBehaviour {

	public static ScriptWorldMapTownView _inst;

	public ScriptWorldMapOverlayCooldownedText overlayCooldowned;
	public ScriptMouseDownDel delMouseCloseTown;
	public Transform transMonedasGUI;
	public ScriptWorldMapViewItemStats viewerInst;
	public ScriptWorldMapInventoryRoot rootEntityInventory;

	public ScriptWorldMapNotice notice;

	void Start () {
		
	}

	void Update () {
		
	}

	public ScriptWorldMapTownView() 
	{	
		// Static helpers below depend on this being set before they are called.
		_inst = this;
	}

	public void RefreshItemDicBasedInCurrentWorldMapTileInForEntityInventoryRoot() 
	{
		ScriptWorldMapTile worldMapTile = SceneControlWorldMap.CurrentWorldMapTileIn;
		// Cleared first so items from a previously visited tile do not remain.
		rootEntityInventory.customDicItems.Clear();

		if (worldMapTile.dicRandItems.Count > 0) {
			foreach(KeyValuePair<string, int> pair in worldMapTile.dicRandItems) {
				rootEntityInventory.customDicItems.Add(pair.Key, pair.Value);
			}
		}
	}

	void OnCloseButtonView() 
	{
		// Closing the town acts as a press on the Fight view button.
		ScriptWorldMapGUIButtonChangeView.dicAllButtons[ScriptWorldMapGUIButtonChangeView.WorldMapView.Fight].
			OnMouseDown(true);
	}

	void OnDisable() 
	{
		delMouseCloseTown.onMouseDownCicDel -= OnCloseButtonView;

		transMonedasGUI.localPosition = new Vector3(4.31f,5.55f,0);
	}

	void OnEnable() 
	{
		transMonedasGUI.localPosition = new Vector3(-3.98f,5.55f,0);
		ScriptWorldMapViewItemStats._instActive = viewerInst;

		RefreshItemDicBasedInCurrentWorldMapTileInForEntityInventoryRoot();

		// Calls OnDisable then OnEnable directly, as if the inventory were toggled, so it runs
		// again against the refreshed dictionary.
		ScriptWorldMapInventoryRoot._instEntityItems.OnDisable();
		ScriptWorldMapInventoryRoot._instEntityItems.OnEnable();

		// Paired with the removal in OnDisable, so the handler stays registered once per enabled
		// period.
		delMouseCloseTown.onMouseDownCicDel += OnCloseButtonView;
	}

	#region public static
	public static void ShowNotice(string title, string content) 
	{
		_inst.notice.Show(title, content);
	}

	public static void ShowOverlayCooldownedText(string text, float duration) 
	{
		// Deactivating first makes the following SetActive(true) a fresh activation even while the
		// overlay is already showing.
		if(_inst.overlayCooldowned.gameObject.activeSelf) {
			_inst.overlayCooldowned.gameObject.SetActive(false);
		}

		_inst.overlayCooldowned.duration = duration;
		_inst.overlayCooldowned.textToShow = text;
		_inst.overlayCooldowned.gameObject.SetActive(true);
	}

	#endregion
}
