// Stand-in for Unity's serializer rules: which fields are serialized, their defaults, and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serializer
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Public or [SerializeField] instance fields of a script, ScriptableObject or [Serializable] type, base classes first.
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            Stack<Type> chain = new Stack<Type>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
            {
                chain.Push(t);
            }
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(All))
                {
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        && IsSerializable(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        static bool IsSerializable(Type t)
        {
            // Nested containers pass this test (arrays of arrays, multidimensional arrays, lists
            // of arrays or lists), while Unity's serializer skips such fields.
            if (t.IsArray)
            {
                return IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || t.Namespace == "UnityEngine" && t.IsValueType || IsPlainSerializable(t);
        }

        static bool IsPlainSerializable(Type t)
        {
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType && !t.IsPrimitive
                && t != typeof(string) && (t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null);
        }

        internal static object New(Type t)
        {
            object o = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            ApplyDefaults(o);
            return o;
        }

        // Unity's defaults for serialized fields left null: empty arrays and lists, "", new [Serializable] objects.
        internal static void ApplyDefaults(object o, int depth = 0)
        {
            if (o == null || depth > 7)
            {
                return;
            }
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                Type t = f.FieldType;
                if (f.GetValue(o) != null || t.IsValueType || typeof(Object).IsAssignableFrom(t))
                {
                    continue;
                }
                if (t == typeof(string))
                {
                    f.SetValue(o, "");
                }
                else if (t.IsArray)
                {
                    f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if (t.IsGenericType)
                {
                    f.SetValue(o, Activator.CreateInstance(t));
                }
                else if (depth < 7)
                {
                    object value = Activator.CreateInstance(t, true);
                    ApplyDefaults(value, depth + 1);
                    f.SetValue(o, value);
                }
            }
        }
    }

    internal static class Cloner
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent, Action<Transform> place = null)
        {
            if (original is ScriptableObject so)
            {
                ScriptableObject copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, Serializer.Fields(so.GetType()), new Dictionary<Object, Object>());
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, pair.Value, FieldsOf(c), map);
                }
            }
            clone.transform.localPos = source.transform.localPos;
            clone.transform.localRot = source.transform.localRot;
            clone.transform.localScl = source.transform.localScl;
            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            place?.Invoke(clone.transform);
            clone.active = source.active;
            if (clone.activeInHierarchy)
            {
                Engine.ActivationChanged(clone, true);
            }
            return map[original];
        }

        // Copies the objects and their components with no messages sent; the root stays inactive until done.
        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.active = false;
            map[source] = go;
            map[source.transform] = go.transform;
            ((RectTransform)go.transform).size = ((RectTransform)source.transform).size;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                if (c is Behaviour b)
                {
                    ((Behaviour)copy).enabled = b.enabled;
                }
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject sub = CloneTree(child.gameObject, map);
                sub.active = child.gameObject.active;
                sub.transform.SetParent(go.transform, false);
                sub.transform.localPos = child.localPos;
                sub.transform.localRot = child.localRot;
                sub.transform.localScl = child.localScl;
            }
            return go;
        }

        // Scripts copy their serialized fields; engine components copy all their own state.
        static IEnumerable<FieldInfo> FieldsOf(Component c)
        {
            if (c is MonoBehaviour && c.GetType().Assembly != typeof(Object).Assembly)
            {
                return Serializer.Fields(c.GetType());
            }
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = c.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                fields.AddRange(t.GetFields(All));
            }
            return fields;
        }

        static void CopyFields(object from, object to, IEnumerable<FieldInfo> fields, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in fields)
            {
                if (Copyable(f.FieldType))
                {
                    f.SetValue(to, CloneValue(f.GetValue(from), map));
                }
            }
        }

        static bool Copyable(Type t)
        {
            return t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t)
                || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return value;
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                    {
                        arr.SetValue(CloneValue(a.GetValue(i), map), i);
                    }
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    IList copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        copy.Add(CloneValue(item, map));
                    }
                    return copy;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || !t.IsSerializable)
            {
                return value;
            }
            object clone = RuntimeHelpers.GetUninitializedObject(t);
            for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
            {
                foreach (FieldInfo f in b.GetFields(All))
                {
                    f.SetValue(clone, CloneValue(f.GetValue(value), map));
                }
            }
            return clone;
        }
    }
}
