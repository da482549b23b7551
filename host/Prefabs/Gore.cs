// The start (host): stands in for Unity's prefab files Resources/Prefabs/<name> of what a death or a hit leaves
// behind (BloodSpawn, BloodStep, DeadPart, DeadPartNew), each tagged with its GamePoolableObjects name, with the
// components and inspector values their scripts read.
using UnityEngine;

namespace Host.Prefabs
{
    public static class Gore
    {
        /// <summary>A splash animation that reaches "End" (then BloodSpawnScript lays a floor stain) and a trigger
        /// that lets the main player step in it.</summary>
        [PrefabBuilder("BloodSpawn")]
        public static void BuildBloodSpawn(GameObject root)
        {
            root.tag = "BloodSpawn";
            root.AddComponent<SpriteRenderer>().sprite = Build.Blank("spr_blood_splash");
            var animator = root.AddComponent<Animator>();
            animator.AddState("Splash", 0.4f, "End");
            animator.AddState("End", 0);
            Build.Box(root, 0.2f, 0.2f).isTrigger = true;
            var blood = root.AddComponent<BloodSpawnScript>();
            blood.spritesForBloodEnd = new[] { Build.Blank("spr_blood_floor_1"), Build.Blank("spr_blood_floor_2"), Build.Blank("spr_blood_floor_3") };
        }

        [PrefabBuilder("BloodStep")]
        public static void BuildBloodStep(GameObject root)
        {
            root.tag = "BloodStep";
            root.AddComponent<SpriteRenderer>();
            root.AddComponent<SpriteRendererDisappearScript>();
            var step = root.AddComponent<BloodStepScript>();
            step.spriteStepLeft = Build.Blank("spr_blood_step_left");
            step.spriteStepRight = Build.Blank("spr_blood_step_right");
        }

        /// <summary>A limb that flies off and fades; its sprites are named by the part type they show
        /// ("_orc_", "_human_"), as DeadPartScript picks them by name.</summary>
        [PrefabBuilder("DeadPart")]
        public static void BuildDeadPart(GameObject root)
        {
            root.tag = "DeadPart";
            root.AddComponent<SpriteRenderer>();
            root.AddComponent<Rigidbody2D>().drag = 5;
            root.AddComponent<SpriteRendererDisappearScript>();
            var part = root.AddComponent<DeadPartScript>();
            part.allSprites = new[]
            {
                Build.Blank("spr_deadpart_orc_1"), Build.Blank("spr_deadpart_orc_2"), Build.Blank("spr_deadpart_orc_3"),
                Build.Blank("spr_deadpart_human_1"), Build.Blank("spr_deadpart_human_2"), Build.Blank("spr_deadpart_human_3"),
            };
        }

        [PrefabBuilder("DeadPartNew")]
        public static void BuildDeadPartNew(GameObject root)
        {
            root.tag = "DeadPartNew";
            var part = root.AddComponent<ScriptDeadPartNew>();
            part.rb = root.AddComponent<Rigidbody2D>();
            part.rb.drag = 5;
            part.sr_Helmet = Build.Sprite("Helmet", root, "sp_calsys_h_1_blood");
            part.sr_Face = Build.Sprite("Face", root, "sp_calsys_f_1_blood");
        }
    }
}
