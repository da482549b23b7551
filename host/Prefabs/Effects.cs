// The start (host): stands in for Unity's prefab files Resources/Prefabs/<name> of the pooled visual effects
// (EffectsPunchHit, EffectsBloodHit, GunShootEffect1, VFX_GunShotMiss, CriticalHitBlood1, VFX_Explosion,
// VFX_SmokeExplosion, VFX_FireEffect1, HittingEffect, VFX_SlayerHit, VFX_StormThunder, VFX_DynamicStormThunder),
// each tagged with its GamePoolableObjects name, with the animator or particle timing that makes it recycle itself.
using UnityEngine;

namespace Host.Prefabs
{
    /// <summary>
    /// Effects recycle themselves in one of two ways: AnimatedEffect ones through an animator that
    /// ends in an End state, and ParticleEffect ones through a script that watches their particles
    /// stop. The last four builders wire their own scripts instead.
    /// </summary>
    public static class Effects
    {
        /// <summary>A ParticleSystem on go that plays for seconds when go becomes active.</summary>
        public static ParticleSystem Particles(GameObject go, float seconds)
        {
            var ps = go.AddComponent<ParticleSystem>();
            // duration is the only setting made, so seconds is the one value that sets how long
            // each effect lasts.
            ps.duration = seconds;
            return ps;
        }

        /// <summary>A sprite animation that plays for seconds and then reaches its "End" state, where
        /// EffectWithAnimatorEndStateScript recycles it.</summary>
        static void AnimatedEffect(GameObject root, string tag, string sprite, float seconds)
        {
            root.tag = tag;
            root.AddComponent<SpriteRenderer>().sprite = Build.Blank(sprite);
            var animator = root.AddComponent<Animator>();
            // Play is given the length seconds and End as the state that follows; End has zero
            // length and no follower, so the animator stays there once it arrives.
            animator.AddState("Play", seconds, "End");
            animator.AddState("End", 0);
            root.AddComponent<EffectWithAnimatorEndStateScript>();
        }

        /// <summary>Particles that recycle the effect when they stop.</summary>
        static void ParticleEffect(GameObject root, string tag, float seconds)
        {
            root.tag = tag;
            // The recycle script receives the same ParticleSystem that Particles adds to root, so
            // it watches the effect's own particles.
            root.AddComponent<ScriptRecycleOnParticleEffectPlayStop>().ps = Particles(root, seconds);
        }

        /// <summary>
        /// Each tag equals the name in PrefabBuilder; lengths run from 0.1 s for GunShootEffect1 to
        /// 0.5 s for CriticalHitBlood1.
        /// </summary>
        [PrefabBuilder("EffectsPunchHit")]
        public static void BuildEffectsPunchHit(GameObject root) => AnimatedEffect(root, "EffectsPunchHit", "spr_vfx_punch_hit", 0.25f);

        [PrefabBuilder("EffectsBloodHit")]
        public static void BuildEffectsBloodHit(GameObject root) => AnimatedEffect(root, "EffectsBloodHit", "spr_vfx_blood_hit", 0.3f);

        [PrefabBuilder("GunShootEffect1")]
        public static void BuildGunShootEffect1(GameObject root) => AnimatedEffect(root, "GunShootEffect1", "spr_vfx_gun_shoot", 0.1f);

        [PrefabBuilder("VFX_GunShotMiss")]
        public static void BuildGunShotMiss(GameObject root) => AnimatedEffect(root, "VFX_GunShotMiss", "spr_vfx_gun_shot_miss", 0.2f);

        [PrefabBuilder("CriticalHitBlood1")]
        public static void BuildCriticalHitBlood1(GameObject root) => AnimatedEffect(root, "CriticalHitBlood1", "spr_vfx_critical_blood", 0.5f);

        /// <summary>
        /// The explosion lasts 1 second, while smoke and fire run for 1.5.
        /// </summary>
        [PrefabBuilder("VFX_Explosion")]
        public static void BuildExplosion(GameObject root) => ParticleEffect(root, "VFX_Explosion", 1f);

        [PrefabBuilder("VFX_SmokeExplosion")]
        public static void BuildSmokeExplosion(GameObject root) => ParticleEffect(root, "VFX_SmokeExplosion", 1.5f);

        [PrefabBuilder("VFX_FireEffect1")]
        public static void BuildFireEffect1(GameObject root) => ParticleEffect(root, "VFX_FireEffect1", 1.5f);

        [PrefabBuilder("HittingEffect")]
        public static void BuildHittingEffect(GameObject root)
        {
            root.tag = "HittingEffect";
            var fx = root.AddComponent<ScriptHittingEffect>();
            // animCurve rises from 0 to 1 at the midpoint and falls back to 0, a single pulse.
            fx.animCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
            // ForwardVector sits 0.1 along local x, marking the direction ahead of the effect.
            fx.goForwardVector = Build.Go("ForwardVector", root, 0.1f, 0);
            fx.goRootVFX = Build.Go("RootVFX", root);
            Build.Sprite("Fist", fx.goRootVFX, "spr_vfx_fist");
        }

        [PrefabBuilder("VFX_SlayerHit")]
        public static void BuildSlayerHit(GameObject root)
        {
            root.tag = "VFX_SlayerHit";
            var fx = root.AddComponent<Script_VFX_SlayerHit>();
            fx.go_PS_Bg = Build.Go("PS_Bg", root);
            // The back and front particle layers run for the same 0.4 seconds.
            fx.ps_Bg = Particles(fx.go_PS_Bg, 0.4f);
            fx.go_PS_Front = Build.Go("PS_Front", root);
            fx.ps_Front = Particles(fx.go_PS_Front, 0.4f);
        }

        [PrefabBuilder("VFX_StormThunder")]
        public static void BuildStormThunder(GameObject root)
        {
            root.tag = "VFX_StormThunder";
            var fx = root.AddComponent<Script_VFX_StormThunder>();
            // The flash curve falls from 1 to 0, full at the start and gone at the end;
            // VFX_DynamicStormThunder below is built the same way and differs only in its script
            // and tag.
            fx.srEffect = Build.Sprite("Flash", root, "spr_white_screen");
            fx.animCurve_Effect = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
        }

        [PrefabBuilder("VFX_DynamicStormThunder")]
        public static void BuildDynamicStormThunder(GameObject root)
        {
            root.tag = "VFX_DynamicStormThunder";
            var fx = root.AddComponent<Script_VFX_DynamicStormThunder>();
            fx.srEffect = Build.Sprite("Flash", root, "spr_white_screen");
            fx.animCurve_Effect = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
        }
    }
}
