// Engine stand-in: Resources and TextAsset. Text files are read from the Resources folder beside the game's output;
// every other asset (prefabs, sprites, clips...) is missing art here, so a load gives a blank placeholder named after
// the path's last part, the same object for the same path, as the engine returns one asset per path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string m_Text;

        public TextAsset(string text)
        {
            m_Text = text;
        }

        public string text
        {
            get { return m_Text; }
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            Object cached;
            if (s_Loaded.TryGetValue(key, out cached) && cached != null)
            {
                return cached;
            }
            Object asset = LoadAsset(path, systemTypeInstance);
            if (asset != null)
            {
                s_Loaded[key] = asset;
            }
            return asset;
        }

        private static Object LoadAsset(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = FindFile(path);
                if (file != null)
                {
                    TextAsset text = new TextAsset(File.ReadAllText(file, Encoding.UTF8));
                    text.name = name;
                    return text;
                }
                if (type == typeof(TextAsset))
                {
                    return null;
                }
            }
            // For a path with no asset, Unity's Resources.Load gives null, but here a GameObject,
            // component or other concrete type gets a blank object, and a component is added to
            // the prefab placeholder if it lacks one.
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = PrefabPlaceholder(path, name);
                if (typeof(Component).IsAssignableFrom(type))
                {
                    return prefab.FindComponent(type) ?? prefab.AddComponent(type);
                }
                return prefab;
            }
            if (type.IsAbstract)
            {
                return null;
            }
            Object blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            return blank;
        }

        private static GameObject PrefabPlaceholder(string path, string name)
        {
            string key = "prefab:" + path;
            Object cached;
            if (s_Loaded.TryGetValue(key, out cached) && cached != null)
            {
                return (GameObject)cached;
            }
            GameObject prefab = new GameObject(name, true, true);
            prefab.m_FromMissingAsset = true;
            s_Loaded[key] = prefab;
            string data = FindFile(path + ".prefab");
            if (data != null)
            {
                AssetData.Build(prefab, File.ReadAllText(data, Encoding.UTF8));
                AssetData.AddScripts(prefab);
            }
            return prefab;
        }

        private static string FindFile(string path)
        {
            string full = Path.Combine(Engine.ResourcesFolder, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(full))
                {
                    return file;
                }
            }
            return null;
        }
    }
}
