// Stand-in for what the editor's scene would hold: blank placeholders for references nobody sets.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public static class Placeholder
    {
        // Makes an inactive object carrying T with its references filled; activate it when wired.
        public static T Make<T>(string name, Transform parent = null) where T : Component
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            T c = typeof(T) == typeof(Transform) || typeof(T) == typeof(RectTransform) ? (T)(Component)go.transform : go.AddComponent<T>();
            Fill(c);
            return c;
        }

        // Gives every unset engine reference of a script a blank stand-in: a child object carrying the
        // field's component, or an empty asset. The game's own scripts and configs are left to the caller.
        public static void Fill(Component owner)
        {
            Fill(owner, owner, 0);
        }

        static void Fill(Component owner, object target, int depth)
        {
            foreach (FieldInfo f in Serializer.Fields(target.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(target);
                if (typeof(Object).IsAssignableFrom(t) && (Object)value == null)
                {
                    f.SetValue(target, Blank(t, f.Name, owner.transform));
                }
                else if (depth < 3 && value != null && !t.IsValueType && !(value is IEnumerable) && !typeof(Object).IsAssignableFrom(t))
                {
                    Fill(owner, value, depth + 1);
                }
            }
        }

        public static Object Blank(Type t, string name, Transform parent)
        {
            if (t.Assembly != typeof(Object).Assembly || t.IsAbstract && t != typeof(Object))
            {
                return null;
            }
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                GameObject go = new GameObject(name);
                go.transform.SetParent(parent, false);
                if (t == typeof(GameObject))
                {
                    return go;
                }
                return typeof(Transform).IsAssignableFrom(t) ? go.transform : go.AddComponent(t);
            }
            if (t == typeof(Object) || t.GetConstructor(Type.EmptyTypes) == null)
            {
                return null;
            }
            Object asset = (Object)Serializer.New(t);
            asset.name = name;
            return asset;
        }
    }
}
