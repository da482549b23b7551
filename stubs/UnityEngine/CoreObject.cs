// Stand-in for the Unity engine (UnityEngine.Object): base of engine objects, with Unity's fake null, Instantiate, Destroy and DontDestroyOnLoad.
using System;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;

        [NonSerialized] internal int m_InstanceId;
        [NonSerialized] internal string m_Name = "";
        // Destroyed: compares equal to null from now on.
        [NonSerialized] internal bool m_Destroyed;
        // Destroy was called; the object goes at the end of the frame.
        [NonSerialized] internal bool m_PendingDestroy;

        public Object()
        {
            m_InstanceId = ++s_NextId;
        }

        // A component's name is its GameObject's name.
        public string name
        {
            get
            {
                Component c = this as Component;
                if (c != null && c.m_GameObject != null) return c.m_GameObject.m_Name;
                return m_Name;
            }
            set
            {
                Component c = this as Component;
                if (c != null && c.m_GameObject != null) c.m_GameObject.m_Name = value;
                else m_Name = value;
            }
        }

        public int GetInstanceID() { return m_InstanceId; }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object)) return false;
            return Compare(this, o);
        }

        public override int GetHashCode() { return m_InstanceId; }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        static bool Compare(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator ==(Object x, Object y) { return Compare(x, y); }
        public static bool operator !=(Object x, Object y) { return !Compare(x, y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        internal Object EngineMemberwiseClone() { return (Object)MemberwiseClone(); }

        // ---- Instantiate ----

        public static Object Instantiate(Object original)
        {
            return EngineCloner.Instantiate(original, null, false, false, default(Vector3), default(Quaternion));
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return EngineCloner.Instantiate(original, parent, false, false, default(Vector3), default(Quaternion));
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return EngineCloner.Instantiate(original, null, false, true, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return EngineCloner.Instantiate(original, parent, false, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }

        // ---- Destroy ----

        // At the end of the frame. On a component, removes only that component.
        public static void Destroy(Object obj)
        {
            EngineHost.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            EngineHost.DestroyNow(obj);
        }

        // Keeps the object's root (with everything under it) across Single scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (ReferenceEquals(go, null))
            {
                Component c = target as Component;
                if (!ReferenceEquals(c, null)) go = c.m_GameObject;
            }
            if (IsNull(go) || go.m_IsAsset) return;
            // This stub walks up to the root and keeps it, so a call on a child object keeps its
            // whole hierarchy, while Unity logs a warning that DontDestroyOnLoad only works for
            // root GameObjects or components on root GameObjects.
            Transform root = go.m_Transform;
            while (root.m_Parent != null) root = root.m_Parent;
            EngineHost.SetSceneDdol(root.m_GameObject, true);
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }

        internal static void ThrowIfDestroyed(Object o)
        {
            if (o.m_Destroyed)
                throw new MissingReferenceException("'" + o.name + "' (" + o.GetType().Name + ") was destroyed and is used again.");
        }
    }
}
