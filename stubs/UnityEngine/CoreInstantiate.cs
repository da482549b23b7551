// Stand-in for the Unity engine (UnityEngine, engine internals): Instantiate's copy of an object hierarchy and its components' fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // The copy is made the way Unity's serializer makes it:
    // - every GameObject (name, tag, layer, activeSelf), Transform (local values) and component of
    //   the hierarchy is created anew; component constructors (field initializers) run;
    // - fields of the game's scripts that Unity serializes (public or [SerializeField]; not static,
    //   readonly or [NonSerialized]; of a serializable type: primitives, enums, strings, engine
    //   types, Objects, one-dimensional arrays and List<T> of those, [Serializable] classes and
    //   structs) are copied by value; the rest keep what the constructor gave them;
    // - the engine's own components (this assembly) have all their fields copied, collections and
    //   engine helper objects deeply, and delegates pointed at the copies;
    // - references to Objects inside the copied hierarchy point at the copies; other Objects are shared.
    internal static class EngineCloner
    {
        static readonly Assembly s_Engine = typeof(Object).Assembly;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, bool setPose, Vector3 pos, Quaternion rot)
        {
            if (Object.IsNull(original))
                throw new ArgumentException("Instantiate: the original is null.");
            if (!ReferenceEquals(parent, null) && parent.m_Destroyed) parent = null;

            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (!ReferenceEquals(srcComp, null)) srcGo = srcComp.m_GameObject;
            if (ReferenceEquals(srcGo, null))
            {
                // Sprites, clips, text assets...: a field-by-field copy.
                Object copy = original.EngineMemberwiseClone();
                copy.m_InstanceId = new Object().m_InstanceId;
                copy.m_Destroyed = false;
                copy.m_PendingDestroy = false;
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(srcGo, map, pairs);
            foreach (var p in pairs) CopyComponent(p.Key, p.Value, map);
            root.m_Name = srcGo.m_Name + "(Clone)";

            if (!ReferenceEquals(parent, null)) root.m_Transform.EngineSetParent(parent, worldStays);
            if (setPose)
            {
                root.m_Transform.position = pos;
                root.m_Transform.rotation = rot;
            }
            EngineHost.s_Version++;
            EngineHost.SyncSubtree(root);
            return ReferenceEquals(srcComp, null) ? (Object)root : (Object)map[srcComp];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.m_Name);
            go.m_Tag = src.m_Tag;
            go.m_Layer = src.m_Layer;
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            Transform st = src.m_Transform, t = go.m_Transform;
            map[st] = t;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            t.m_HasEuler = st.m_HasEuler;
            t.m_LocalEuler = st.m_LocalEuler;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component nc = EngineHost.CreateComponent(go, c.GetType());
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in st.m_Children)
            {
                if (child.m_Destroyed) continue;
                GameObject cg = CloneTree(child.m_GameObject, map, pairs);
                cg.m_Transform.m_Parent = t;
                t.m_Children.Add(cg.m_Transform);
            }
            return go;
        }

        // ---- field plans ----

        sealed class Plan
        {
            public FieldInfo[] engine;
            public FieldInfo[] game;
        }

        static readonly Dictionary<Type, Plan> s_Plans = new Dictionary<Type, Plan>();

        static Plan PlanFor(Type type)
        {
            Plan plan;
            if (s_Plans.TryGetValue(type, out plan)) return plan;
            var engine = new List<FieldInfo>();
            var game = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                bool isEngine = t.Assembly == s_Engine;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (NotSerialized(f) || f.IsLiteral) continue;
                    if (isEngine) engine.Add(f);
                    else if (IsSerializedField(f)) game.Add(f);
                }
            }
            plan = new Plan { engine = engine.ToArray(), game = game.ToArray() };
            s_Plans[type] = plan;
            return plan;
        }

        static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
        {
            Plan plan = PlanFor(src.GetType());
            foreach (FieldInfo f in plan.engine) f.SetValue(dst, CopyEngineValue(f.GetValue(src), map));
            foreach (FieldInfo f in plan.game)
            {
                object v = f.GetValue(src);
                // A null field of a [Serializable] game class is skipped, so the copy keeps
                // whatever its constructor set, possibly null; Unity's serializer cannot store
                // null for such a field and gives the copy a new instance with default field
                // values instead.
                if (v == null && IsSerializableGameType(f.FieldType)) continue;
                f.SetValue(dst, CopyGameValue(v, f.FieldType, map, 0));
            }
        }

        // ---- game fields: Unity's serialization rules ----

        static readonly Dictionary<FieldInfo, bool> s_Serialized = new Dictionary<FieldInfo, bool>();

        static bool IsSerializedField(FieldInfo f)
        {
            bool ok;
            if (s_Serialized.TryGetValue(f, out ok)) return ok;
            // Backing fields of auto-properties marked [field: SerializeField] carry
            // CompilerGeneratedAttribute and so are never copied here, though Unity serializes
            // them; [SerializeReference] is not checked either, so such fields follow the by-value
            // rules or, for interface and abstract types, are left with the constructor's value.
            ok = !f.IsStatic && !f.IsInitOnly && !NotSerialized(f) && !f.IsLiteral
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                && !f.IsDefined(typeof(CompilerGeneratedAttribute), false)
                && IsSerializableType(f.FieldType, true);
            s_Serialized[f] = ok;
            return ok;
        }

        // [NonSerialized] (the engine's bookkeeping fields carry it too).
        static bool NotSerialized(FieldInfo f)
        {
#pragma warning disable SYSLIB0050
            return (f.Attributes & FieldAttributes.NotSerialized) != 0;
#pragma warning restore SYSLIB0050
        }

        static bool IsSystemAssembly(Assembly a)
        {
            string n = a.GetName().Name;
            return a == typeof(object).Assembly || n.StartsWith("System", StringComparison.Ordinal) || n == "mscorlib" || n == "netstandard";
        }

        static bool IsSerializableType(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsPointer || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray)
                return allowCollection && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return allowCollection && IsSerializableType(t.GetGenericArguments()[0], false);
            if (t.Assembly == s_Engine) return !t.IsAbstract;
            return IsSerializableGameType(t);
        }

        // A [Serializable] class or struct of the game.
        static bool IsSerializableGameType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t.IsArray || t.IsAbstract || t.IsInterface) return false;
            if (t.Assembly == s_Engine || IsSystemAssembly(t.Assembly)) return false;
            if (typeof(Object).IsAssignableFrom(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyGameValue(object v, Type declared, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) return Remap(o, map);
            if (declared.IsPrimitive || declared.IsEnum || v is string) return v;
            if (declared.Assembly == s_Engine) return CopyEngineValue(v, map);
            if (declared.IsArray)
            {
                Type et = declared.GetElementType();
                Array a = (Array)v;
                Array na = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyGameValue(a.GetValue(i), et, map, depth), i);
                return na;
            }
            if (declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = declared.GetGenericArguments()[0];
                IList nl = (IList)Activator.CreateInstance(declared);
                foreach (object x in (IList)v) nl.Add(CopyGameValue(x, et, map, depth));
                return nl;
            }
            if (depth >= 10) return null;
            // A [Serializable] class or struct: a new one with its serialized fields copied.
            object n = NewInstance(declared);
            for (Type t = declared; t != null && t != typeof(object) && t != typeof(ValueType) && !IsSystemAssembly(t.Assembly); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!IsSerializedField(f)) continue;
                    object fv = f.GetValue(v);
                    if (fv == null && IsSerializableGameType(f.FieldType)) continue;
                    f.SetValue(n, CopyGameValue(fv, f.FieldType, map, depth + 1));
                }
            }
            return n;
        }

        static object NewInstance(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            ConstructorInfo ci = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ci != null)
            {
                try { return ci.Invoke(null); } catch (TargetInvocationException) { }
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        // ---- engine fields: everything, deeply ----

        static readonly Dictionary<Type, bool> s_StructNeedsDeep = new Dictionary<Type, bool>();

        static bool NeedsDeep(Type t)
        {
            bool deep;
            if (s_StructNeedsDeep.TryGetValue(t, out deep)) return deep;
            s_StructNeedsDeep[t] = false;
            for (Type b = t; b != null && b != typeof(ValueType); b = b.BaseType)
            {
                foreach (FieldInfo f in b.GetFields(Fields))
                {
                    Type ft = f.FieldType;
                    if (ft.IsPrimitive || ft.IsEnum || ft == typeof(string) || ft.IsPointer) continue;
                    if (!ft.IsValueType || NeedsDeep(ft)) { deep = true; break; }
                }
            }
            s_StructNeedsDeep[t] = deep;
            return deep;
        }

        static object CopyEngineValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) return Remap(o, map);
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            Delegate d = v as Delegate;
            if (d != null) return RemapDelegate(d, map);
            if (t.IsValueType)
            {
                if (!NeedsDeep(t)) return v;
                object box = v; // GetValue gave a fresh box
                for (Type b = t; b != null && b != typeof(ValueType); b = b.BaseType)
                    foreach (FieldInfo f in b.GetFields(Fields)) f.SetValue(box, CopyEngineValue(f.GetValue(box), map));
                return box;
            }
            object done;
            if (map.TryGetValue(v, out done)) return done;
            if (t.IsArray)
            {
                Array a = (Array)v;
                if (t.GetArrayRank() != 1) return a.Clone();
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyEngineValue(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType)
            {
                Type g = t.GetGenericTypeDefinition();
                if (g == typeof(List<>))
                {
                    IList nl = (IList)Activator.CreateInstance(t);
                    map[v] = nl;
                    foreach (object x in (IList)v) nl.Add(CopyEngineValue(x, map));
                    return nl;
                }
                if (g == typeof(Dictionary<,>))
                {
                    IDictionary nd = (IDictionary)Activator.CreateInstance(t);
                    map[v] = nd;
                    foreach (DictionaryEntry e in (IDictionary)v) nd[CopyEngineValue(e.Key, map)] = CopyEngineValue(e.Value, map);
                    return nd;
                }
                if (g == typeof(HashSet<>))
                {
                    object ns = Activator.CreateInstance(t);
                    map[v] = ns;
                    MethodInfo add = t.GetMethod("Add");
                    foreach (object x in (IEnumerable)v) add.Invoke(ns, new[] { CopyEngineValue(x, map) });
                    return ns;
                }
            }
            if (t.Assembly == s_Engine)
            {
                object n = RuntimeHelpers.GetUninitializedObject(t);
                map[v] = n;
                for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                    foreach (FieldInfo f in b.GetFields(Fields)) f.SetValue(n, CopyEngineValue(f.GetValue(v), map));
                return n;
            }
            return v;
        }

        static object Remap(Object o, Dictionary<object, object> map)
        {
            object n;
            return map.TryGetValue(o, out n) ? n : o;
        }

        // A listener bound to an object of the copied hierarchy (directly, or through a lambda's
        // captured variables) is bound to the copy, as Unity does with persistent listeners.
        static Delegate RemapDelegate(Delegate d, Dictionary<object, object> map)
        {
            Delegate[] parts = d.GetInvocationList();
            if (parts.Length > 1)
            {
                Delegate result = null;
                foreach (Delegate p in parts) result = Delegate.Combine(result, RemapDelegate(p, map));
                return result;
            }
            object target = d.Target;
            if (target == null) return d;
            object nt = RemapTarget(target, map, 0);
            if (ReferenceEquals(nt, target)) return d;
            return Delegate.CreateDelegate(d.GetType(), nt, d.Method);
        }

        static object RemapTarget(object target, Dictionary<object, object> map, int depth)
        {
            Object o = target as Object;
            if (!ReferenceEquals(o, null)) return Remap(o, map);
            Type t = target.GetType();
            if (depth > 4 || t.IsValueType || !t.IsDefined(typeof(CompilerGeneratedAttribute), false)) return target;
            object done;
            if (map.TryGetValue(target, out done)) return done;
            FieldInfo[] fs = t.GetFields(Fields);
            object[] vals = new object[fs.Length];
            bool changed = false;
            for (int i = 0; i < fs.Length; i++)
            {
                object fv = fs[i].GetValue(target);
                vals[i] = fv == null ? null : RemapTarget(fv, map, depth + 1);
                if (!ReferenceEquals(vals[i], fv)) changed = true;
            }
            if (!changed) return target;
            object n = RuntimeHelpers.GetUninitializedObject(t);
            for (int i = 0; i < fs.Length; i++) fs[i].SetValue(n, vals[i]);
            map[target] = n;
            return n;
        }
    }
}
