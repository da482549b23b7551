// The start (host): stands in for Unity's prefab files Resources/Prefabs/<name> of the level's world objects
// (Chest, TorchLight, DoorPortal, WoodenBarrel, RandomDecor, FishingSpot, WoodTree, StonePick, Bush, WasteBarrel,
// WasteFloor, DoorLocked, PickableFloorWeapon, GameplayOrb, Event), each tagged with its GamePoolableObjects name
// since the pool recycles by tag, with the components, children and inspector values their scripts read.
using UnityEngine;

namespace Host.Prefabs
{
    /// <summary>
    /// Each builder gets an empty root from the engine host, sets the tag the pool recycles by,
    /// adds the object's script and fills its inspector fields from children made with the Build
    /// helpers; shapes shared by several objects (interactable, torch, tree, waste) live in the
    /// private helpers below.
    /// </summary>
    public static class WorldObjects
    {
        /// <summary>
        /// One world tile's side in world units; interactables get a box exactly one tile square,
        /// and the smaller colliders below are sized against it (0.05 is a quarter tile, 0.15 three
        /// quarters).
        /// </summary>
        const float Tile = 0.2f;

        /// <summary>A PlayerInteractableScript (the touch, hit and item-drop target the player sees as an
        /// interaction) with its collider, on the layer the touch manager looks at.</summary>
        static PlayerInteractableScript Interactable(GameObject root, string layer)
        {
            // The name is looked up in the table Program hands to EngineHost.SetLayers, so
            // "WorldInteraction" gives 15 and "Destroyable" gives 9.
            root.layer = LayerMask.NameToLayer(layer);
            Build.Box(root, Tile, Tile);
            var it = root.AddComponent<PlayerInteractableScript>();
            // Every interactable made here is an interaction; callers set any further flags on the
            // returned script, as the barrel does with attackOnTouch.
            it.isInteraction = true;
            return it;
        }

        [PrefabBuilder("Chest")]
        public static void BuildChest(GameObject root)
        {
            // The chest sets its own layer and box instead of calling Interactable, so it carries
            // no PlayerInteractableScript.
            root.tag = "Chest";
            root.layer = LayerMask.NameToLayer("WorldInteraction");
            Build.Box(root, Tile, Tile);
            var chest = root.AddComponent<ScriptChest>();
            // The base sprite is kept in no field; the chest script only reaches the two lid
            // halves.
            Build.Sprite("Base", root, "spr_chest_base");
            chest.goChestSRTopLeft = Build.Sprite("TopLeft", root, "spr_chest_top_left").gameObject;
            chest.goChestSRTopRight = Build.Sprite("TopRight", root, "spr_chest_top_right").gameObject;
            chest.goParticleSystem_Open = Build.Go("PS_Open", root);
            Effects.Particles(chest.goParticleSystem_Open, 2f);
            // The open effect is built, then left inactive so it does not play when the chest is
            // spawned.
            chest.goParticleSystem_Open.SetActive(false);
            chest.audioOpenChest = Build.Clip("audioOpenChest");
            // Runs from 0 to 1 over a unit span, easing at both ends.
            chest.curveOpenTopChest = AnimationCurve.EaseInOut(0, 0, 1, 1);
            // A quarter tile below the chest's centre.
            chest.goLootSpawnPoint = Build.Go("LootSpawnPoint", root, 0, -0.05f);
            chest.secondsToOpen = 2;
        }

        /// <summary>
        /// Shared by TorchLight and DoorPortal, which differ only in the two sprite names.
        /// </summary>
        static void Torch(GameObject root, ScriptTorchLight torch, string baseSprite, string lightSprite)
        {
            torch.sr_Base = Build.Sprite("Base", root, baseSprite);
            torch.sr_TorchLight = Build.Sprite("Light", root, lightSprite);
            // Dips to 0.8 halfway and returns to 1 at both ends, so the values at 0 and 1 match.
            torch.animCurveLight = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0.8f), new Keyframe(1, 1));
        }

        [PrefabBuilder("TorchLight")]
        public static void BuildTorchLight(GameObject root)
        {
            root.tag = "TorchLight";
            Torch(root, root.AddComponent<ScriptTorchLight>(), "spr_torch_base", "spr_torch_light");
        }

        [PrefabBuilder("DoorPortal")]
        public static void BuildDoorPortal(GameObject root)
        {
            root.tag = "DoorPortal";
            Torch(root, root.AddComponent<ScriptTorchLight>(), "spr_portal_base", "spr_portal_light");
            // The portal root carries both ScriptTorchLight and ScriptDoorPortal, with the dim
            // sprite as a third child.
            root.AddComponent<ScriptDoorPortal>().srDim = Build.Sprite("Dim", root, "spr_portal_dim");
        }

        [PrefabBuilder("WoodenBarrel")]
        public static void BuildWoodenBarrel(GameObject root)
        {
            root.tag = "WoodenBarrel";
            // On the Destroyable layer rather than WorldInteraction, with attackOnTouch set on top
            // of isInteraction.
            Interactable(root, "Destroyable").attackOnTouch = true;
            var barrel = root.AddComponent<ScriptWoodenBarrel>();
            barrel.sr_Barrel_Full = Build.Sprite("Full", root, "spr_barrel_full");
            barrel.sr_Barrel_Mid = Build.Sprite("Mid", root, "spr_barrel_mid");
            barrel.sr_Barrel_Destroyed = Build.Sprite("Destroyed", root, "spr_barrel_destroyed");
            // Unlike the other builders, this keeps the value Effects.Particles returns.
            barrel.ps_Destroy = Effects.Particles(Build.Go("PS_Destroy", root), 0.5f);
            barrel.hitsToMid = 2;
            barrel.hitsToDestroy = 2;
        }

        [PrefabBuilder("RandomDecor")]
        public static void BuildRandomDecor(GameObject root)
        {
            root.tag = "RandomDecor";
            // Only the one sprite renderer is wired; the object has no collider.
            root.AddComponent<ScriptRandomDecor>().sr1 = Build.Sprite("Sprite", root, "spr_randdecor_walk_1");
        }

        [PrefabBuilder("FishingSpot")]
        public static void BuildFishingSpot(GameObject root)
        {
            root.tag = "FishingSpot";
            var spot = root.AddComponent<ScriptFishingSpot>();
            spot.interactable = Interactable(root, "WorldInteraction");
            spot.sr_water = Build.Sprite("Water", root, "spr_fishing_water");
            spot.root_vfx = Build.Sprite("FishVFX", root, "spr_fishing_fish").gameObject;
            // Overshoots to 1.2 halfway, then settles at 1.
            spot.curveFishVFX = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1.2f), new Keyframe(1, 1));
        }

        /// <summary>
        /// Used for both WoodTree and StonePick: the sprite prefix gets "_full" and "_remainings",
        /// so "spr_stone" gives spr_stone_full and spr_stone_remainings.
        /// </summary>
        static void Tree(GameObject root, ScriptWoodTree.Type type, string sprite)
        {
            var tree = root.AddComponent<ScriptWoodTree>();
            tree.type = type;
            tree.interactable = Interactable(root, "WorldInteraction");
            tree.goSprTreeFull = Build.Sprite("Full", root, sprite + "_full").gameObject;
            tree.goSprTreeRemainings = Build.Sprite("Remainings", root, sprite + "_remainings").gameObject;
            tree.goVFX = Build.Go("VFX", root);
            Effects.Particles(tree.goVFX, 0.5f);
        }

        [PrefabBuilder("WoodTree")]
        public static void BuildWoodTree(GameObject root)
        {
            root.tag = "WoodTree";
            Tree(root, ScriptWoodTree.Type.WoodTree, "spr_tree");
        }

        [PrefabBuilder("StonePick")]
        public static void BuildStonePick(GameObject root)
        {
            root.tag = "StonePick";
            Tree(root, ScriptWoodTree.Type.Stone, "spr_stone");
        }

        [PrefabBuilder("Bush")]
        public static void BuildBush(GameObject root)
        {
            root.tag = "Bush";
            var bush = root.AddComponent<ScriptBush>();
            // A trigger a quarter tile in radius, with no PlayerInteractableScript or layer
            // change.
            bush.circleCollider2D = root.AddComponent<CircleCollider2D>();
            bush.circleCollider2D.isTrigger = true;
            bush.circleCollider2D.radius = 0.05f;
            bush.goBushUnstepped = Build.Sprite("Unstepped", root, "spr_bush").gameObject;
            bush.goBushStepped = Build.Sprite("Stepped", root, "spr_bush_stepped").gameObject;
            bush.goVFXParticleEffectStepOn = Build.Go("PS_StepOn", root);
            Effects.Particles(bush.goVFXParticleEffectStepOn, 0.5f);
        }

        /// <summary>Its trigger reaches whoever stands on the tile (the floor) or next to it (the barrel, which
        /// blocks its own tile).</summary>
        static void Waste(GameObject root, string sprite, float triggerRadius)
        {
            // Barrel and floor share ScriptWasteBarrel and differ only in sprite, trigger radius
            // and tag.
            root.AddComponent<ScriptWasteBarrel>();
            var c = root.AddComponent<CircleCollider2D>();
            c.isTrigger = true;
            c.radius = triggerRadius;
            Build.Sprite("Sprite", root, sprite);
        }

        [PrefabBuilder("WasteBarrel")]
        public static void BuildWasteBarrel(GameObject root)
        {
            root.tag = "WasteBarrel";
            // 0.15 reaches past the half-tile edge at 0.1 into the neighbouring tiles.
            Waste(root, "spr_waste_barrel", 0.15f);
        }

        [PrefabBuilder("WasteFloor")]
        public static void BuildWasteFloor(GameObject root)
        {
            root.tag = "WasteFloor";
            // 0.05 stays inside the object's own tile.
            Waste(root, "spr_waste_floor", 0.05f);
        }

        [PrefabBuilder("DoorLocked")]
        public static void BuildDoorLocked(GameObject root)
        {
            root.tag = "DoorLocked";
            var door = root.AddComponent<ScriptDoorLocked>();
            door.interactable = Interactable(root, "WorldInteraction");
            door.goSprClosed = Build.Sprite("Closed", root, "spr_door_closed").gameObject;
            door.goSprOpened = Build.Sprite("Opened", root, "spr_door_opened").gameObject;
        }

        [PrefabBuilder("PickableFloorWeapon")]
        public static void BuildPickableFloorWeapon(GameObject root)
        {
            root.tag = "PickableFloorWeapon";
            // A half-tile trigger box, on the default layer and without PlayerInteractableScript.
            Build.Box(root, 0.1f, 0.1f).isTrigger = true;
            var pick = root.AddComponent<PickableFloorWeaponScript>();
            pick.srWeapon = Build.Sprite("Sprite", root, "spr_items_coins");
            pick.audioPickup = Build.Clip("audioPickup");
        }

        [PrefabBuilder("GameplayOrb")]
        public static void BuildGameplayOrb(GameObject root)
        {
            root.tag = "GameplayOrb";
            var c = root.AddComponent<CircleCollider2D>();
            c.isTrigger = true;
            c.radius = 0.05f;
            var orb = root.AddComponent<ScriptGameplayOrb>();
            orb.goPsRed = Build.Go("PS_Red", root);
            orb.goPsYellow = Build.Go("PS_Yellow", root);
            orb.goPsGreen = Build.Go("PS_Green", root);
            // All three effect children get the same particle setup.
            foreach (var go in new[] { orb.goPsRed, orb.goPsYellow, orb.goPsGreen }) Effects.Particles(go, 1f);
        }

        [PrefabBuilder("Event")]
        public static void BuildEvent(GameObject root)
        {
            root.tag = "Event";
            // Only a tag and a script: no collider, sprite or children.
            root.AddComponent<ScriptEvent>();
        }
    }
}
