// Stand-in for the Unity engine (UnityEngine.Physics, Collider, BoxCollider): 3D box colliders (axis-aligned from the transform) and ray casts against them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Physics
    {
        // Hits in creation order (Unity does not sort them). A ray starting inside a box does not hit it.
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance, int layerMask)
        {
            if (results == null) return 0;
            int n = 0;
            foreach (RaycastHit h in EngineRaycastAll(ray, maxDistance, layerMask))
            {
                if (n >= results.Length) break;
                results[n++] = h;
            }
            return n;
        }

        internal static List<RaycastHit> EngineRaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            Vector3 o = ray.origin, d = ray.direction;
            if (d.sqrMagnitude == 0f) return hits;
            foreach (BoxCollider c in EngineHost.ActiveComponents<BoxCollider>())
            {
                if (!c.enabled || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
                // The box stays axis-aligned and centered on the transform's position, unlike
                // Unity's BoxCollider, which turns with its object's rotation and is offset by its
                // center property.
                Vector3 s = c.transform.lossyScale;
                Vector3 center = c.transform.position;
                Vector3 size = Vector3.Scale(c.size, s);
                Vector3 h = new Vector3(System.Math.Abs(size.x), System.Math.Abs(size.y), System.Math.Abs(size.z)) * 0.5f;
                bool inside = System.Math.Abs(o.x - center.x) <= h.x && System.Math.Abs(o.y - center.y) <= h.y && System.Math.Abs(o.z - center.z) <= h.z;
                if (inside) continue;
                float tmin = 0f, tmax = float.PositiveInfinity;
                if (!Collider2D.Slab(o.x, d.x, center.x - h.x, center.x + h.x, ref tmin, ref tmax)) continue;
                if (!Collider2D.Slab(o.y, d.y, center.y - h.y, center.y + h.y, ref tmin, ref tmax)) continue;
                if (!Collider2D.Slab(o.z, d.z, center.z - h.z, center.z + h.z, ref tmin, ref tmax)) continue;
                if (tmin > maxDistance) continue;
                hits.Add(new RaycastHit { m_Collider = c, m_Distance = tmin });
            }
            return hits;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
    }
}
