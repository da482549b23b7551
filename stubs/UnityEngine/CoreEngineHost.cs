// Stand-in for the Unity engine (UnityEngine.EngineHost): the host's driver: scene and prefab registry, the frame loop, object registry, activation messages and destruction.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // Frame order (Step): pending Start, FixedUpdate, Physics2D step, OnMouseDown, pending Start,
    // Update, coroutines, LateUpdate, ticked leaf components, destroys, scene loads.
    public static class EngineHost
    {
        // ---- registries (scene objects only, creation order) ----

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Component> s_Components = new List<Component>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        // Bumped on every change that can alter ActiveComponents.
        internal static int s_Version;
        static bool s_NeedCompact;

        static int s_AssetDepth;
        internal static bool AssetMode { get { return s_AssetDepth > 0; } }
        // While a scene builder runs, Awake/OnEnable wait until it returns.
        static bool s_BuildMode;

        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Action<GameObject>> s_PrefabBuilders = new Dictionary<string, Action<GameObject>>();
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<PendingLoad> s_Loads = new List<PendingLoad>();
        static string[] s_Layers = new string[0];

        sealed class PendingLoad
        {
            public string name;
            public LoadSceneMode mode;
            public AsyncOperation op;
            public int steps;
        }

        public static int Frame { get; private set; }
        public static bool QuitRequested { get; private set; }
        // The last scene loaded in Single mode.
        public static string ActiveSceneName { get; private set; } = "";

        // ---- host API ----

        public static void RegisterScene(string name, Action build)
        {
            s_Scenes[name] = build;
        }

        public static void RegisterPrefab(string name, Action<GameObject> build)
        {
            s_PrefabBuilders[name] = build;
        }

        // The prefab asset (built once on first use), or null if none is registered by that name.
        public static GameObject LoadPrefab(string name)
        {
            GameObject go = null;
            if (name != null && s_Prefabs.TryGetValue(name, out go)) return go;
            Action<GameObject> build;
            if (name == null || !s_PrefabBuilders.TryGetValue(name, out build)) return null;
            s_AssetDepth++;
            try
            {
                go = new GameObject(name);
                s_Prefabs[name] = go;
                build(go);
            }
            catch (Exception e)
            {
                LogException(e);
            }
            finally
            {
                s_AssetDepth--;
            }
            return go;
        }

        // Seeds Random and loads the first scene at once.
        public static void Start(string sceneName, int seed)
        {
            Random.InitState(seed);
            if (!s_Scenes.ContainsKey(sceneName ?? ""))
            {
                LogMissingScene(sceneName);
                return;
            }
            PerformLoad(sceneName, LoadSceneMode.Single);
        }

        // One frame of 0.02 s x timeScale of game time.
        public static void Step()
        {
            Frame++;
            Time.BeginFrame();
            Input.BeginFrame();

            RunStarts();
            // FixedUpdate runs exactly once per frame in this stub, followed by one physics step;
            // Unity runs it zero or more times per frame to keep a fixed timestep against real
            // time.
            RunPass(0);
            try { Physics2D.EngineStep(); } catch (Exception e) { LogException(e); }
            if (Input.GetMouseButtonDown(0))
            {
                GameObject hit = null;
                try { hit = Physics2D.EnginePickForMouse(Input.mousePosition); } catch (Exception e) { LogException(e); }
                if (!Object.IsNull(hit) && !hit.m_IsAsset && hit.activeInHierarchy)
                {
                    foreach (Component c in hit.m_Components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (!ReferenceEquals(mb, null) && !mb.m_Destroyed) EngineMessages.Call(mb, EngineMessages.For(mb).OnMouseDown);
                    }
                }
            }
            RunStarts();
            RunPass(1);
            EngineCoroutines.RunAll();
            RunPass(2);
            Tick();
            ProcessDestroys();
            ProcessLoads();
            ProcessDestroys();
            Compact();
            Input.EndFrame();
        }

        // The pointer in screen pixels and whether button 0 is held, for the next frames.
        public static void SetMouse(Vector3 pos, bool button0Down)
        {
            Input.s_MousePosition = pos;
            Input.s_Held = button0Down;
        }

        // Down during the next frame only.
        public static void PressKey(KeyCode key)
        {
            Input.s_PendingKeys.Add(key);
        }

        // Scene objects without a parent, in creation order (DontDestroyOnLoad ones included).
        public static List<GameObject> AllSceneRoots()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in s_Objects)
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) list.Add(go);
            return list;
        }

        // "Root/Child/Grandchild".
        public static string PathOf(GameObject go)
        {
            if (ReferenceEquals(go, null)) return "";
            var parts = new List<string>();
            for (Transform t = go.m_Transform; t != null; t = t.m_Parent) parts.Add(t.m_GameObject.m_Name);
            parts.Reverse();
            return string.Join("/", parts);
        }

        // The project's layer table: index = layer number.
        public static void SetLayers(string[] names)
        {
            s_Layers = names ?? new string[0];
        }

        // The layer number of a name, or -1.
        public static int LayerIndex(string name)
        {
            return Array.IndexOf(s_Layers, name);
        }

        // ---- LEAF hooks ----

        // Components on scene objects active in the hierarchy (Behaviours: also enabled), creation order.
        internal static List<T> ActiveComponents<T>() where T : Component
        {
            Component[] arr = ActiveOf(typeof(T));
            var list = new List<T>(arr.Length);
            foreach (Component c in arr) list.Add((T)c);
            return list;
        }

        static readonly Dictionary<Type, KeyValuePair<int, Component[]>> s_ActiveCache = new Dictionary<Type, KeyValuePair<int, Component[]>>();

        internal static Component[] ActiveOf(Type type)
        {
            KeyValuePair<int, Component[]> hit;
            if (s_ActiveCache.TryGetValue(type, out hit) && hit.Key == s_Version) return hit.Value;
            var list = new List<Component>();
            foreach (Component c in s_Components)
            {
                if (c.m_Destroyed || !type.IsInstanceOfType(c)) continue;
                if (!c.m_GameObject.activeInHierarchy) continue;
                Behaviour b = c as Behaviour;
                if (!ReferenceEquals(b, null) && !b.enabled) continue;
                list.Add(c);
            }
            Component[] arr = list.ToArray();
            s_ActiveCache[type] = new KeyValuePair<int, Component[]>(s_Version, arr);
            return arr;
        }

        // Calls the method (private too) on the scripts of an active object: the one-parameter form
        // taking arg, else a parameterless one. Like Unity's SendMessage, disabled scripts get it too.
        internal static void SendMessage(GameObject go, string method, object arg)
        {
            if (Object.IsNull(go) || go.m_IsAsset || !go.activeInHierarchy) return;
            Type argType = arg != null ? arg.GetType() : null;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (ReferenceEquals(mb, null) || mb.m_Destroyed || !mb.m_Awoken) continue;
                MethodInfo m = argType != null ? EngineMessages.Find(mb.GetType(), method, argType) : null;
                if (m != null) EngineMessages.Call(mb, m, new object[] { arg });
                else EngineMessages.Call(mb, EngineMessages.Find(mb.GetType(), method, null));
            }
        }

        // ---- registry ----

        internal static void Register(GameObject go)
        {
            if (go.m_IsAsset) return;
            s_Objects.Add(go);
            s_Version++;
        }

        internal static void Register(Component c)
        {
            s_Version++;
            if (c.m_GameObject.m_IsAsset) return;
            s_Components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (!ReferenceEquals(mb, null)) s_Behaviours.Add(mb);
        }

        // A new component on go, without messages.
        internal static Component CreateComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("AddComponent: '" + type + "' is not a component type.");
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
            c.m_GameObject = go;
            go.m_Components.Add(c);
            Register(c);
            return c;
        }

        internal static void SetSceneDdol(GameObject go, bool ddol)
        {
            go.m_Ddol = ddol;
            foreach (Transform t in go.m_Transform.m_Children) SetSceneDdol(t.m_GameObject, ddol);
        }

        // ---- activation ----

        // Brings a script's messages in line with its state: Awake the first time its object is
        // active, OnEnable when it starts running (active and enabled), OnDisable when it stops.
        // Deactivation also stops its coroutines.
        internal static void Sync(MonoBehaviour mb)
        {
            if (s_BuildMode) return;
            GameObject go = mb.m_GameObject;
            if (go == null || go.m_IsAsset || go.m_Destroyed || mb.m_Destroyed) return;
            if (!go.activeInHierarchy)
            {
                if (mb.m_Running)
                {
                    mb.m_Running = false;
                    EngineMessages.Call(mb, EngineMessages.For(mb).OnDisable);
                }
                EngineCoroutines.StopAll(mb);
                return;
            }
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                EngineMessages.Call(mb, EngineMessages.For(mb).Awake);
                if (mb.m_Destroyed || !go.activeInHierarchy) return;
            }
            bool run = mb.enabled;
            if (run && !mb.m_Running)
            {
                mb.m_Running = true;
                EngineMessages.Call(mb, EngineMessages.For(mb).OnEnable);
            }
            else if (!run && mb.m_Running)
            {
                mb.m_Running = false;
                EngineMessages.Call(mb, EngineMessages.For(mb).OnDisable);
            }
        }

        internal static void SyncSubtree(GameObject go)
        {
            if (s_BuildMode || go == null || go.m_IsAsset || go.m_Destroyed) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (!ReferenceEquals(mb, null)) Sync(mb);
            }
            foreach (Transform t in go.m_Transform.m_Children.ToArray()) SyncSubtree(t.m_GameObject);
        }

        static void SyncAll()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray()) Sync(mb);
        }

        // ---- frame passes ----

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Running || mb.m_Started) continue;
                mb.m_Started = true;
                EngineMessages.Call(mb, EngineMessages.For(mb).Start);
            }
        }

        // 0 FixedUpdate, 1 Update, 2 LateUpdate: running scripts whose Start has run.
        static void RunPass(int which)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Running || !mb.m_Started) continue;
                EngineMessages m = EngineMessages.For(mb);
                MethodInfo mi = which == 0 ? m.FixedUpdate : which == 1 ? m.Update : m.LateUpdate;
                if (mi != null) EngineMessages.Call(mb, mi);
            }
        }

        static void Tick()
        {
            float dt = Time.deltaTime;
            foreach (Component c in ActiveOf(typeof(IEngineTicked)))
            {
                if (c.m_Destroyed) continue;
                try { ((IEngineTicked)c).EngineTick(dt); } catch (Exception e) { LogException(e); }
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj)
        {
            if (Object.IsNull(obj) || obj.m_PendingDestroy) return;
            obj.m_PendingDestroy = true;
            s_DestroyQueue.Add(obj);
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; guard < 1000 && s_DestroyQueue.Count > 0; guard++)
            {
                Object[] batch = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object o in batch)
                {
                    o.m_PendingDestroy = false;
                    DestroyNow(o);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            GameObject go = obj as GameObject;
            if (!ReferenceEquals(go, null))
            {
                if (go.m_IsAsset)
                {
                    Debug.LogError("Destroy: '" + go.name + "' is an asset and stays.");
                    return;
                }
                DestroyGameObject(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroy: the Transform of '" + obj.name + "' goes only with its game object.");
                return;
            }
            Component c = obj as Component;
            if (!ReferenceEquals(c, null))
            {
                if (c.m_GameObject != null && c.m_GameObject.m_IsAsset)
                {
                    Debug.LogError("Destroy: '" + c.name + "' is on an asset and stays.");
                    return;
                }
                DestroyComponent(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform t in go.m_Transform.m_Children) Collect(t.m_GameObject, list);
        }

        // OnDisable (running scripts) then OnDestroy (awoken scripts) over the whole hierarchy,
        // then everything in it compares equal to null.
        static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroying) return;
            var list = new List<GameObject>();
            Collect(go, list);
            foreach (GameObject g in list) g.m_Destroying = true;
            foreach (GameObject g in list)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (ReferenceEquals(mb, null) || mb.m_Destroyed || !mb.m_Running) continue;
                    mb.m_Running = false;
                    EngineMessages.Call(mb, EngineMessages.For(mb).OnDisable);
                }
            }
            foreach (GameObject g in list)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (ReferenceEquals(mb, null) || mb.m_Destroyed || !mb.m_Awoken) continue;
                    EngineMessages.Call(mb, EngineMessages.For(mb).OnDestroy);
                }
            }
            foreach (GameObject g in list)
            {
                foreach (Component c in g.m_Components)
                {
                    c.m_Destroyed = true;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (!ReferenceEquals(mb, null))
                    {
                        mb.m_Running = false;
                        EngineCoroutines.StopAll(mb);
                    }
                }
                g.m_Destroyed = true;
            }
            Transform p = go.m_Transform.m_Parent;
            if (p != null) p.m_Children.Remove(go.m_Transform);
            s_Version++;
            s_NeedCompact = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (!ReferenceEquals(mb, null))
            {
                if (mb.m_Running)
                {
                    mb.m_Running = false;
                    EngineMessages.Call(mb, EngineMessages.For(mb).OnDisable);
                }
                if (mb.m_Destroyed) return;
                if (mb.m_Awoken) EngineMessages.Call(mb, EngineMessages.For(mb).OnDestroy);
                EngineCoroutines.StopAll(mb);
            }
            c.m_Destroyed = true;
            if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
            s_Version++;
            s_NeedCompact = true;
        }

        static void Compact()
        {
            if (!s_NeedCompact) return;
            s_NeedCompact = false;
            s_Objects.RemoveAll(o => o.m_Destroyed);
            s_Components.RemoveAll(c => c.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        // ---- scenes ----

        static void LogMissingScene(string name)
        {
            Debug.LogError("LoadScene: no scene '" + name + "' in this build.");
        }

        // The load happens at the end of the frame; an async one first counts its progress up to 0.9.
        internal static AsyncOperation QueueLoad(string name, LoadSceneMode mode, bool async)
        {
            if (name == null || !s_Scenes.ContainsKey(name))
            {
                LogMissingScene(name);
                return null;
            }
            AsyncOperation op = async ? new AsyncOperation() : null;
            s_Loads.Add(new PendingLoad { name = name, mode = mode, op = op });
            return op;
        }

        static void ProcessLoads()
        {
            foreach (PendingLoad l in s_Loads.ToArray())
            {
                if (l.op != null && l.steps < 9)
                {
                    l.steps++;
                    // Progress climbs by 0.1 per frame for nine frames whatever the scene, and the
                    // load itself runs on the tenth frame's pass; in Unity, progress follows the
                    // actual loading work.
                    l.op.progress = Math.Min(0.9f, l.steps * 0.1f);
                    continue;
                }
                s_Loads.Remove(l);
                PerformLoad(l.name, l.mode);
                if (l.op != null)
                {
                    l.op.progress = 1f;
                    l.op.isDone = true;
                }
            }
        }

        // Single: every scene object not kept by DontDestroyOnLoad goes first. The builder runs with
        // Awake/OnEnable held back; then they run for the new active objects in creation order.
        static void PerformLoad(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in s_Objects.ToArray())
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_Ddol) DestroyGameObject(go);
                Compact();
                ActiveSceneName = name;
            }
            s_BuildMode = true;
            try
            {
                s_Scenes[name]();
            }
            catch (Exception e)
            {
                LogException(e);
            }
            finally
            {
                s_BuildMode = false;
            }
            SyncAll();
        }

        // ---- application ----

        internal static void Quit()
        {
            if (QuitRequested) return;
            // This only sets the flag and sends OnApplicationQuit, and frames go on as long as the
            // caller keeps calling Step, unlike a built Unity player, which exits.
            QuitRequested = true;
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Awoken || !mb.m_GameObject.activeInHierarchy) continue;
                EngineMessages.Call(mb, EngineMessages.For(mb).OnApplicationQuit);
            }
        }

        // As Unity logs an exception: "Type: message" and where it was thrown.
        internal static void LogException(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
            string st = e.StackTrace;
            if (!string.IsNullOrEmpty(st))
            {
                // Only the first line of the stack trace is printed; Unity's Debug.LogException
                // records the whole trace.
                string first = st.Split('\n')[0].Trim();
                Console.WriteLine("  " + first);
            }
        }
    }
}
