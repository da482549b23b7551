// Stand-in for the Unity engine (UnityEngine.Collider2D, BoxCollider2D, CircleCollider2D): 2D shapes placed by the transform (position, lossy scale; rotation ignored).
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        // World shape: a box (centre, half extents) or a circle (centre, radius). A bare Collider2D has none.
        internal virtual bool EngineShape(out Vector2 center, out Vector2 half, out float radius)
        {
            center = default(Vector2); half = default(Vector2); radius = 0f;
            return false;
        }

        internal bool EngineIsCircle { get { return this is CircleCollider2D; } }

        /// <summary>
        /// The centre is always the transform's position in this stub, unlike Unity's Collider2D,
        /// which also adds its offset property.
        /// </summary>
        internal Vector2 EngineCenter()
        {
            Vector3 p = transform.position;
            return new Vector2(p.x, p.y);
        }

        // The Rigidbody2D this collider moves with: on its own object or the nearest parent.
        internal Rigidbody2D EngineAttachedBody()
        {
            Transform t = transform;
            while (t != null)
            {
                Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                if (rb != null) return rb;
                t = t.parent;
            }
            return null;
        }

        internal bool EngineOverlapPoint(Vector2 p)
        {
            Vector2 c, h; float r;
            if (!EngineShape(out c, out h, out r)) return false;
            if (EngineIsCircle) return (p - c).sqrMagnitude <= r * r;
            return System.Math.Abs(p.x - c.x) <= h.x && System.Math.Abs(p.y - c.y) <= h.y;
        }

        internal bool EngineOverlapCircle(Vector2 p, float radius)
        {
            Vector2 c, h; float r;
            if (!EngineShape(out c, out h, out r)) return false;
            if (EngineIsCircle) return (p - c).sqrMagnitude <= (r + radius) * (r + radius);
            return BoxCircleDistSq(c, h, p) <= radius * radius;
        }

        // Shapes that only touch do not overlap here.
        internal bool EngineOverlaps(Collider2D other)
        {
            Vector2 ca, ha, cb, hb; float ra, rb;
            if (!EngineShape(out ca, out ha, out ra) || !other.EngineShape(out cb, out hb, out rb)) return false;
            bool circA = EngineIsCircle, circB = other.EngineIsCircle;
            if (circA && circB) return (ca - cb).sqrMagnitude < (ra + rb) * (ra + rb);
            if (circA) return BoxCircleDistSq(cb, hb, ca) < ra * ra;
            if (circB) return BoxCircleDistSq(ca, ha, cb) < rb * rb;
            return System.Math.Abs(ca.x - cb.x) < ha.x + hb.x && System.Math.Abs(ca.y - cb.y) < ha.y + hb.y;
        }

        // Distance along a normalised direction to the shape; 0 when the origin is inside.
        internal bool EngineRaycast(Vector2 o, Vector2 d, float maxDistance, out float distance)
        {
            distance = 0f;
            Vector2 c, h; float r;
            if (!EngineShape(out c, out h, out r)) return false;
            float t;
            if (EngineIsCircle)
            {
                Vector2 m = o - c;
                float cc = m.sqrMagnitude - r * r;
                if (cc <= 0f) t = 0f;
                else
                {
                    float b = Vector2.Dot(m, d);
                    if (b > 0f) return false;
                    float disc = b * b - cc;
                    if (disc < 0f) return false;
                    t = -b - System.MathF.Sqrt(disc);
                }
            }
            else
            {
                float tmin = 0f, tmax = float.PositiveInfinity;
                if (!Slab(o.x, d.x, c.x - h.x, c.x + h.x, ref tmin, ref tmax)) return false;
                if (!Slab(o.y, d.y, c.y - h.y, c.y + h.y, ref tmin, ref tmax)) return false;
                t = tmin;
            }
            if (t > maxDistance) return false;
            distance = t;
            return true;
        }

        internal static bool Slab(float o, float d, float min, float max, ref float tmin, ref float tmax)
        {
            if (d == 0f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
            if (t1 > tmin) tmin = t1;
            if (t2 < tmax) tmax = t2;
            return tmin <= tmax;
        }

        static float BoxCircleDistSq(Vector2 c, Vector2 h, Vector2 p)
        {
            float dx = System.Math.Max(System.Math.Abs(p.x - c.x) - h.x, 0f);
            float dy = System.Math.Max(System.Math.Abs(p.y - c.y) - h.y, 0f);
            return dx * dx + dy * dy;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override bool EngineShape(out Vector2 center, out Vector2 half, out float radius)
        {
            Vector3 s = transform.lossyScale;
            center = EngineCenter();
            half = new Vector2(System.Math.Abs(size.x * s.x) * 0.5f, System.Math.Abs(size.y * s.y) * 0.5f);
            radius = 0f;
            return true;
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override bool EngineShape(out Vector2 center, out Vector2 half, out float r)
        {
            Vector3 s = transform.lossyScale;
            center = EngineCenter();
            half = default(Vector2);
            r = radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
            return true;
        }
    }
}
