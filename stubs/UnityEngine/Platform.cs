// Stand-in for the Unity engine: stored preferences, JSON, the system language, resources and
// input that the host sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>Kept in a JSON file: PLAYERPREFS_FILE, else playerprefs.json in the working folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";

        static Dictionary<string, string> stored
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(path)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void reload()
        {
            values = null;
        }

        public static bool HasKey(string key) => stored.ContainsKey(key);

        public static string GetString(string key) => stored.TryGetValue(key, out string value) ? value : string.Empty;

        public static void SetString(string key, string value)
        {
            stored[key] = value;
        }

        public static void DeleteKey(string key)
        {
            stored.Remove(key);
        }

        /// <summary>
        /// Only this call writes the file; Unity also writes preferences to disk when the
        /// application quits, which this stub does not.
        /// </summary>
        public static void Save()
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(stored, Formatting.Indented));
        }
    }

    /// <summary>Public and [SerializeField] fields only; objects are made without calling a constructor.</summary>
    public static class JsonUtility
    {
        class FieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return new List<MemberInfo>(Engine.serializedFields(objectType));
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                contract.DefaultCreatorNonPublic = false;
                return contract;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsResolver() };

        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
    }

    /// <summary>
    /// Holds only four languages, where Unity's SystemLanguage has many more.
    /// </summary>
    public enum SystemLanguage
    {
        Belarusian,
        English,
        Russian,
        Ukrainian
    }

    public static class Application
    {
        /// <summary>From the environment's LANG: ru, uk and be map to Russian, Ukrainian and Belarusian; else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                if (lang.StartsWith("ru"))
                {
                    return SystemLanguage.Russian;
                }
                if (lang.StartsWith("uk"))
                {
                    return SystemLanguage.Ukrainian;
                }
                if (lang.StartsWith("be"))
                {
                    return SystemLanguage.Belarusian;
                }
                return SystemLanguage.English;
            }
        }
    }

    public static class Resources
    {
        /// <summary>The prefab the host registered under that name, or null.</summary>
        public static Object Load(string path)
        {
            return Engine.resources.TryGetValue(path, out Object asset) ? asset : null;
        }
    }

    public struct Touch
    {
        public int fingerId;
    }

    /// <summary>The host's loop sets what the scripts read.</summary>
    public static class Input
    {
        public static int touchCount { get; set; }
        public static bool anyKey { get; set; }
        public static bool anyKeyDown { get; set; }
        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// Gives a Touch with only fingerId set, to the index; Unity's Touch also carries position,
        /// phase and more.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch { fingerId = index };

        /// <summary>No named buttons here: a touch is what the scripts read.</summary>
        public static bool GetButtonUp(string buttonName) => false;

        internal static void reset()
        {
            touchCount = 0;
            anyKey = false;
            anyKeyDown = false;
            mousePosition = Vector3.zero;
        }
    }
}
