// Stand-in for the Unity engine (UnityEngine, engine internals): script messages found by name through reflection, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // The message methods of one script type (null where the type has none).
    internal sealed class EngineMessages
    {
        internal MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit, OnMouseDown;

        static readonly Dictionary<Type, EngineMessages> s_Tables = new Dictionary<Type, EngineMessages>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> s_Named = new Dictionary<(Type, string, Type), MethodInfo>();

        internal static EngineMessages For(MonoBehaviour mb)
        {
            if (mb.m_Messages != null) return mb.m_Messages;
            Type t = mb.GetType();
            EngineMessages m;
            if (!s_Tables.TryGetValue(t, out m))
            {
                m = new EngineMessages
                {
                    Awake = Find(t, "Awake", null),
                    OnEnable = Find(t, "OnEnable", null),
                    Start = Find(t, "Start", null),
                    FixedUpdate = Find(t, "FixedUpdate", null),
                    Update = Find(t, "Update", null),
                    LateUpdate = Find(t, "LateUpdate", null),
                    OnDisable = Find(t, "OnDisable", null),
                    OnDestroy = Find(t, "OnDestroy", null),
                    OnApplicationQuit = Find(t, "OnApplicationQuit", null),
                    OnMouseDown = Find(t, "OnMouseDown", null),
                };
                s_Tables[t] = m;
            }
            mb.m_Messages = m;
            return m;
        }

        // An instance method (private too, the most derived first) with no parameter, or, when
        // argType is given, one parameter that takes an argType value.
        internal static MethodInfo Find(Type type, string name, Type argType)
        {
            var key = (type, name, argType);
            MethodInfo found;
            if (s_Named.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (argType == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType))
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            s_Named[key] = found;
            return found;
        }

        // Runs a message; an exception is logged as Unity logs it and the frame goes on.
        // A message written as a coroutine (returning IEnumerator) is started as one.
        internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args = null)
        {
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
                IEnumerator e = r as IEnumerator;
                if (e != null && !mb.m_Destroyed) mb.StartCoroutine(e);
            }
            catch (Exception e)
            {
                EngineHost.LogException(e);
            }
        }
    }

    internal static class EngineCoroutines
    {
        internal static readonly List<Coroutine> s_All = new List<Coroutine>();

        // Runs the routine at once up to its first yield.
        internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            MissingReferenceException.ThrowIfDestroyed(mb);
            GameObject go = mb.m_GameObject;
            if (go == null || go.m_IsAsset || !go.activeInHierarchy)
            {
                Debug.LogError("StartCoroutine: '" + mb.name + "' is not active, so nothing runs.");
                return null;
            }
            var co = new Coroutine { m_Owner = mb };
            co.m_Stack.Add(routine);
            s_All.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack[co.m_Stack.Count - 1];
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    EngineHost.LogException(e);
                    co.m_Done = true;
                    return;
                }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.RemoveAt(co.m_Stack.Count - 1);
                    if (co.m_Stack.Count == 0)
                    {
                        co.m_Done = true;
                        ResumeWaiters(co);
                    }
                    continue;
                }
                object cur = top.Current;
                IEnumerator nested = cur as IEnumerator;
                if (nested != null)
                {
                    co.m_Stack.Add(nested);
                    continue;
                }
                co.m_Wait = cur;
                co.m_YieldFrame = EngineHost.Frame;
                return;
            }
        }

        // Coroutines waiting on one that just finished go on at once, as in Unity.
        static void ResumeWaiters(Coroutine finished)
        {
            foreach (Coroutine w in s_All.ToArray())
            {
                if (w.m_Done || !ReferenceEquals(w.m_Wait, finished) || w.m_YieldFrame >= EngineHost.Frame) continue;
                MonoBehaviour mb = w.m_Owner;
                if (mb.m_Destroyed || mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy) continue;
                Advance(w);
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.m_YieldFrame >= EngineHost.Frame) return false;
            object w = co.m_Wait;
            if (w == null) return true;
            AsyncOperation op = w as AsyncOperation;
            if (op != null) return op.isDone;
            Coroutine c = w as Coroutine;
            if (c != null) return c.m_Done;
            // A yielded object of any other type resumes on the next frame, just as null does;
            // Unity's own yield instructions, such as WaitForSeconds, instead wait for the time or
            // the point in the frame that they name.
            return true;
        }

        // After Update: resumes every coroutine whose wait is over (in start order).
        internal static void RunAll()
        {
            Coroutine[] snap = s_All.ToArray();
            foreach (Coroutine co in snap)
            {
                if (co.m_Done) continue;
                MonoBehaviour mb = co.m_Owner;
                if (mb.m_Destroyed || mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy)
                {
                    co.m_Done = true;
                    continue;
                }
                if (Ready(co)) Advance(co);
            }
            s_All.RemoveAll(c => c.m_Done);
        }

        internal static void StopAll(MonoBehaviour mb)
        {
            foreach (Coroutine c in s_All)
                if (ReferenceEquals(c.m_Owner, mb)) c.m_Done = true;
        }
    }
}
