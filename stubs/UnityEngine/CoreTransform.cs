// Stand-in for the Unity engine (UnityEngine.Transform): the parent/child hierarchy with local and world position, rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // World = the parents' translate-rotate-scale applied to the local values, as in Unity.
    // Euler angles read back as they were set (each wrapped to [0, 360)), like Unity's editor;
    // after a rotation is set as a quaternion they are worked out from it.
    public class Transform : Component
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal List<Transform> m_Children = new List<Transform>();
        [NonSerialized] internal Vector3 m_LocalPosition;
        [NonSerialized] internal Quaternion m_LocalRotation = new Quaternion(0f, 0f, 0f, 1f);
        [NonSerialized] internal Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);
        [NonSerialized] internal bool m_HasEuler;
        [NonSerialized] internal Vector3 m_LocalEuler;

        /// <summary>
        /// Public in this stub, unlike Unity, where the Transform constructor is protected and a
        /// transform only comes with its GameObject.
        /// </summary>
        public Transform() { }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (IsNull(parent)) parent = null;
            if (ReferenceEquals(parent, m_Parent)) return;
            for (Transform t = parent; t != null; t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: '" + name + "' cannot go under its own child.");
                    return;
                }
            }
            EngineSetParent(parent, worldPositionStays);
            EngineHost.SyncSubtree(m_GameObject);
        }

        // No messages; the caller syncs.
        internal void EngineSetParent(Transform parent, bool worldPositionStays)
        {
            double px = 0, py = 0, pz = 0;
            Quaternion wr = default(Quaternion);
            Vector3 ws = default(Vector3);
            if (worldPositionStays)
            {
                WorldPoint(0, 0, 0, out px, out py, out pz);
                wr = rotation;
                ws = lossyScale;
            }
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(this);
                EngineHost.SetSceneDdol(m_GameObject, parent.m_GameObject.m_Ddol);
            }
            if (worldPositionStays)
            {
                if (parent != null) parent.InversePoint(px, py, pz, out px, out py, out pz);
                m_LocalPosition = new Vector3((float)px, (float)py, (float)pz);
                Quaternion lr = parent == null ? wr : Q.Mul(Q.Conj(parent.rotation), wr);
                SetLocalRotationKeepEuler(lr);
                Vector3 ps = parent == null ? new Vector3(1f, 1f, 1f) : parent.lossyScale;
                m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            EngineHost.s_Version++;
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count) throw new UnityException("GetChild: no child " + index + " under '" + name + "'.");
            return m_Children[index];
        }

        // A child by name, or a path of child names ("a/b"); inactive children count.
        public Transform Find(string n)
        {
            if (n == null) return null;
            Transform cur = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform found = null;
                foreach (Transform c in cur.m_Children)
                {
                    if (!c.m_Destroyed && c.m_GameObject.m_Name == part) { found = c; break; }
                }
                if (found == null) return null;
                cur = found;
            }
            return cur;
        }

        // ---- position ----

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 position
        {
            get
            {
                double x, y, z;
                WorldPoint(0, 0, 0, out x, out y, out z);
                return new Vector3((float)x, (float)y, (float)z);
            }
            set
            {
                double x = value.x, y = value.y, z = value.z;
                if (m_Parent != null) m_Parent.InversePoint(x, y, z, out x, out y, out z);
                m_LocalPosition = new Vector3((float)x, (float)y, (float)z);
            }
        }

        // World position of this transform ((0,0,0) stands for its own position).
        void WorldPoint(double lx, double ly, double lz, out double x, out double y, out double z)
        {
            x = m_LocalPosition.x; y = m_LocalPosition.y; z = m_LocalPosition.z;
            for (Transform t = m_Parent; t != null; t = t.m_Parent)
                t.ApplyLocal(x, y, z, out x, out y, out z);
        }

        // This transform's scale, rotation and position applied to a point.
        void ApplyLocal(double x, double y, double z, out double ox, out double oy, out double oz)
        {
            x *= m_LocalScale.x; y *= m_LocalScale.y; z *= m_LocalScale.z;
            Q.Rotate(m_LocalRotation, ref x, ref y, ref z, false);
            ox = x + m_LocalPosition.x; oy = y + m_LocalPosition.y; oz = z + m_LocalPosition.z;
        }

        // A world point in this transform's local space.
        internal void InversePoint(double x, double y, double z, out double ox, out double oy, out double oz)
        {
            if (m_Parent != null) m_Parent.InversePoint(x, y, z, out x, out y, out z);
            x -= m_LocalPosition.x; y -= m_LocalPosition.y; z -= m_LocalPosition.z;
            Q.Rotate(m_LocalRotation, ref x, ref y, ref z, true);
            ox = m_LocalScale.x == 0f ? 0 : x / m_LocalScale.x;
            oy = m_LocalScale.y == 0f ? 0 : y / m_LocalScale.y;
            oz = m_LocalScale.z == 0f ? 0 : z / m_LocalScale.z;
        }

        // ---- rotation ----

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set
            {
                m_LocalRotation = Q.Normalize(value);
                m_HasEuler = false;
            }
        }

        public Quaternion rotation
        {
            get
            {
                Quaternion q = m_LocalRotation;
                for (Transform t = m_Parent; t != null; t = t.m_Parent)
                    if (!Q.IsIdentity(t.m_LocalRotation)) q = Q.Mul(t.m_LocalRotation, q);
                return q;
            }
            set
            {
                Quaternion q = Q.Normalize(value);
                if (m_Parent != null && !m_Parent.ChainIsIdentity()) q = Q.Mul(Q.Conj(m_Parent.rotation), q);
                m_LocalRotation = q;
                m_HasEuler = false;
            }
        }

        public Vector3 localEulerAngles
        {
            get { return m_HasEuler ? m_LocalEuler : Q.ToEuler(m_LocalRotation); }
            set
            {
                m_LocalEuler = new Vector3(Q.Wrap(value.x), Q.Wrap(value.y), Q.Wrap(value.z));
                m_LocalRotation = Q.FromEuler(value.x, value.y, value.z);
                m_HasEuler = true;
            }
        }

        public Vector3 eulerAngles
        {
            get
            {
                if (m_Parent == null || m_Parent.ChainIsIdentity()) return localEulerAngles;
                return Q.ToEuler(rotation);
            }
            set
            {
                if (m_Parent == null || m_Parent.ChainIsIdentity()) localEulerAngles = value;
                else rotation = Q.FromEuler(value.x, value.y, value.z);
            }
        }

        bool ChainIsIdentity()
        {
            for (Transform t = this; t != null; t = t.m_Parent)
                if (!Q.IsIdentity(t.m_LocalRotation)) return false;
            return true;
        }

        void SetLocalRotationKeepEuler(Quaternion q)
        {
            if (q.x == m_LocalRotation.x && q.y == m_LocalRotation.y && q.z == m_LocalRotation.z && q.w == m_LocalRotation.w) return;
            m_LocalRotation = Q.Normalize(q);
            m_HasEuler = false;
        }

        // ---- scale ----

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        // The product of the local scales up the parents (rotation ignored).
        public Vector3 lossyScale
        {
            // This stub multiplies the local scales along the parent chain, while Unity's
            // lossyScale is taken from the world matrix and so also reflects parent rotations. The
            // two give different results when a rotated parent has a non-uniform scale.
            // EngineSetParent divides by this value when worldPositionStays is true, so the
            // child's new local scale differs in the same case.
            get
            {
                float x = 1f, y = 1f, z = 1f;
                for (Transform t = this; t != null; t = t.m_Parent)
                {
                    x *= t.m_LocalScale.x; y *= t.m_LocalScale.y; z *= t.m_LocalScale.z;
                }
                return new Vector3(x, y, z);
            }
        }

        // ---- quaternion arithmetic (in double, on the fields only) ----

        internal static class Q
        {
            internal static bool IsIdentity(Quaternion q)
            {
                return q.x == 0f && q.y == 0f && q.z == 0f && (q.w == 1f || q.w == -1f);
            }

            // A zero quaternion (as in new Quaternion()) counts as no rotation.
            internal static Quaternion Normalize(Quaternion q)
            {
                double n = Math.Sqrt((double)q.x * q.x + (double)q.y * q.y + (double)q.z * q.z + (double)q.w * q.w);
                if (n < 1e-6) return new Quaternion(0f, 0f, 0f, 1f);
                if (Math.Abs(n - 1.0) < 1e-5) return q;
                return new Quaternion((float)(q.x / n), (float)(q.y / n), (float)(q.z / n), (float)(q.w / n));
            }

            internal static Quaternion Conj(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

            internal static Quaternion Mul(Quaternion a, Quaternion b)
            {
                double ax = a.x, ay = a.y, az = a.z, aw = a.w, bx = b.x, by = b.y, bz = b.z, bw = b.w;
                return new Quaternion(
                    (float)(aw * bx + ax * bw + ay * bz - az * by),
                    (float)(aw * by + ay * bw + az * bx - ax * bz),
                    (float)(aw * bz + az * bw + ax * by - ay * bx),
                    (float)(aw * bw - ax * bx - ay * by - az * bz));
            }

            internal static void Rotate(Quaternion q, ref double x, ref double y, ref double z, bool inverse)
            {
                if (IsIdentity(q)) return;
                double qx = q.x, qy = q.y, qz = q.z, qw = q.w;
                if (inverse) { qx = -qx; qy = -qy; qz = -qz; }
                double tx = 2 * (qy * z - qz * y), ty = 2 * (qz * x - qx * z), tz = 2 * (qx * y - qy * x);
                double nx = x + qw * tx + (qy * tz - qz * ty);
                double ny = y + qw * ty + (qz * tx - qx * tz);
                double nz = z + qw * tz + (qx * ty - qy * tx);
                x = nx; y = ny; z = nz;
            }

            // Unity's order: z first, then x, then y.
            internal static Quaternion FromEuler(float ex, float ey, float ez)
            {
                double d = Math.PI / 360.0;
                double sx = Math.Sin(ex * d), cx = Math.Cos(ex * d);
                double sy = Math.Sin(ey * d), cy = Math.Cos(ey * d);
                double sz = Math.Sin(ez * d), cz = Math.Cos(ez * d);
                // qy * qx
                double w1 = cy * cx, x1 = cy * sx, y1 = sy * cx, z1 = -sy * sx;
                // (qy * qx) * qz
                double w = w1 * cz - z1 * sz;
                double x = x1 * cz + y1 * sz;
                double y = y1 * cz - x1 * sz;
                double z = w1 * sz + z1 * cz;
                return new Quaternion((float)x, (float)y, (float)z, (float)w);
            }

            internal static Vector3 ToEuler(Quaternion q)
            {
                if (IsIdentity(q)) return new Vector3(0f, 0f, 0f);
                double x = q.x, y = q.y, z = q.z, w = q.w;
                double r02 = 2 * (x * z + w * y), r22 = 1 - 2 * (x * x + y * y);
                double r10 = 2 * (x * y + w * z), r11 = 1 - 2 * (x * x + z * z);
                double r12 = 2 * (y * z - w * x);
                double r00 = 1 - 2 * (y * y + z * z), r20 = 2 * (x * z - w * y);
                double sx = Math.Max(-1.0, Math.Min(1.0, -r12));
                double ax, ay, az;
                if (Math.Abs(sx) < 0.9999999)
                {
                    ax = Math.Asin(sx);
                    ay = Math.Atan2(r02, r22);
                    az = Math.Atan2(r10, r11);
                }
                else
                {
                    ax = Math.PI / 2 * Math.Sign(sx);
                    ay = Math.Atan2(-r20, r00);
                    az = 0;
                }
                double k = 180.0 / Math.PI;
                return new Vector3(Wrap((float)(ax * k)), Wrap((float)(ay * k)), Wrap((float)(az * k)));
            }

            internal static float Wrap(float a)
            {
                a %= 360f;
                if (a < 0f) a += 360f;
                if (a >= 360f) a -= 360f;
                return a;
            }
        }
    }
}
