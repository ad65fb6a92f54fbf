// Stand-in for Unity's Instantiate (Unity is not available here): copies serialized fields by reflection as Unity's serializer would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
#pragma warning disable SYSLIB0050 // IsSerializable/IsNotSerialized: what Unity's serializer also reads

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component)?.m_Go;
            if (src is null)
            {
                Object copy = (Object)New(original.GetType());
                Copy(original, copy, map, 0);
                copy.m_Name = original.name + "(Clone)";
                return copy;
            }
            GameObject root = Tree(src, map);
            root.m_Name = src.m_Name + "(Clone)";
            foreach (var pair in map.ToArray()) if (pair.Key is Component) Copy(pair.Key, pair.Value, map, 0);
            if (parent != null) { root.m_Transform.m_Parent = parent; parent.m_Children.Add(root.m_Transform); }
            Host.AwakeAll();
            return map[original];
        }

        /// New objects and component instances (field initializers run), fields copied later.
        static GameObject Tree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.m_Name) { m_Active = src.m_Active };
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            foreach (Component c in src.m_Comps) if (!(c is Transform)) map[c] = go.Attach(c.GetType());
            foreach (Transform child in src.m_Transform.m_Children)
            {
                GameObject clone = Tree(child.m_Go, map);
                clone.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(clone.m_Transform);
            }
            return go;
        }

        /// Serialized fields: public or [SerializeField], base classes' too; not [NonSerialized], static or readonly.
        static FieldInfo[] Fields(Type type)
        {
            if (s_Fields.TryGetValue(type, out FieldInfo[] fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType)));
            return s_Fields[type] = list.ToArray();
        }

        static void Copy(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Value(f.GetValue(src), f.FieldType, map, depth));
        }

        /// References into the cloned hierarchy are remapped; classes, arrays and lists are new (null ones too, as Unity's serializer makes them).
        static object Value(object v, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (v is Object o) return map.TryGetValue(o, out Object clone) ? clone : o;
            // Past this depth, the copy shares the original's class, array or list instance.
            // Unity's serializer never shares such instances between original and clone, and it
            // stops at its own depth limit instead.
            if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || depth > 9) return v;
            if (type.IsArray)
            {
                Type e = type.GetElementType();
                var a = (Array)v;
                Array n = Array.CreateInstance(e, a?.Length ?? 0);
                for (int i = 0; i < n.Length; i++) n.SetValue(Value(a.GetValue(i), e, map, depth + 1), i);
                return n;
            }
            object copy = New(v?.GetType() ?? type);
            if (copy is IList list)
            {
                list.Clear();
                if (v != null) foreach (object x in (IList)v) list.Add(Value(x, type.GetGenericArguments()[0], map, depth + 1));
            }
            else if (v != null) Copy(v, copy, map, depth + 1);
            return copy;
        }

        static bool Serializable(Type t) =>
            t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsArray ? t.GetArrayRank() == 1 && Serializable(t.GetElementType())
            : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? Serializable(t.GetGenericArguments()[0])
            : t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
                && (typeof(UnityEventBase).IsAssignableFrom(t) || t.IsSerializable && !(t.Namespace ?? "").StartsWith("System")));

        static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }
    }
}
