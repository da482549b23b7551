/*
 * Builds one world-map tile from its saved data. It places the tile on the XZ grid, sets its
 * themed floor sprite, rolls a fresh random item stock and shows one decoration picked by the
 * tile's seed. It then records the tile as discovered in the player data. dicRandItems holds item
 * counts keyed by name, and activeMapTile points to the last tile initialised.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptWorldMapTile : MonoBehaviour
{
    public static ScriptWorldMapTile activeMapTile = null;
    public int vPosX;
    public int vPosY;

    public PlayerData.WorldMapTileSerializableData data;
    public SpriteRenderer srSprite;
    public const float TILE_SPACING = 0.461f;

    public GameObject goRootAddorns_Prob_1;
    public GameObject goRootAddorns_Prob_2;
    public GameObject goRootAddorns;
    public GameObject goRootFloorDungeon;
    
    public GameObject goVfxRaining;

    public Dictionary<string, int> dicRandItems = new Dictionary<string, int>();

    // Use this for initialization
    void Awake()
    {
        
    }

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void Init(int vPosX, int vPosY, PlayerData.WorldMapTileSerializableData data)
    {
        this.data = data;
        this.vPosX = vPosX;
        this.vPosY = vPosY;
        goRootAddorns.SetActive(false);
        activeMapTile = this;
        RefreshSpriteBasedInTheme();
        // Tiles are TILE_SPACING apart on X and Z at a fixed height; e.g. vPos (2,3) gives (0.922,
        // 0.152, 1.383).
        transform.position = new Vector3(vPosX * TILE_SPACING, 0.152f, vPosY * TILE_SPACING);
        goRootFloorDungeon.SetActive(false);
        for (int i = 0; i < goRootAddorns_Prob_1.transform.childCount; i++)
        {
            goRootAddorns_Prob_1.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < goRootAddorns_Prob_2.transform.childCount; i++)
        {
            goRootAddorns_Prob_2.transform.GetChild(i).gameObject.SetActive(false);
        }

        // Random.Range with ints excludes the upper bound, so 12 to 21 draws are made.
        var amountOfItems = (UnityEngine.Random.Range(0, 10)) + 12;
        dicRandItems.Clear();
        for (int i = 0;
             i < amountOfItems; i++)
        {
            var randItemString = GClassLibrary.GetRandomItem();
            if(!dicRandItems.ContainsKey(randItemString))
            {
                dicRandItems.Add(randItemString, 0);
            }
            // Each draw adds 1 to 8 units, and repeated names add up, so there may be fewer
            // distinct items than draws.
            dicRandItems[randItemString] += (UnityEngine.Random.Range(1, 9));
        }

        // The child index scales the seed over 0..10000: 5 children and seed 4000 give index 2. A
        // seed of 10000 or more would give an index past the last child.
        goRootAddorns_Prob_1.transform.GetChild((int)(goRootAddorns_Prob_1.transform.childCount * (data.seedForAddorn / 10000.0f))).gameObject.SetActive(true);
        goRootFloorDungeon.SetActive(true);
        MakeDiscovered();
    }

    void RefreshSpriteBasedInTheme()
    {
        srSprite.sprite = TextureHelper.GetSprite("tex_tiles_1", "t_tile_theme" + (int)(data.themeToLoad) + "_floor_regular");
    }

    public void Recycle()
    {
        gameObject.transform.parent = null;
        GamePoolableManager.Recycle(gameObject);
    }

    public static ScriptWorldMapTile Spawn(GameObject parentToAttach, int vPosX, int vPosY, PlayerData.WorldMapTileSerializableData data)
    {
        var goPrefInst = GamePoolableManager.GetPrefabInst(GamePoolableObjects.WorldMapTile);
        var tile = goPrefInst.GetComponent<ScriptWorldMapTile>();
        TileScript.Theme theme = (TileScript.Theme)UnityEngine.Random.Range(1, System.Enum.GetNames(typeof(TileScript.Theme)).Length);
        tile.Init(vPosX, vPosY, data);
        // Reparenting through transform.parent keeps the world position Init just set.
        goPrefInst.transform.parent = parentToAttach.transform;
        return tile;
    }
    public void MakeDiscovered()
    {
        goRootAddorns.SetActive(true);
        PlayerData.VPos pos = new PlayerData.VPos(vPosX, vPosY);
        // Each position is recorded once; later visits leave the entry as it is.
        if (!DataManager.playerData.dicDiscoveredWorldMapTiles.ContainsKey(pos))
        {
            DataManager.playerData.dicDiscoveredWorldMapTiles.Add(pos, true);
        }
    }
}
