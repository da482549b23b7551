/*
 * A world-map tab button that switches which set of panels is visible. A click, or a forced call
 * from Awake when initSelected is set, hides every panel and every sibling's selection border,
 * records its view in the static worldMapViewActive, refreshes equipped-item sprites, then turns
 * on the panels its view needs and its own border. Unforced clicks are ignored while the player is
 * moving or when the view is already active. Each button registers itself by view in dicAllButtons
 * in Start, after Awake has cleared it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScriptWorldMapGUIButtonChangeView : MonoBehaviour 
{
	public enum WorldMapView
	{
		None,

		WorldMap,

		Stats,

		Scavenge,

		Fight,

		Town,

		Inventory
	}

	/// <summary>
	/// Unity runs the Awake of objects loaded with the scene before any Start, so the clear happens
	/// before the adds; two buttons with the same view make Add throw.
	/// </summary>
	public static Dictionary<WorldMapView, ScriptWorldMapGUIButtonChangeView> dicAllButtons = new Dictionary<WorldMapView, ScriptWorldMapGUIButtonChangeView>();


	public GameObject goRootGUIDecoration;

	public GameObject goRootWorldNav;

	public GameObject goIcons;

	public GameObject goViewMiniMap;

	public ScriptWorldMapGUIButtonChangeView btnChangeViewMiniMap;

	public ScriptWorldMapGUIButtonChangeView btnChangeViewFight;

	public GameObject goViewStats;

	public GameObject goViewFight;

	public GameObject goViewScavenge;

	public GameObject goViewTown;

	public SpriteRenderer townIconSR;
	
	public SpriteRenderer fightIconSR;
	
	public SpriteRenderer scavengeIconSr;

	public GameObject goViewInventory;

	public GameObject goSelectedBorder;

	public WorldMapView worldMapView;

	/// <summary>
	/// Also read by the encounter script, which pauses its rolls while this is Inventory.
	/// </summary>
	public static WorldMapView worldMapViewActive = WorldMapView.None;

	public bool initSelected;

	void Awake()
	{
		dicAllButtons.Clear();

		this.HideAllSelectedFrames();

		if (initSelected)
		{
			this.OnMouseDown(true);
		}
	}
	void Start () 
	{
		dicAllButtons.Add(
			worldMapView, 
			this);
	}

	void HideAllSelectedFrames()
	{
		// Every child of the parent must carry this component with a selection border assigned, or
		// the loop fails on that sibling.
		for (int i = 0; i < this.transform.parent.childCount; i++)
		{
			ScriptWorldMapGUIButtonChangeView siblingButton = this.transform.parent.GetChild(i).gameObject.GetComponent<ScriptWorldMapGUIButtonChangeView>();
			
			siblingButton.goSelectedBorder.SetActive(false);
		}
	}

	void FixedUpdate()
	{
		ScriptWorldMapTile tile = SceneControlWorldMap.CurrentWorldMapTileIn;

		if (tile != null)
		{

		}
	}

	/// <summary>
	/// Unity's mouse-down message needs a collider on this object; it goes through the unforced
	/// path.
	/// </summary>
	void OnMouseDown()
	{	
		OnMouseDown(false);
	}

	public void OnMouseDown(bool force)
	{
		if (!force)
		{
			if (SceneControlWorldMap._inst.isMoving)
			{
				return;
			}
			
			if (ScriptWorldMapGUIButtonChangeView.worldMapViewActive == this.worldMapView)
			{
				return;
			}
		}

		// Everything is switched off first, so each case below only lists what it turns back on.
		this.HideAllSelectedFrames();
		
		goRootGUIDecoration.SetActive(false);
		goRootWorldNav.SetActive(false);
		goIcons.SetActive(false);
		goViewMiniMap.SetActive(false);
		goViewStats.SetActive(false);
		goViewFight.SetActive(false);
		goViewScavenge.SetActive(false);
		goViewInventory.SetActive(false);
		goViewTown.SetActive(false);
		
		ScriptWorldMapGUIButtonChangeView.worldMapViewActive = this.worldMapView;

		SceneControlWorldMap._inst.calcSys.RefreshSpritesBasedInDataManagerEquippedItems();
		
		// A button whose view is None has no case here, so every panel stays hidden and only its
		// border shows.
		switch(worldMapView)
		{
		case WorldMapView.WorldMap:
			goRootGUIDecoration.SetActive(true);
			goRootWorldNav.SetActive(true);
			goIcons.SetActive(true);
			goViewMiniMap.SetActive(true);
			break;
		case WorldMapView.Stats:
			goRootGUIDecoration.SetActive(true);
			goRootWorldNav.SetActive(true);
			goIcons.SetActive(true);
			goViewStats.SetActive(true);
			break;

		case WorldMapView.Fight:
			goRootGUIDecoration.SetActive(true);
			goRootWorldNav.SetActive(true);
			goIcons.SetActive(true);
			goViewFight.SetActive(true);
			break;

		case WorldMapView.Scavenge:
			goRootGUIDecoration.SetActive(true);
			goRootWorldNav.SetActive(true);
			goIcons.SetActive(true);
			goViewScavenge.SetActive(true);
			break;
			
		// Town and Inventory keep the icons but hide the decoration and navigation roots that the
		// other views show.
		case WorldMapView.Town:
			goIcons.SetActive (true);
			goRootGUIDecoration.SetActive(false);
			goRootWorldNav.SetActive(false);
			goViewTown.SetActive(true);
			break;

		case WorldMapView.Inventory:

			goIcons.SetActive (true);
			goRootGUIDecoration.SetActive(false);
			goRootWorldNav.SetActive(false);
			goViewInventory.SetActive(true);
			break;
		}	
		
		this.goSelectedBorder.SetActive(true);
	}
}
