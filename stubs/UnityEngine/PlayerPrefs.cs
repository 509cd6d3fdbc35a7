// Stand-in for Unity's PlayerPrefs: kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Prefs;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (s_Prefs == null)
                {
                    s_Prefs = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, object>();
                }
                return s_Prefs;
            }
        }

        internal static void Reload()
        {
            s_Prefs = null;
        }

        static void Set(string _key, object _value)
        {
            Prefs[_key] = _value;
            // Every SetInt or SetString, and every DeleteKey that removes a key, rewrites the
            // whole file at once. Unity keeps changes in memory until Save is called or the
            // application quits.
            Save();
        }

        static T Get<T>(string _key, T _default)
        {
            object v;
            if (!Prefs.TryGetValue(_key, out v) || v == null)
            {
                return _default;
            }
            try
            {
                return (T)System.Convert.ChangeType(v, typeof(T));
            }
            catch (System.FormatException)
            {
                return _default;
            }
        }

        public static void SetInt(string _key, int _value)
        {
            Set(_key, _value);
        }

        public static int GetInt(string _key, int _default = 0)
        {
            return Get(_key, _default);
        }

        public static void SetString(string _key, string _value)
        {
            Set(_key, _value);
        }

        public static string GetString(string _key, string _default = "")
        {
            return Get(_key, _default);
        }

        public static bool HasKey(string _key)
        {
            return Prefs.ContainsKey(_key);
        }

        public static void DeleteKey(string _key)
        {
            if (Prefs.Remove(_key))
            {
                Save();
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs));
        }
    }
}
