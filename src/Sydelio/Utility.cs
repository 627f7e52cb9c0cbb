/*
 * Static helpers that keep data as JSON strings in PlayerPrefs through JsonUtility, load
 * ScriptableObject defaults from Resources, and list enum names. The load methods either read an
 * existing key or build a value from an asset and save it at once, so later loads find the key.
 * Lists go through a private wrapper because JsonUtility only handles an object at the top level.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
namespace Sydelio
{
    public static class Utility
    {
        public static void SaveData<T>(T data, string key)
        {
            string json = JsonUtility.ToJson(data);
            PlayerPrefs.SetString(key, json);
        }
        /// <summary>
        /// Always clones the Resources asset and writes the clone under key, replacing anything
        /// stored there. Instantiate works on a copy, so the loaded asset itself is not changed.
        /// </summary>
        public static T LoadDataScripableObj<T>(string key,string pathAsset=null) where T : ScriptableObject, new()
        { 
            T so = MonoBehaviour.Instantiate(Resources.Load<T>(pathAsset));

            SaveData(so, key);

            return so;
        }
        public static T LoadDataScriptableObject<T> (string const_key, string pathAsset = null) where T:ScriptableObject , new()
        {
            // Lay data da luu tru neu co
            string json = PlayerPrefs.GetString(const_key, null);
            // truong hop da tung luu data
            if (!string.IsNullOrEmpty(json))
            {
                // A fresh instance is filled from the stored JSON. FromJsonOverwrite sets only the
                // fields the JSON contains, so every other field keeps its default.
                T so = ScriptableObject.CreateInstance<T>();

                // override data from json
                JsonUtility.FromJsonOverwrite(json, so);

                return so;
            } //neu chua luu thi lay

            //tao data
            T so_tao = MonoBehaviour.Instantiate(Resources.Load<T>(pathAsset));

            //Luu tru data
            SaveData(so_tao, const_key);

            return so_tao;

        }
        // khong can key
        public static T LoadScriptableObject<T>(string pathAsset = null) where T : ScriptableObject
        {
            return Resources.Load<T>(pathAsset);
        }

        public static T ChangeJsonToObject<T>(string jsonString)
        {
            return JsonUtility.FromJson<T>(jsonString);
        }

        public static void OverrideJsonObject<T>(T obj, string jsonString)
        {
            JsonUtility.FromJsonOverwrite(jsonString, obj);
        }

        public static string CreateJsonFromObject<T>(T obj)
        {
            return JsonUtility.ToJson(obj);
        }

        public static void SaveDataJson <T >(T obj, string key)
        {
           string jsonString = CreateJsonFromObject(obj);
           PlayerPrefs.SetString(key, jsonString);
           
        }
        public static T LoadDataJson<T>(string key)
        {
            T obj = ChangeJsonToObject<T>(string.Empty);
            // When the key exists, the stored string is parsed and returned. Otherwise a message
            // is logged and the value built before the check is returned.
            if (PlayerPrefs.HasKey(key))
            {
               string jsonObj= PlayerPrefs.GetString(key);
               obj=ChangeJsonToObject<T>(jsonObj);
                return obj;
            }
            Debug.Log("Not exists key!");
            return obj;
        }
        // Hàm convert enum sang mảng string
        public static string[] GetStringOfType<T>()
        {
            // Names come out ordered by underlying value. For example, enum { Low = 1, High = 0 }
            // gives ["High", "Low"].
            return Enum.GetValues(typeof(T))
                       .Cast<Enum>()
                       .Select(v => v.ToString())
                       .ToArray();
        }
        public static List<T> FromJson<T>(string json)
        {
            if (json == string.Empty)
                return new List<T>();

            // Expects the shape {"Items":[...]} that the ToJson overloads below write.
            Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
            return wrapper.Items;
        }
        public static string ToJson<T>(List<T> array)
        {
            return JsonUtility.ToJson(new Wrapper<T>
            {
                Items = array
            });
        }
        public static string ToJson<T>(List<T> array, bool prettyPrint)
        {
            return JsonUtility.ToJson(new Wrapper<T>
            {
                Items = array
            }, prettyPrint);
        }
        [Serializable]
        private class Wrapper<T>
        {
            public List<T> Items;
        }
    }
}
