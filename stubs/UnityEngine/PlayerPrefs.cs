// Stand-in for Unity's PlayerPrefs (not the engine; keys kept in a JSON file, UnityHost.PrefsFile, read on first use).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity keeps prefs per company and product in a platform location, while this stub uses
        /// the UNITY_PREFS variable when it is set and non-empty, and otherwise PlayerPrefs.json in
        /// the working directory.
        /// </summary>
        internal static string file = Environment.GetEnvironmentVariable("UNITY_PREFS") is string env && env.Length > 0
            ? env : Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json");
        static Store store;

        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store Data => store = store ?? (File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : null) ?? new Store();

        internal static void Unload() => store = null;

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);

        public static void SetInt(string key, int value) => Set(Data.ints, key, value);
        public static void SetString(string key, string value) => Set(Data.strings, key, value);

        // A key holds one type at a time.
        static void Set<T>(Dictionary<string, T> values, string key, T value)
        {
            DeleteKey(key);
            values[key] = value;
        }

        public static void DeleteKey(string key)
        {
            Data.ints.Remove(key);
            Data.strings.Remove(key);
        }

        // Clears every key and writes the empty file.
        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, JsonSerializer.Serialize(Data));
        }
    }
}
