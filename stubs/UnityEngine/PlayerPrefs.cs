// Stand-in for UnityEngine.PlayerPrefs: kept in memory, read from and saved to a JSON file in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store store;

        static Store S => store ??= Load();

        /// <summary>
        /// Unlike Unity, which keeps prefs in a platform store such as the Windows registry, the
        /// values are kept in this one JSON file and written to it by Save.
        /// </summary>
        public static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store Load()
        {
            try
            {
                if (File.Exists(FilePath))
                {
                    return JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) ?? new Store();
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return new Store();
        }

        public static void Reload() => store = Load();

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(S, Formatting.Indented));
        }

        public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => S.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            DeleteKey(key);
            S.ints[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            DeleteKey(key);
            S.floats[key] = value;
        }

        public static void SetString(string key, string value)
        {
            DeleteKey(key);
            S.strings[key] = value;
        }

        public static bool HasKey(string key) => S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            S.ints.Remove(key);
            S.floats.Remove(key);
            S.strings.Remove(key);
        }

        public static void DeleteAll() => store = new Store();
    }
}
