// Stand-in for the Unity engine: PlayerPrefs, kept in a file under Application.persistentDataPath by Save and read back at the next start.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        /// <summary>
        /// Unity keeps prefs in a platform store, such as the registry on Windows, not in this
        /// file.
        /// </summary>
        static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Store prefs
        {
            get
            {
                if (store == null)
                    store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
                return store;
            }
        }

        internal static void reload() { store = null; }

        public static int GetInt(string key, int defaultValue = 0) { return prefs.ints.TryGetValue(key, out int v) ? v : defaultValue; }

        public static float GetFloat(string key, float defaultValue = 0) { return prefs.floats.TryGetValue(key, out float v) ? v : defaultValue; }

        public static string GetString(string key, string defaultValue = "") { return prefs.strings.TryGetValue(key, out string v) ? v : defaultValue; }

        public static void SetInt(string key, int value)
        {
            DeleteKey(key);
            prefs.ints[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            DeleteKey(key);
            prefs.floats[key] = value;
        }

        public static void SetString(string key, string value)
        {
            DeleteKey(key);
            prefs.strings[key] = value;
        }

        public static bool HasKey(string key) { return prefs.ints.ContainsKey(key) || prefs.floats.ContainsKey(key) || prefs.strings.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            prefs.ints.Remove(key);
            prefs.floats.Remove(key);
            prefs.strings.Remove(key);
        }

        public static void DeleteAll() { store = new Store(); }

        /// <summary>
        /// Only this call writes the file; Unity also saves when the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }
    }
}
