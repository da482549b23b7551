// The start (host): stands in for Unity's prefab file Resources/Prefabs/WorldMapInvSlot - the pooled inventory
// cell of the world map (tagged WorldMapInvSlot, its GamePoolableObjects name, since the pool recycles by tag),
// tapped through its 3D box collider; its background, item icon, quantity text and selection border.
using UnityEngine;
using UnityEngine.UI;

namespace Host.Prefabs
{
    public static class WorldMapInvSlot
    {
        [PrefabBuilder("WorldMapInvSlot")]
        public static void Build(GameObject root)
        {
            root.tag = "WorldMapInvSlot";
            root.AddComponent<BoxCollider>().size = new Vector3(1.8f, 1.8f, 0.1f);
            var slot = root.AddComponent<ScriptWorldMapInventorySlot>();
            slot.srSlotBg = root.AddComponent<SpriteRenderer>();
            slot.spriteEmpty = Host.Build.Blank("spr_items_empty_slot");
            slot.spriteNonEmpty = Host.Build.Blank("spr_items_slot");
            slot.spriteEquipped = Host.Build.Blank("spr_items_slot_equipped");
            slot.goSpriteSelectedBorder = Host.Build.Go("SelectedBorder", root);
            slot.srItem = Host.Build.Go("Item", root).AddComponent<SpriteRenderer>();
            slot.txtQty = Host.Build.Text("Qty", root, "", 0.6f, -0.6f);
        }
    }
}
