// Stand-in for the Unity engine (UnityEngine.Physics2D): 2D queries against the active colliders, the per-frame physics step (bodies, trigger enter/exit) and the mouse pick.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Physics2D
    {
        // Unity's default query mask: every layer but "Ignore Raycast" (found in the host's layer table).
        internal static int EngineDefaultLayers()
        {
            int i = EngineHost.LayerIndex("Ignore Raycast");
            return i >= 0 && i < 32 ? ~(1 << i) : -1;
        }

        // ---- queries (results with the lowest z first, then creation order, as Unity sorts by z) ----

        public static Collider2D OverlapPoint(Vector2 point)
        {
            return OverlapPointAll(point, EngineDefaultLayers()).FirstOrDefault();
        }

        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return OverlapPointAll(point, EngineDefaultLayers());
        }

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask)
        {
            return ByZ(Colliders(layerMask).Where(c => c.EngineOverlapPoint(point)));
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return ByZ(Colliders(layerMask).Where(c => c.EngineOverlapCircle(point, radius)));
        }

        // Hits sorted by distance (a collider holding the origin is hit at distance 0).
        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
        {
            if (results == null || results.Length == 0) return 0;
            Vector2 d = direction.normalized;
            if (d.x == 0f && d.y == 0f) return 0;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders(layerMask))
            {
                float t;
                if (c.EngineRaycast(origin, d, distance, out t))
                    hits.Add(new RaycastHit2D { m_Collider = c, m_Distance = t });
            }
            int n = 0;
            foreach (RaycastHit2D h in hits.OrderBy(h => h.m_Distance))
            {
                if (n >= results.Length) break;
                results[n++] = h;
            }
            return n;
        }

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return EngineHost.ActiveComponents<Collider2D>().Where(c => ((1 << c.gameObject.layer) & layerMask) != 0);
        }

        static Collider2D[] ByZ(IEnumerable<Collider2D> cols)
        {
            return cols.OrderBy(c => c.transform.position.z).ToArray();
        }

        // ---- the physics step, called by the engine once per frame after FixedUpdate ----

        private static List<KeyValuePair<Collider2D, Collider2D>> s_TriggerPairs = new List<KeyValuePair<Collider2D, Collider2D>>();

        internal static void EngineStep()
        {
            float dt = Time.deltaTime;
            if (dt > 0f)
            {
                foreach (ConstantForce2D cf in EngineHost.ActiveComponents<ConstantForce2D>())
                    if (cf != null) cf.EngineApply();
                foreach (Rigidbody2D rb in EngineHost.ActiveComponents<Rigidbody2D>())
                    if (rb != null) rb.EngineIntegrate(dt);
            }

            // Trigger pairs: one collider a trigger, at least one with a Rigidbody2D, not both on the same body.
            List<Collider2D> cols = EngineHost.ActiveComponents<Collider2D>();
            var bodies = new Rigidbody2D[cols.Count];
            for (int i = 0; i < cols.Count; i++) bodies[i] = cols[i].EngineAttachedBody();
            var now = new List<KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (bodies[i] == null && bodies[j] == null) continue;
                    if (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (a.EngineOverlaps(b)) now.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
                }
            }

            List<KeyValuePair<Collider2D, Collider2D>> before = s_TriggerPairs;
            s_TriggerPairs = now;
            // Exits first (also when a collider was disabled or its object deactivated), then enters.
            foreach (var p in before)
                if (!Contains(now, p.Key, p.Value)) SendPair(p.Key, p.Value, "OnTriggerExit2D");
            foreach (var p in now)
                if (!Contains(before, p.Key, p.Value)) SendPair(p.Key, p.Value, "OnTriggerEnter2D");
        }

        static bool Contains(List<KeyValuePair<Collider2D, Collider2D>> list, Collider2D a, Collider2D b)
        {
            foreach (var p in list)
                if ((ReferenceEquals(p.Key, a) && ReferenceEquals(p.Value, b)) || (ReferenceEquals(p.Key, b) && ReferenceEquals(p.Value, a)))
                    return true;
            return false;
        }

        // Each side gets the message with the other collider, if its object is active. A destroyed
        // collider is gone by now, so a pair with one is dropped without messages.
        static void SendPair(Collider2D a, Collider2D b, string message)
        {
            if (a == null || b == null) return;
            if (a.gameObject.activeInHierarchy) EngineHost.SendMessage(a.gameObject, message, b);
            if (b != null && a != null && b.gameObject.activeInHierarchy) EngineHost.SendMessage(b.gameObject, message, a);
        }

        // ---- the mouse pick, called by the engine on a mouse-down frame ----

        // The object whose collider is nearest the main camera under the pointer: 2D colliders first
        // (nearest along the camera ray, i.e. lowest z for a camera looking down +z; on a tie the
        // last created), else 3D BoxColliders. "Ignore Raycast" objects are skipped. Null if none.
        internal static GameObject EnginePickForMouse(Vector3 screenPos)
        {
            Camera cam = Camera.main;
            if (cam == null) return null;
            Ray ray = cam.ScreenPointToRay(screenPos);
            Vector3 o = ray.origin, d = ray.direction;

            Collider2D best = null;
            float bestT = float.PositiveInfinity;
            if (d.z != 0f)
            {
                foreach (Collider2D c in Colliders(EngineDefaultLayers()))
                {
                    float t = (c.transform.position.z - o.z) / d.z;
                    if (t < 0f) continue;
                    Vector3 p = o + d * t;
                    if (!c.EngineOverlapPoint(new Vector2(p.x, p.y))) continue;
                    if (t <= bestT) { bestT = t; best = c; }
                }
            }
            if (best != null) return best.gameObject;

            Collider best3 = null;
            bestT = float.PositiveInfinity;
            foreach (RaycastHit h in Physics.EngineRaycastAll(ray, float.PositiveInfinity, EngineDefaultLayers()))
            {
                if (h.distance <= bestT) { bestT = h.distance; best3 = h.collider; }
            }
            return best3 != null ? best3.gameObject : null;
        }
    }
}
