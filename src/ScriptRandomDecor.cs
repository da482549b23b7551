/*
 * Places a decoration sprite on a grid tile, picking one numbered sprite at random from either the
 * walkable or the non-walkable set. The two static spawners take an instance from
 * GamePoolableManager and call Init with a fixed walkable flag. Only the non-walkable path also
 * marks the tile as blocked in TileManagerScript.
 */
using UnityEngine;

public class ScriptRandomDecor : MonoBehaviour {
    /// <summary>
    /// Upper bound for the random pick, whose number is appended to build names such as
    /// spr_randdecor_nonwalk_7.
    /// </summary>
    private const int QTY_OF_RANDOM_DECORS_NONWALKABLE = 23;
    private const int QTY_OF_RANDOM_DECORS_WALKABLE = 20;

    public SpriteRenderer sr1;

    public void Init(int vPosX, int vPosY, bool walkable)
    {
        Vector2 position = TileManagerScript.ConvertVirtualPosToWorldSpace(vPosX, vPosY);
        // A z of -4 sets the sprite's depth relative to other objects drawn at the same tile.
        this.transform.position = new Vector3(position.x, position.y, -4f);

        if (walkable)
        {
            int randomized_decor_walk = (int)RandomHelper.GetRandomizedValueFromMinToMax(1, QTY_OF_RANDOM_DECORS_WALKABLE);
            sr1.sprite = TextureHelper.GetSprite("texture_main_1", "spr_randdecor_walk_" + randomized_decor_walk);
        }
        else
        {
            int randomized_decor_nonwalk = (int)RandomHelper.GetRandomizedValueFromMinToMax(1, QTY_OF_RANDOM_DECORS_NONWALKABLE);
            sr1.sprite = TextureHelper.GetSprite("texture_main_1", "spr_randdecor_nonwalk_" + randomized_decor_nonwalk);
            TileManagerScript.SetVPOSAsNonWalkable(vPosX, vPosY);
        }
    }

    public static ScriptRandomDecor SpawnRandomDecor_WALKABLE(int vPosX, int vPosY)
    {
        GameObject goInst = GamePoolableManager.GetPrefabInst(GamePoolableObjects.RandomDecor);
        ScriptRandomDecor script = goInst.GetComponent<ScriptRandomDecor>();
        script.Init(vPosX, vPosY, true);

        return script;
    }

    public static ScriptRandomDecor SpawnRandomDecor_NONWALKABLE(int vPosX, int vPosY)
    {
        GameObject goInst = GamePoolableManager.GetPrefabInst(GamePoolableObjects.RandomDecor);
        ScriptRandomDecor script = goInst.GetComponent<ScriptRandomDecor>();
        script.Init(vPosX, vPosY, false);

        return script;
    }
}
