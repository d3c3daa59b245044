// Stand-in for the engine's PlayerPrefs (UnityEngine): key/value preferences kept in PlayerPrefs.json under the persistent data path.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> Ints = new Dictionary<string, int>();
            public Dictionary<string, float> Floats = new Dictionary<string, float>();
            public Dictionary<string, string> Strings = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Store Prefs
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) ?? new Store() : new Store();
                return store;
            }
        }

        /// <summary>Forgets what is in memory, as at a restart of the program: the next read loads the file again.</summary>
        internal static void Forget()
        {
            store = null;
        }

        /// <summary>
        /// Unity also writes preferences to disk when the application quits; here only this call
        /// writes the file, so values set after the last Save are lost once Forget runs.
        /// </summary>
        public static void Save()
        {
            if (store != null)
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(store, Formatting.Indented));
        }

        public static bool HasKey(string key)
        {
            return Prefs.Ints.ContainsKey(key) || Prefs.Floats.ContainsKey(key) || Prefs.Strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Prefs.Ints.Remove(key);
            Prefs.Floats.Remove(key);
            Prefs.Strings.Remove(key);
        }

        static void Set<T>(Dictionary<string, T> target, string key, T value)
        {
            DeleteKey(key);
            target[key] = value;
        }

        public static void SetInt(string key, int value) { Set(Prefs.Ints, key, value); }
        public static void SetFloat(string key, float value) { Set(Prefs.Floats, key, value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.Ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Prefs.Floats.TryGetValue(key, out float value) ? value : defaultValue;
        }
    }
}
