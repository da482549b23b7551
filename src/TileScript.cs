/*
 * Places one grid tile in the scene and holds the presentation settings for each theme. A static
 * constructor fills a ThemeConfiguration table, and GetThemeConfiguration falls back to a default
 * for a theme with no entry, such as None. Init records the tile's name, properties and grid
 * position. It then picks the physics layer and collider from the properties, loads the sprite for
 * the current theme and moves the tile to its world position. The theme is read from
 * GameManagerScript.CurrentLayoutTheme each time it is needed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TileScript : MonoBehaviour {

	public enum Theme
	{
		None = 0,
		ShelterDungeon = 1,
		CaveVaultDungeon = 2,
		Whitey = 3,
		Desert = 4,
		SnowOut = 5,
		SnowDungeon = 6,
		Catacombs = 7,
		MudDungeon = 8,
		GreenDungeon = 9,
	}

	
	/// <summary>
	/// The hex colour is passed unchanged to ColorHelper.HexToColor for the camera background. The
	/// torch and full-light flags are only stored here.
	/// </summary>
	public struct ThemeConfiguration
	{
		public bool enableFullLight;
		public string hexColorCameraBackground;
		public bool disableTorches;
	}

	static Dictionary<Theme, ThemeConfiguration> dicThemeConfs; 
	static ThemeConfiguration defaultThemeConf;
	/// <summary>
	/// Runs once before the first use of TileScript, so the table is ready before any
	/// GetThemeConfiguration call. Adding the same Theme twice would throw ArgumentException.
	/// </summary>
	static TileScript()
	{
		#region Theme configurations

		Dictionary<Theme, ThemeConfiguration> dicNewConf = new Dictionary<Theme, ThemeConfiguration> ();

		dicNewConf.Add (Theme.Desert, new ThemeConfiguration() {
			enableFullLight = true,
			disableTorches = true,
			hexColorCameraBackground = "EBC099"
		});

		dicNewConf.Add (Theme.SnowOut, new ThemeConfiguration() {
			enableFullLight = true,
			disableTorches = true,
			hexColorCameraBackground = "EDF3F9"
		});

		dicNewConf.Add (Theme.SnowDungeon, new ThemeConfiguration() {
			enableFullLight = false,
			disableTorches = true,
			hexColorCameraBackground = "000000"
		});

		dicNewConf.Add (Theme.Catacombs, new ThemeConfiguration() {
			enableFullLight = false,
			disableTorches = false,
			hexColorCameraBackground = "000000"
		});

		dicNewConf.Add(Theme.MudDungeon, new ThemeConfiguration()
		{
			enableFullLight = false,
			disableTorches = false,
			hexColorCameraBackground = "000000"
		});

		dicNewConf.Add(Theme.GreenDungeon, new ThemeConfiguration()
		{
			enableFullLight = false,
			disableTorches = true,
			hexColorCameraBackground = "262626FF"
		});

		dicNewConf.Add(Theme.CaveVaultDungeon, new ThemeConfiguration()
		{
			enableFullLight = false,
			disableTorches = false,
			hexColorCameraBackground = "000000"
		});

		dicNewConf.Add(Theme.ShelterDungeon, new ThemeConfiguration()
		{
			enableFullLight = false,
			disableTorches = false,
			hexColorCameraBackground = "000000"
		});

		dicNewConf.Add(Theme.Whitey, new ThemeConfiguration()
		{
			enableFullLight = false,
			disableTorches = false,
			hexColorCameraBackground = "000000"
		});

		dicThemeConfs = dicNewConf;

		defaultThemeConf = new ThemeConfiguration() {
			disableTorches = false,
			enableFullLight = false,
			hexColorCameraBackground = "00000000"
		};

		#endregion

	}
	/// <summary>
	/// Every Theme except None has an entry; None and any value outside the table get
	/// defaultThemeConf.
	/// </summary>
	public static ThemeConfiguration GetThemeConfiguration(Theme theme) {

		if (! dicThemeConfs.ContainsKey (theme)) {
			return defaultThemeConf;
		}

		return dicThemeConfs [theme];
	}
	public SpriteRenderer spriteRenderer;
	public bool IsEditorPlaced;
	public static Theme themeToLoad
	{
		
		get { return GameManagerScript.CurrentLayoutTheme; }
	}
	public BoxCollider2D boxCollider2D;
	public TileName tName;

	public List<TileProperty> tProperties;
	public int virtualPosX, virtualPosY, zIndex;

	/// <summary>
	/// These must match the spacing that TileManagerScript's conversions use, since they call these
	/// constants. Each radius is half the matching diameter.
	/// </summary>
	public const float TILE_DIAMETER_X = 0.216f;
	public const float TILE_DIAMETER_Y = 0.216f;
	public const float TILE_RADIUS_X = 0.108f;
	public const float TILE_RADIUS_Y = 0.108f;

	// Use this for initialization
	void Start () {
		if (IsEditorPlaced) {
		}
	}
	
	/// <summary>
	/// Resets the tile to the walkable Default layer with its collider disabled, then applies the
	/// properties. When a tile has both IsCover and BlocksMovement, IsCover wins, so the shell tile
	/// lands on the Cover layer. Null properties still load a sprite. Grid (3, -2) with zIndex 1
	/// ends at world (0.648, -0.432, 1) with sortingOrder 1.
	/// </summary>
	public void Init (TileName name, List<TileProperty> properties, int virtualPosX, int virtualPosY, int zIndex) {

		base.name = "SpawnedTile";

		tName = name;
		tProperties = properties;
		this.virtualPosX = virtualPosX;
		this.virtualPosY = virtualPosY;
		this.zIndex = zIndex;

		gameObject.layer = LayerMask.NameToLayer("Default"); // DEFAULT = walkable

		boxCollider2D.isTrigger = false;
		boxCollider2D.enabled = false; // Por defecto desabilitado el collider 2d

		if (properties != null) {
			if (! properties.Contains (TileProperty.NoSprite)) {
				ReloadMainSprite ();
			} else {
				// no sprite == invisible
				spriteRenderer.gameObject.SetActive(false);
			}

			if (properties.Contains (TileProperty.IsCover)) {
				gameObject.layer = LayerMask.NameToLayer("Cover");
				boxCollider2D.enabled = true;
			} else if (properties.Contains (TileProperty.BlocksMovement)) {
				gameObject.layer = LayerMask.NameToLayer("NonWalkable");
				boxCollider2D.enabled = true;
				boxCollider2D.isTrigger = false;
			}

		} else {

			ReloadMainSprite ();
		}

		

		float worldPosX = virtualPosX * TILE_DIAMETER_X;
		float worldPosY = virtualPosY * TILE_DIAMETER_Y;
		float worldPosZ = zIndex;

		spriteRenderer.sortingOrder = zIndex;
		transform.position = new Vector3 (worldPosX, worldPosY, worldPosZ);
	}

	/// <summary>
	/// Sets the main camera's background from the current theme, using the default entry when the
	/// theme has none.
	/// </summary>
	public static void ChangeCameraBackgroundBasedInTheme() {
		
		var conf = GetThemeConfiguration (themeToLoad);
		Camera.main.backgroundColor = ColorHelper.HexToColor (conf.hexColorCameraBackground);
	}


	/// <summary>
	/// Swaps "theme1" in the tile name for the current theme's number. With Desert, whose value is
	/// 4, t_tile_theme1_shell_1 becomes t_tile_theme4_shell_1. It then looks up that sprite in
	/// tex_tiles_1, and a name missing from the texture throws.
	/// </summary>
	void ReloadMainSprite() {

		spriteRenderer.gameObject.SetActive(true);
		string nameOfSprite = tName.ToString ().Replace ("theme1", "theme" + ((int)themeToLoad).ToString ());
		spriteRenderer.sprite = TextureHelper.GetSprite ("tex_tiles_1", nameOfSprite);
	}
}
