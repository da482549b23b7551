// Stand-in for the Unity engine (UnityEngine.GameObject): an object with a Transform and components, active state, tag, layer and the Find functions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal string m_Tag = "Untagged";
        [NonSerialized] internal int m_Layer;
        // Made while a prefab was being built: not in the scene, gets no messages.
        [NonSerialized] internal bool m_IsAsset;
        // Belongs to the DontDestroyOnLoad scene.
        [NonSerialized] internal bool m_Ddol;
        [NonSerialized] internal bool m_Destroying;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            m_Name = name;
            m_IsAsset = EngineHost.AssetMode;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineHost.Register(this);
            EngineHost.Register(m_Transform);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return m_Tag; }
            // Any string is stored as the tag here, while Unity throws a UnityException when the
            // tag is not defined in the project's tag list.
            set { m_Tag = value; }
        }

        public int layer
        {
            get { return m_Layer; }
            // Any int is stored as the layer here, while Unity logs an error when the value lies
            // outside 0 to 31.
            set { m_Layer = value; }
        }

        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            MissingReferenceException.ThrowIfDestroyed(this);
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            EngineHost.s_Version++;
            EngineHost.SyncSubtree(this);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            MissingReferenceException.ThrowIfDestroyed(this);
            if (componentType == typeof(Transform)) return m_Transform;
            Component c = EngineHost.CreateComponent(this, componentType);
            if (c is MonoBehaviour mb) EngineHost.Sync(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            MissingReferenceException.ThrowIfDestroyed(this);
            foreach (Component c in m_Components)
                if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            MissingReferenceException.ThrowIfDestroyed(this);
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            MissingReferenceException.ThrowIfDestroyed(this);
            var list = new List<T>();
            foreach (Component c in m_Components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        // Depth first, this object first; only objects active in the hierarchy (unless includeInactive).
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            MissingReferenceException.ThrowIfDestroyed(this);
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components)
                if (c is T t) list.Add(t);
            foreach (Transform child in go.m_Transform.m_Children)
                Collect(child.m_GameObject, includeInactive, list);
        }

        // ---- finding scene objects ----

        // Active scene objects with the tag, in creation order.
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            // A tag that is not defined gives an empty array in this stub, while Unity throws a
            // UnityException for it.
            foreach (GameObject go in EngineHost.s_Objects)
                if (!go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }
    }
}
