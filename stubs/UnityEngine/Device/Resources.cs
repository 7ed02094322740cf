// Stand-in for UnityEngine's Resources: JSON tables, placeholder art and sounds from the Resources
// folder beside the running assembly, and prefabs that the host registers under a path.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>();
        static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings
        {
            Converters = new List<JsonConverter> { new StringEnumConverter() }
        };

        static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static void Register(string path, Object asset)
        {
            s_registered[path] = asset;
        }

        public static T[] LoadAll<T>(string path) where T : ScriptableObject
        {
            string folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            // Only .json files are read, in ordinal name order, and each new instance is filled by
            // Json.NET, while Unity loads the folder's built assets.
            string[] files = Directory.GetFiles(folder, "*.json");
            Array.Sort(files, StringComparer.Ordinal);
            T[] result = new T[files.Length];
            for (int i = 0; i < files.Length; i++)
            {
                T item = ScriptableObject.CreateInstance<T>();
                JsonConvert.PopulateObject(File.ReadAllText(files[i]), item, s_settings);
                item.name = Path.GetFileNameWithoutExtension(files[i]);
                result[i] = item;
            }
            return result;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(Texture).IsAssignableFrom(typeof(T)) || typeof(AudioClip).IsAssignableFrom(typeof(T)))
            {
                // Textures and audio clips come back as empty objects named after the file,
                // holding no image or sound data.
                return LoadPlaceholder<T>(path);
            }
            Object asset;
            if (!s_registered.TryGetValue(path, out asset))
            {
                return null;
            }
            GameObject go = asset as GameObject;
            if (go != null)
            {
                foreach (Component c in go.GetComponents<Component>())
                {
                    if (c is T)
                    {
                        return (T)(Object)c;
                    }
                }
            }
            // Anything else is found only among the components of registered GameObjects, while
            // Unity would load it from the Resources folder.
            return null;
        }

        static T LoadPlaceholder<T>(string path) where T : Object
        {
            string full = Path.Combine(Root, path);
            string folder = Path.GetDirectoryName(full);
            string name = Path.GetFileName(full);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            if (!Array.Exists(Directory.GetFiles(folder, name + ".*"), file => Path.GetFileNameWithoutExtension(file) == name))
            {
                return null;
            }
            T asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = name;
            return asset;
        }
    }
}
