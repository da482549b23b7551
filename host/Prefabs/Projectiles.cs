// The start (host): stands in for Unity's prefab files Resources/Prefabs/<name> of the projectiles (Bullet,
// Missile, Arrow, FragGrenade), each tagged with its GamePoolableObjects name: a Rigidbody2D pushed by the script,
// a trigger that meets targets, and the "AOE" and "ForwardVector" children the scripts look up.
using UnityEngine;

namespace Host.Prefabs
{
    public static class Projectiles
    {
        static Rigidbody2D Body(GameObject root, string tag, string sprite, float mass, bool trigger = true)
        {
            root.tag = tag;
            var rb = root.AddComponent<Rigidbody2D>();
            rb.mass = mass;
            if (trigger)
            {
                var c = root.AddComponent<CircleCollider2D>();
                c.isTrigger = true;
                c.radius = 0.03f;
            }
            Build.Sprite("Sprite", root, sprite);
            return rb;
        }

        /// <summary>The blast radius (read, not colliding) and the point ahead that sets the heading.</summary>
        static void AoeAndForward(GameObject root, float radius, bool forward)
        {
            var aoe = Build.Go("AOE", root).AddComponent<CircleCollider2D>();
            aoe.radius = radius;
            aoe.isTrigger = true;
            aoe.enabled = false;
            if (forward) Build.Go("ForwardVector", root, 0.1f, 0);
        }

        [PrefabBuilder("Bullet")]
        public static void BuildBullet(GameObject root)
        {
            Body(root, "Bullet", "spr_bullet", 1);
            root.AddComponent<BulletScript>();
        }

        /// <summary>Light, as the script pushes it with small forces.</summary>
        [PrefabBuilder("Missile")]
        public static void BuildMissile(GameObject root)
        {
            Body(root, "Missile", "spr_missile", 0.001f);
            AoeAndForward(root, 0.4f, true);
            root.AddComponent<ScriptMissile>().soundExplosion = Build.Clip("soundExplosion");
        }

        [PrefabBuilder("Arrow")]
        public static void BuildArrow(GameObject root)
        {
            Body(root, "Arrow", "spr_arrow", 0.001f);
            AoeAndForward(root, 0.05f, true);
            root.AddComponent<ScriptArrow>().soundHit = Build.Clip("soundArrowHit");
        }

        [PrefabBuilder("FragGrenade")]
        public static void BuildFragGrenade(GameObject root)
        {
            // rb stays unset: Init looks up the body, the constant force and the "AOE" circle only while it is null.
            Body(root, "FragGrenade", "spr_items_frag_grenade", 0.1f, false);
            root.AddComponent<ConstantForce2D>();
            AoeAndForward(root, 0.4f, false);
            var grenade = root.AddComponent<ScriptFragGrenade>();
            grenade.soundExplosion = Build.Clip("soundExplosion");
            grenade.volume = 1;
        }
    }
}
