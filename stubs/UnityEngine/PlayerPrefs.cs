// Stand-in for UnityEngine.PlayerPrefs: a real store of ints, floats and strings by key, kept in
// PlayerPrefs.json under Application.persistentDataPath (read on first use, written on each change).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Keeps ints, floats and strings by key in one JSON file, reloading it whenever
    /// persistentDataPath changes; unlike Unity, which writes its prefs to disk only on Save or on
    /// quit, every Set rewrites the whole file at once.
    /// </summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static readonly object gate = new object();
        static Store store;
        static string storePath;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        /// <summary>The store of the current persistentDataPath (read again when the host points it elsewhere).</summary>
        static Store Current
        {
            get
            {
                string path = FilePath;
                if (store == null || storePath != path)
                {
                    storePath = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
                }
                return store;
            }
        }

        static void Write()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(storePath));
            File.WriteAllText(storePath, JsonSerializer.Serialize(store));
        }

        static void Set<T>(Dictionary<string, T> table, string key, T value)
        {
            Store s = Current;
            s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key);
            table[key] = value;
            Write();
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            lock (gate) return Current.ints.TryGetValue(key, out int v) ? v : defaultValue;
        }
        public static void SetInt(string key, int value) { lock (gate) Set(Current.ints, key, value); }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            lock (gate) return Current.floats.TryGetValue(key, out float v) ? v : defaultValue;
        }
        public static void SetFloat(string key, float value) { lock (gate) Set(Current.floats, key, value); }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            lock (gate) return Current.strings.TryGetValue(key, out string v) ? v : defaultValue;
        }
        public static void SetString(string key, string value) { lock (gate) Set(Current.strings, key, value); }
    }
}
