// Stand-in for UnityEngine's PlayerPrefs: int values kept in PlayerPrefs.json in the save folder,
// read on first use after the engine starts and written at each change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, int> s_values;

        static PlayerPrefs()
        {
            Engine.OnReset += () => s_values = null;
        }

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, int>();
                }
                return s_values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(s_values));
        }
    }
}
