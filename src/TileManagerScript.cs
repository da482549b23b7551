/*
 * Holds the static grid state that movement and cover checks read: a TileProperty list per cell, a
 * derived TileInfo per cell, and the PlayerScript standing on each cell. Each cell is addressed by
 * one integer key built from its grid coordinates. World positions convert to and from grid
 * coordinates through TileScript's tile size. Property lists are edited first, and then
 * UpdateVirtualPosTileInfo recomputes that cell's TileInfo, which IsWalkable and IsCover read. The
 * three tables outlive scenes until ResetAll clears them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TileManagerScript : MonoBehaviour {

	/// <summary>
	/// Set by the constructor, so it refers to the most recently constructed instance.
	/// </summary>
	public static TileManagerScript _inst;
	public GameObject PrefabTileToSpawn;

	/// <summary>
	/// The pathfinder receives IsWalkable, which counts player occupation, and IsInsideLimits as
	/// callbacks. Because they read the static tables on each call, it always sees the current
	/// grid.
	/// </summary>
	public static PathFinding pf = new PathFinding (IsWalkable, IsInsideLimits);
	/// <summary>
	/// The source of truth for each cell's properties; dicTileInfo is derived from it.
	/// </summary>
	public static Dictionary<int, List<TileProperty>> dicTilesProperties = new Dictionary<int, List<TileProperty>> ();
	public static Dictionary<int, TileInfo> dicTileInfo = new Dictionary<int, TileInfo> ();
	/// <summary>
	/// A cell holds at most one player here, because Dictionary.Add rejects a second entry under
	/// the same key.
	/// </summary>
	public static Dictionary<int, PlayerScript> dicPlayersOccupation = new Dictionary<int, PlayerScript> ();

	static int divisorForUniqueID = 100000;

	public TileManagerScript () {
		_inst = this;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Packs a grid position into one key as x * 100000 + y. For example, (3, 7) gives 300007. The
	/// pair comes back intact through ConvertUniqueIDToVPos when x is non-negative and y lies
	/// between 0 and 99999.
	/// </summary>
	public static int ConvertVPosToUniqueID (int vPosX, int vPosY) {
		

		return vPosX * divisorForUniqueID + vPosY;
	}

	/// <summary>
	/// Reverses the packing by floor division and remainder: 300007 gives 300007 / 100000 =
	/// 3.00007, floored to 3, and 300007 % 100000 = 7.
	/// </summary>
	public static void ConvertUniqueIDToVPos (int uniqueID, out int vPosX, out int vPosY) {

		vPosX = Mathf.FloorToInt ((float)uniqueID / (float)divisorForUniqueID);
		vPosY = uniqueID % divisorForUniqueID;
	}


	/// <summary>
	/// Divides by the tile size and rounds to the nearest cell: a world x of 0.33 gives 0.33 /
	/// 0.216 ≈ 1.53, which rounds to 2.
	/// </summary>
	public static void ConvertWorldSpaceToVirtualPos (float worldPosX, float worldPosY, out int vPosX, out int vPosY) {

		vPosX = Mathf.RoundToInt (worldPosX / TileScript.TILE_DIAMETER_X);
		vPosY = Mathf.RoundToInt (worldPosY / TileScript.TILE_DIAMETER_Y);
	}

	public static Vector2 ConvertWorldSpaceToVirtualPosV2 (float worldPosX, float worldPosY) {

		int vPosX, vPosY;
		ConvertWorldSpaceToVirtualPos (worldPosX, worldPosY,  out vPosX, out vPosY);

		return new Vector2 (vPosX, vPosY);
	}



	public static Vector2 ConvertGameObjectToVirtualPos (GameObject go) {

		return ConvertWorldSpaceToVirtualPosV2(go.transform.position.x, go.transform.position.y);
	}

	/// <summary>
	/// Returns the cell's centre: grid x 2 maps to a world x of 2 * 0.216 = 0.432, and
	/// ConvertWorldSpaceToVirtualPos maps that back to 2.
	/// </summary>
	public static void ConvertVirtualPosToWorldSpace (int vPosX, int vPosY, out float worldPosX, out float worldPosY) {

		worldPosX = vPosX * TileScript.TILE_DIAMETER_X;
		worldPosY = vPosY * TileScript.TILE_DIAMETER_Y;
	}

	public static Vector2 ConvertVirtualPosToWorldSpaceV2 (int vPosX, int vPosY) {

		return new Vector2 (vPosX * TileScript.TILE_DIAMETER_X, vPosY * TileScript.TILE_DIAMETER_Y);
	}

	public static Vector2 ConvertVirtualPosToWorldSpace (int vPosX, int vPosY) {

		float worldPosX = vPosX * TileScript.TILE_DIAMETER_X;
		float worldPosY = vPosY * TileScript.TILE_DIAMETER_Y;
		return new Vector2 (worldPosX, worldPosY);
	}

	/// <summary>
	/// Returns the cell's property list, first adding an empty one if absent. The returned list is
	/// the stored instance, so edits to it change the grid, but dicTileInfo does not change until
	/// UpdateVirtualPosTileInfo runs.
	/// </summary>
	public static List<TileProperty> GetCreateListOfTiles(int vPosX, int vPosY) {

		List<TileProperty> listProperties = null;
		int uniqueID = ConvertVPosToUniqueID (vPosX, vPosY);

		bool exists = dicTilesProperties.TryGetValue (uniqueID, out listProperties);
		if (! exists) {
			listProperties = new List<TileProperty> ();
			dicTilesProperties.Add (uniqueID, listProperties);
		}

		return listProperties;
	}

	
	/// <summary>
	/// Recomputes a cell's TileInfo from its property list. The cell blocks movement if any entry
	/// is BlocksMovement and gives cover if any entry is IsCover. It throws when the cell has no
	/// property list, so a list must be created first.
	/// </summary>
	public static void UpdateVirtualPosTileInfo (int vPosX, int vPosY) {

		List<TileProperty> listProperties = null;
		int uniqueID = ConvertVPosToUniqueID (vPosX, vPosY);

		bool exists = dicTilesProperties.TryGetValue (uniqueID, out listProperties);
		if (exists) {
			
			// Now update the data into thileInfo
			int nonWalkableCount = 0;
			int coverCount = 0;

			if (listProperties != null) {
				nonWalkableCount = listProperties.Where ((TileProperty p) => {
					return p == TileProperty.BlocksMovement;
				}).Count ();
				
				coverCount = listProperties.Where ((TileProperty p) => {
					return p == TileProperty.IsCover;
				}).Count ();
			}

			TileInfo ti;
			exists = dicTileInfo.TryGetValue (uniqueID, out ti);
			// The existing TileInfo is updated in place, so references already handed out see the
			// new flags.
			if (exists) {
				ti.IsNonWalkable = nonWalkableCount > 0;
				ti.IsCover = coverCount > 0;
			} else {
				dicTileInfo.Add (uniqueID, new TileInfo () {
					IsNonWalkable = nonWalkableCount > 0,
					IsCover = coverCount > 0
				});
			}
				
		} else {

			throw new System.Exception ("Should exist?");
		}
	}

	public static bool IsThereTileInfo (int vPosX, int vPosY) {

		int uniqueID = ConvertVPosToUniqueID (vPosX, vPosY);

		TileInfo ti = null;
		return dicTileInfo.TryGetValue (uniqueID, out ti);
	}

	static TileInfo GetTileInfo (int vPosX, int vPosY) {
		
		int uniqueID = ConvertVPosToUniqueID (vPosX, vPosY);

		TileInfo ti = null;
		dicTileInfo.TryGetValue (uniqueID, out ti);

		return ti;
	}

	/// <summary>
	/// A cell with no TileInfo counts as walkable. Unlike IsWalkable, a player standing there does
	/// not block it.
	/// </summary>
	public static bool IsWalkableIgnoringPlayerOccupation (int vPosX, int vPosY) {

		if (! IsThereTileInfo (vPosX, vPosY)) {

			return true;
		}

		TileInfo ti = GetTileInfo (vPosX, vPosY);

		return ! ti.IsNonWalkable;
	}

	/// <summary>
	/// Occupation is checked first, so a cell holding a player is unwalkable even when its tiles
	/// allow movement. After that it follows the same rules as IsWalkableIgnoringPlayerOccupation.
	/// </summary>
	public static bool IsWalkable (int vPosX, int vPosY) {

		if (IsVPosOccupiedByPlayer (vPosX, vPosY)) {
			// Si hay un jugador no es caminable, pero por temas logicos para poder hacer A*, internamente NO usaremos este metodo
			return false;
		}

		if (! IsThereTileInfo (vPosX, vPosY)) {
			return true;
		}

		TileInfo ti = GetTileInfo (vPosX, vPosY);

		return ! ti.IsNonWalkable;
	}

	/// <summary>
	/// Cells with no TileInfo never give cover.
	/// </summary>
	public static bool IsCover (int vPosX, int vPosY) {

		if (! IsThereTileInfo (vPosX, vPosY)) {

			return false;
		}

		TileInfo ti = GetTileInfo (vPosX, vPosY);

		return ti.IsCover;
	}

	/// <summary>
	/// Returns true only when the cell has no property list or an empty one. Any recorded property,
	/// including one that does not block movement, makes it return false.
	/// </summary>
	public static bool IsInsideLimits (int vPosX, int vPosY) {

		int uniqueID = ConvertVPosToUniqueID (vPosX, vPosY);
		List<TileProperty> listProperties = null;
		dicTilesProperties.TryGetValue (uniqueID, out listProperties);

		return (listProperties == null || listProperties.Count == 0);
	}

	public static bool IsVPosOccupiedByPlayer (int vPosX, int vPosY) {

		int uniqueID = ConvertVPosToUniqueID (vPosX, vPosY);
		PlayerScript ps;
		dicPlayersOccupation.TryGetValue (uniqueID, out ps);

		return ps != null;
	}

	public static PlayerScript GetPlayerOccupiedAtPos(int vPosX, int vPosY)
	{
		int uniqueID = ConvertVPosToUniqueID(vPosX, vPosY);
		PlayerScript ps;
		dicPlayersOccupation.TryGetValue(uniqueID, out ps);

		return ps;
	}

	/// <summary>
	/// Removes whatever player is recorded at the old cell, without checking that it is
	/// playerScript, and then adds playerScript at the new cell. If the old and new cells are the
	/// same, the removal comes first, so the Add succeeds. If another player already holds the new
	/// cell, Add throws ArgumentException.
	/// </summary>
	public static void UpdatePlayerOccupation (PlayerScript playerScript, int oldVPosX, int oldVPosY, int newVPosX, int newVPosY) {

		int oldUniqueID = ConvertVPosToUniqueID (oldVPosX, oldVPosY);
		int newUniqueID = ConvertVPosToUniqueID (newVPosX, newVPosY);

		// Eliminar la anterior
		PlayerScript ps;
		dicPlayersOccupation.TryGetValue (oldUniqueID, out ps);
		if (ps != null) {
			dicPlayersOccupation.Remove(oldUniqueID);
		}

		// Establecer la posicion nueva
		dicPlayersOccupation.Add(newUniqueID, playerScript);
	}

	/// <summary>
	/// Does nothing when no player is recorded at the cell.
	/// </summary>
	public static void RemovePlayerOccupation (int vPosX, int vPosY) {

		int uniqueID = ConvertVPosToUniqueID (vPosX, vPosY);

		// Eliminar la anterior
		PlayerScript ps;
		dicPlayersOccupation.TryGetValue (uniqueID, out ps);
		if (ps != null) {
			dicPlayersOccupation.Remove(uniqueID);
		}
	}


	/// <summary>
	/// Maps a tile name to its properties and draw order. Names containing the lowercase text
	/// "wall" block movement with zIndex 0, and this check runs before the switch. The shell tile
	/// blocks movement and gives cover at zIndex 1. The listed furniture and bars block movement at
	/// zIndex 1. Any other name gets null properties and zIndex 0.
	/// </summary>
	public static void GetTileProperties(TileName tileName, out List<TileProperty> properties, out int zIndex) {

		properties = null;
		zIndex = 0;

		if (tileName.ToString().Contains("wall"))
		{
			List<TileProperty> newProperties = new List<TileProperty>();
			newProperties.Add(TileProperty.BlocksMovement);
			properties = newProperties;
			return;
		}

		switch (tileName) {
		case TileName.t_tile_theme1_shell_1:
			List<TileProperty> listProperties = new List<TileProperty>();
			listProperties.Add (TileProperty.BlocksMovement);
			listProperties.Add (TileProperty.IsCover);
			properties = listProperties;
			zIndex = 1;
			break;
		case TileName.spr_custom_bed_top:
		case TileName.spr_custom_bed_bot:
		case TileName.spr_custom_toilet_1:
		case TileName.spr_custom_jailbar_1:
		case TileName.spr_custom_jailbar_2:
		case TileName.spr_custom_jailbar_3:

			zIndex = 1;

			listProperties = new List<TileProperty>();
			listProperties.Add (TileProperty.BlocksMovement);
			properties = listProperties;
			break;

		}

	}

	/// <summary>
	/// Ensures the cell has a property list holding BlocksMovement exactly once from this path,
	/// then refreshes the TileInfo. Creating the list first is what keeps UpdateVirtualPosTileInfo
	/// from throwing.
	/// </summary>
	public static void SetVPOSAsNonWalkable (int vPosX, int vPosY) {

		int uniqueID = ConvertVPosToUniqueID (vPosX, vPosY);

		if (! dicTilesProperties.ContainsKey (uniqueID)) {
			List<TileProperty> emptyTileProperties = new List<TileProperty>();
			dicTilesProperties.Add (uniqueID, emptyTileProperties);
		}

		List<TileProperty> listProperties = dicTilesProperties [uniqueID];
		if (! listProperties.Contains (TileProperty.BlocksMovement)) {
			listProperties.Add (TileProperty.BlocksMovement);
		}

		UpdateVirtualPosTileInfo (vPosX, vPosY);

	}

	/// <summary>
	/// Requires an existing, non-empty property list. A missing cell throws KeyNotFoundException
	/// from the indexer, and an empty list throws the explicit exception.
	/// </summary>
	public static void SetVPOSAsWalkable (int vPosX, int vPosY) {

		int uniqueID = ConvertVPosToUniqueID (vPosX, vPosY);

		List<TileProperty> listProperties = dicTilesProperties [uniqueID];
		if (listProperties.Count == 0) {
			throw new System.Exception ("Not enabled to add properties on non existant tiles");
		}

		if (listProperties.Contains (TileProperty.BlocksMovement)) {
			// List.Remove drops only the first matching entry; any other properties on the cell
			// stay.
			listProperties.Remove (TileProperty.BlocksMovement);
		}

		UpdateVirtualPosTileInfo (vPosX, vPosY);

	}
	
	/// <summary>
	/// Clears the occupation, derived info and property tables. pf needs no reset because it reads
	/// them through its callbacks.
	/// </summary>
	public static void ResetAll() {
		dicPlayersOccupation.Clear ();
		dicTileInfo.Clear ();
		dicTilesProperties.Clear ();
	}


}
