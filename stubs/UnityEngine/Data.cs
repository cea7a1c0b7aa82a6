// Stand-in for the game engine's saved preferences, its JSON serializer and resource loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    // Kept in one JSON file, the path of which the environment variable PLAYERPREFS_FILE gives
    // (default playerprefs.json in the working folder), so that a second run reads what the first saved.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json"; }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath), new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.None })
                        : new Dictionary<string, object>();
                }
                return values;
            }
        }

        // Forgets what was read, as a new run of the program would.
        internal static void Reload() { values = null; }

        private static void Set(string key, object value)
        {
            // Rewrites the whole file on every set. Unity keeps changes in memory until
            // PlayerPrefs.Save or a normal quit.
            Values[key ?? ""] = value;
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
        }

        private static T Get<T>(string key, T defaultValue)
        {
            if (!Values.TryGetValue(key ?? "", out object v) || v == null) return defaultValue;
            try
            {
                return typeof(T) == typeof(string) ? (v is string ? (T)v : defaultValue) : v is string ? defaultValue : (T)Convert.ChangeType(v, typeof(T));
            }
            catch (InvalidCastException)
            {
                return defaultValue;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key ?? ""); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, (double)value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
    }

    // The engine's rules: public fields and [SerializeField] fields, no properties, enums as
    // numbers, no references to engine objects.
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, settings); }

        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }

        public static void FromJsonOverwrite(string json, object objectToOverwrite) { JsonConvert.PopulateObject(json, objectToOverwrite, settings); }

        private sealed class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                List<MemberInfo> fields = new List<MemberInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                {
                    fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !Engine(f.FieldType)));
                }
                return fields;
            }

            private static bool Engine(Type t)
            {
                Type element = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : t;
                return typeof(Object).IsAssignableFrom(element) || typeof(Delegate).IsAssignableFrom(t);
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type type)
            {
                JsonObjectContract c = base.CreateObjectContract(type);
                if (type.GetConstructor(Type.EmptyTypes) == null && !type.IsValueType)
                {
                    c.DefaultCreator = () => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                    c.DefaultCreatorNonPublic = false;
                }
                return c;
            }
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        // Reads Resources/<path>.* beside the game's assembly.
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Only TextAsset is loaded here, and any other T gives null. Unity loads sprites,
            // audio clips and other asset types from Resources too.
            if (file == null || typeof(T) != typeof(TextAsset)) return null;
            return (T)(Object)new TextAsset(File.ReadAllText(file)) as T;
        }
    }
}
