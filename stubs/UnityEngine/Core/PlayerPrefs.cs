// Engine stand-in: PlayerPrefs, kept for real in one JSON file under Application.persistentDataPath, read at the
// first use and written on Save and when the game quits.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";
        private static Dictionary<string, int> s_Ints;
        private static Dictionary<string, string> s_Strings;

        private class Store
        {
            public Dictionary<string, int> Ints { get; set; }
            public Dictionary<string, string> Strings { get; set; }
        }

        private static void EnsureLoaded()
        {
            if (s_Ints != null)
            {
                return;
            }
            s_Ints = new Dictionary<string, int>();
            s_Strings = new Dictionary<string, string>();
            string file = FilePath();
            if (file != null && File.Exists(file))
            {
                Store store = JsonSerializer.Deserialize<Store>(File.ReadAllText(file));
                if (store != null && store.Ints != null)
                {
                    s_Ints = store.Ints;
                }
                if (store != null && store.Strings != null)
                {
                    s_Strings = store.Strings;
                }
            }
        }

        private static string FilePath()
        {
            // With no persistent data path, nothing is read or written and the prefs live only in
            // memory, unlike Unity, which always keeps them in the platform's storage.
            return string.IsNullOrEmpty(Engine.PersistentDataPath) ? null : Path.Combine(Engine.PersistentDataPath, FileName);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            EnsureLoaded();
            int value;
            return s_Ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            EnsureLoaded();
            s_Strings.Remove(key);
            s_Ints[key] = value;
        }

        public static string GetString(string key)
        {
            EnsureLoaded();
            string value;
            return s_Strings.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            EnsureLoaded();
            s_Ints.Remove(key);
            s_Strings[key] = value ?? "";
        }

        public static bool HasKey(string key)
        {
            EnsureLoaded();
            return s_Ints.ContainsKey(key) || s_Strings.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            EnsureLoaded();
            s_Ints.Clear();
            s_Strings.Clear();
        }

        public static void Save()
        {
            EnsureLoaded();
            string file = FilePath();
            if (file == null)
            {
                return;
            }
            Directory.CreateDirectory(Engine.PersistentDataPath);
            File.WriteAllText(file, JsonSerializer.Serialize(new Store { Ints = s_Ints, Strings = s_Strings }));
        }

        /// <summary>Forgets what was read, so the next use reads the file again (a new start of the game).</summary>
        internal static void Unload()
        {
            s_Ints = null;
            s_Strings = null;
        }
    }
}
