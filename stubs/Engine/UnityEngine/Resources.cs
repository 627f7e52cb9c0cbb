// Stand-in for UnityEngine.Resources: Load<T>(path) fills a T from Resources/<path>.json beside the game assembly.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        static Resources()
        {
            Engine.Resetting += loaded.Clear;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (loaded.TryGetValue((path, typeof(T)), out Object asset))
            {
                return (T)asset;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            // Only ScriptableObject types load here, while Unity also loads prefabs, sprites and
            // other assets, which give null in this stub.
            if (!File.Exists(file) || !typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
            {
                return null;
            }
            T obj = (T)Serializer.New(typeof(T));
            JsonUtility.FromJsonOverwrite(File.ReadAllText(file), obj);
            obj.name = Path.GetFileName(path);
            loaded[(path, typeof(T))] = obj;
            return obj;
        }
    }
}
