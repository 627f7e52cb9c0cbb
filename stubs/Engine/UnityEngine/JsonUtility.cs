// Stand-in for UnityEngine.JsonUtility: Unity's serialized fields to and from JSON, parsed by Newtonsoft.Json.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            return obj == null ? "" : Write(obj, 0).ToString(prettyPrint ? Formatting.Indented : Formatting.None);
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            object obj = Serializer.New(typeof(T));
            // Malformed JSON throws Newtonsoft's JsonReaderException here; Unity throws
            // ArgumentException for it.
            Read(JObject.Parse(json), obj);
            return (T)obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (!string.IsNullOrEmpty(json))
            {
                Read(JObject.Parse(json), objectToOverwrite);
            }
        }

        static JToken Write(object value, int depth)
        {
            switch (value)
            {
                case null:
                    return JValue.CreateNull();
                case Object o:
                    return new JObject { ["instanceID"] = o.GetInstanceID() };
                case string s:
                    return new JValue(s);
                case Enum e:
                    return new JValue(System.Convert.ToInt64(e, CultureInfo.InvariantCulture));
                case IList list:
                    JArray arr = new JArray();
                    foreach (object item in list)
                    {
                        arr.Add(Write(item, depth + 1));
                    }
                    return arr;
            }
            if (value.GetType().IsPrimitive)
            {
                return new JValue(value);
            }
            JObject json = new JObject();
            foreach (FieldInfo f in Serializer.Fields(value.GetType()))
            {
                if (depth < 10)
                {
                    // A null string field is written as an empty string as in Unity, but a null
                    // list or class field becomes JSON null, where Unity writes an empty array or
                    // an object of default values.
                    json[f.Name] = Write(f.GetValue(value) ?? (f.FieldType == typeof(string) ? "" : null), depth + 1);
                }
            }
            return json;
        }

        static void Read(JObject json, object target)
        {
            foreach (FieldInfo f in Serializer.Fields(target.GetType()))
            {
                if (json.TryGetValue(f.Name, out JToken token) && !typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    f.SetValue(target, Convert(token, f.FieldType, f.GetValue(target)));
                }
            }
        }

        static object Convert(JToken token, Type type, object current)
        {
            if (type.IsArray || type.IsGenericType && typeof(IList).IsAssignableFrom(type))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                JArray arr = token as JArray ?? new JArray();
                IList list = type.IsArray ? Array.CreateInstance(element, arr.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < arr.Count; i++)
                {
                    object item = Convert(arr[i], element, null);
                    if (type.IsArray)
                    {
                        list[i] = item;
                    }
                    else
                    {
                        list.Add(item);
                    }
                }
                return list;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, token.Type == JTokenType.String ? Enum.Parse(type, (string)token) : token.ToObject<long>());
            }
            if (type.IsPrimitive || type == typeof(string))
            {
                return token.Type == JTokenType.Null ? current : token.ToObject(type);
            }
            object obj = current ?? Serializer.New(type);
            if (token is JObject o)
            {
                Read(o, obj);
            }
            return obj;
        }
    }
}
