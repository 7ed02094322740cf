// Stand-in for UnityEngine's PlayerPrefs: int values kept in PlayerPrefs.json in the save folder,
// written at each change and read again whenever the save folder changes.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string s_folder;
        static Dictionary<string, int> s_values;

        static PlayerPrefs()
        {
            Engine.OnReset += () => s_folder = null;
        }

        static string FilePath
        {
            get { return Path.Combine(s_folder, "PlayerPrefs.json"); }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                string folder = Application.persistentDataPath;
                if (folder != s_folder)
                {
                    s_folder = folder;
                    s_values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(FilePath))
                        : null;
                    if (s_values == null)
                    {
                        s_values = new Dictionary<string, int>();
                    }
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
