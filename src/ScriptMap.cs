using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws a 21 by 21 dot minimap centred on the main player and recolours it at a fixed interval.
/// Start builds the dots once and indexes them by offset. RefreshMap reads the tile state under
/// each offset, and ToggleMap shows or hides the big-map transform.
/// </summary>
public class ScriptMap : MonoBehaviour
{
    public GameObject goBaseMapDot;
    public Transform root_dots;
    private Timer timerUpdateFrequency = new Timer();
    /// <summary>
    /// Keys are made from offsets shifted by 5000. GetDot and Start must use the same shift and the
    /// same third argument, or the lookup will not find the key.
    /// </summary>
    private Dictionary<long, SpriteRenderer> dicDots = new Dictionary<long, SpriteRenderer>();
    public bool isBigMap = false;
    public Transform transformBigMap;
    public float mapRefreshIntervalInSeconds = 1.0f;

    private SpriteRenderer GetDot(int x, int y)
    {
        // Adding 5000 moves the offsets -10..10 into 4990..5010 before the unique ID is made.
        long key = VirtualPosFunctions.ConvertVirtualPosToUniqueID(x + 5000, y + 5000, 1);
        return dicDots[key];
    }

	// Use this for initialization
	void Start ()
    {
        // Dots are 0.01 local units apart, so the grid spans -0.1 to 0.1 on each axis under
        // root_dots.
        float separation_dots = 0.01f;

        // Create the dots
        for (float y = -10f; y <= 10f; ++y)
        {
            for (float x = -10f; x <= 10f; ++x)
            {
                float posX = x * separation_dots;
                float posY = y * separation_dots;

                GameObject newDot = Instantiate(goBaseMapDot, root_dots);
                string strAuxVirtualPos = x + "," + y;
                newDot.name = strAuxVirtualPos;
                newDot.transform.localPosition = new Vector3(posX, posY);
                newDot.SetActive(true);

                long uniqueID = VirtualPosFunctions.ConvertVirtualPosToUniqueID((int)x + 5000, (int)y + 5000, 1);
                dicDots.Add(uniqueID, newDot.GetComponent<SpriteRenderer>());
            }
        }
        // The first refresh runs before the big map is hidden, so the dots are coloured as soon as
        // the map appears.
        RefreshMap();
        if (transformBigMap != null)
            transformBigMap.gameObject.SetActive(false);
        timerUpdateFrequency.Reset(mapRefreshIntervalInSeconds);
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (timerUpdateFrequency.Update())
        {
            RefreshMap();
        }
	}

    private void RefreshMap()
    {
        PlayerScript mainPlayer = GameManagerScript._inst._MainPlayer;
        for (int Y = -10; Y <= 10; ++Y)
        {
            for (int X = -10; X <= 10; ++X)
            {
                SpriteRenderer dot = GetDot(X, Y);
                // Offset (0,0) is the player's own cell. For example, with the player at (12,7),
                // the dot at X=-3, Y=2 shows tile (9,9).
                int currAuxX = mainPlayer.VPosX + X;
                int currAuxY = mainPlayer.VPosY + Y;
                bool isWalkable = TileManagerScript.IsWalkableIgnoringPlayerOccupation(currAuxX, currAuxY);
                bool isCover = TileManagerScript.IsCover(currAuxX, currAuxY);
                bool isPlayerOccupied = TileManagerScript.IsVPosOccupiedByPlayer(currAuxX, currAuxY);
                bool isMainPlayer = mainPlayer.VPosX == currAuxX && mainPlayer.VPosY == currAuxY;
                dot.enabled = true;

                // The checks run in a fixed priority: main player, any player occupant, cover,
                // blocked tile, walkable tile. A cell matching several conditions takes the first
                // colour.
                if (isMainPlayer)
                {
                    dot.color = ColorHelper.HexToColor("67FF00FF");
                }
                else if (isPlayerOccupied)
                {
                    dot.color = ColorHelper.HexToColor("FF0000FF");
                }
                else if (isCover)
                {
                    dot.color = ColorHelper.HexToColor("3A3FACFF");
                }
                else if (!isWalkable)
                {
                    dot.color = ColorHelper.HexToColor("272727FF");
                }
                else if (isWalkable)
                {
                    dot.color = ColorHelper.HexToColor("999999FF");
                }
                else
                {
                    dot.enabled = false;
                }

                if (isBigMap)
                {
                    // On the big map, every dot is drawn at 0.6 alpha whatever its colour.
                    dot.color = new Color(dot.color.r, dot.color.g, dot.color.b, 0.6f);
                }
            }
        }
    }

    public void ToggleMap()
    {
        if (transformBigMap != null)
            transformBigMap.gameObject.SetActive(!transformBigMap.gameObject.activeSelf);
    }
}
