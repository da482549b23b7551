// The start (host): stands in for Unity's prefab files Resources/Prefabs/<name> of what a level is laid with
// (Tile, DynamicTile, Shadow), each tagged with its GamePoolableObjects name, with the components, children and
// inspector values TileScript, ScriptDynamicTile and ShadowScript read.
using UnityEngine;

namespace Host.Prefabs
{
    public static class Level
    {
        /// <summary>TileScript's sprite (on a child, which it hides for NoSprite tiles) and its collider, which
        /// Init enables for walls and cover.</summary>
        [PrefabBuilder("Tile")]
        public static void BuildTile(GameObject root)
        {
            root.tag = "Tile";
            var tile = root.AddComponent<TileScript>();
            tile.spriteRenderer = Build.Sprite("Sprite", root, "t_tile_theme1_floor_regular");
            tile.boxCollider2D = Build.Box(root, 0.216f, 0.216f);
        }

        [PrefabBuilder("DynamicTile")]
        public static void BuildDynamicTile(GameObject root)
        {
            root.tag = "DynamicTile";
            root.AddComponent<ScriptDynamicTile>().srBase = Build.Sprite("Base", root, "t_tile_theme1_floor_regular");
        }

        static SpriteRenderer Sr(string name, GameObject parent, float x = 0, float y = 0)
        {
            return Build.Go(name, parent, x, y).AddComponent<SpriteRenderer>();
        }

        /// <summary>Nine renderers around a tile and the shadow sprites ShadowScript picks from.</summary>
        [PrefabBuilder("Shadow")]
        public static void BuildShadow(GameObject root)
        {
            root.tag = "Shadow";
            var s = root.AddComponent<ShadowScript>();
            const float d = 0.072f;
            s.SpriteRenderer_Top = Sr("Top", root, 0, d);
            s.SpriteRenderer_Right = Sr("Right", root, d, 0);
            s.SpriteRenderer_Bottom = Sr("Bottom", root, 0, -d);
            s.SpriteRenderer_Left = Sr("Left", root, -d, 0);
            s.SpriteRenderer_TopRight = Sr("TopRight", root, d, d);
            s.SpriteRenderer_BottomRight = Sr("BottomRight", root, d, -d);
            s.SpriteRenderer_BottomLeft = Sr("BottomLeft", root, -d, -d);
            s.SpriteRenderer_TopLeft = Sr("TopLeft", root, -d, d);
            s.SpriteRenderer_Center = Sr("Center", root);
            s.sprite_Top = Build.Blank("spr_shadow_top");
            s.sprite_Bottom = Build.Blank("spr_shadow_bottom");
            s.sprite_Left = Build.Blank("spr_shadow_left");
            s.sprite_Right = Build.Blank("spr_shadow_right");
            s.sprite_TopRight = Build.Blank("spr_shadow_topright");
            s.sprite_BottomRight = Build.Blank("spr_shadow_bottomright");
            s.sprite_BottomLeft = Build.Blank("spr_shadow_bottomleft");
            s.sprite_TopLeft = Build.Blank("spr_shadow_topleft");
            s.sprite_Center = Build.Blank("spr_shadow_center");
            s.sprite_TopRight_Counter = Build.Blank("spr_shadow_topright_counter");
            s.sprite_BottomRight_Counter = Build.Blank("spr_shadow_bottomright_counter");
            s.sprite_BottomLeft_Counter = Build.Blank("spr_shadow_bottomleft_counter");
            s.sprite_TopLeft_Counter = Build.Blank("spr_shadow_topleft_counter");
        }
    }
}
