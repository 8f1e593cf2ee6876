// Plain stand-in of the Unity engine/player, written for this project from the game's calls; not Unity's code.
// Resources: text files under folders named "Resources" load as TextAsset; anything else that was
// not shipped (prefabs, textures, sounds) loads as a blank placeholder. An empty .prefab file stands
// for a prefab of a folder that LoadAll reads (LoadAll returns their blanks, by name).
using System;
using System.Collections.Generic;
using System.IO;
using UnityHost;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".csv", ".bytes", ".json", ".xml", ".html", ".htm", ".yaml" };
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static Dictionary<string, string> index;   // "dir/name" (lower case, no extension) -> file
        static List<string> prefabs;                // "dir/name" of the empty .prefab files: art that was not shipped, in a folder LoadAll reads
        static string indexedRoots;

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = FindText(path);
            if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                Object cached;
                string key = Norm(path) + "|text";
                if (!cache.TryGetValue(key, out cached))
                {
                    TextAsset t = new TextAsset();
                    t.name = Path.GetFileNameWithoutExtension(file);
                    t.m_text = ReadText(file);
                    cache[key] = cached = t;
                }
                return cached;
            }
            // Unlike Unity's Load, which gives null for a missing asset, a missing prefab,
            // texture, sound or material gives a blank here.
            return Blank(path, systemTypeInstance);
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> list = new List<Object>();
            bool text = systemTypeInstance.IsAssignableFrom(typeof(TextAsset));
            string dir = Norm(path).TrimEnd('/') + "/";
            List<string> names = new List<string>();
            Index();
            foreach (string key in text ? index.Keys : (IEnumerable<string>)prefabs)     // text, or the blank prefabs that stand for art
                if (key.StartsWith(dir, StringComparison.Ordinal)) names.Add(key);
            names.Sort(StringComparer.Ordinal);
            foreach (string key in names)
            {
                list.Add(text ? Load(key, systemTypeInstance) : Blank(key, systemTypeInstance));
            }
            return list.ToArray();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> kv in new List<KeyValuePair<string, Object>>(cache))
                if (ReferenceEquals(kv.Value, assetToUnload)) cache.Remove(kv.Key);
        }

        // The blank that stands for an asset that was not shipped, the same object for the same path.
        internal static Object Blank(string path, Type type)
        {
            string kind;
            if (type == typeof(Object) && Norm(path).StartsWith("sound/", StringComparison.Ordinal)) type = typeof(AudioClip);   // the game's sounds folder
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) kind = "prefab";
            else if (type == typeof(Texture) || type == typeof(Texture2D)) kind = "texture";
            else if (type == typeof(AudioClip) || type == typeof(Material)) kind = type.Name;
            else return null;   // TextAsset and anything else: not there

            string key = Norm(path) + "|" + kind;
            Object o;
            if (!cache.TryGetValue(key, out o))
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                if (kind == "prefab") o = new GameObject(name, true) { isPlaceholder = true };
                else if (kind == "texture") o = new Texture2D(1, 1);
                else if (type == typeof(AudioClip)) o = new AudioClip();
                else o = new Material((Shader)null);
                o.name = name;
                cache[key] = o;
            }
            if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)o).GetComponent(type);
            return o;
        }

        static string Norm(string path) { return path.Replace('\\', '/').Trim('/').ToLowerInvariant(); }

        static string FindText(string path)
        {
            string file;
            return Index().TryGetValue(Norm(path), out file) ? file : null;
        }

        static string ReadText(string file)
        {
            string s = File.ReadAllText(file, System.Text.Encoding.UTF8);
            return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
        }

        static Dictionary<string, string> Index()
        {
            string roots = string.Join("|", Engine.ResourceRoots);
            if (index != null && roots == indexedRoots) return index;
            index = new Dictionary<string, string>();
            prefabs = new List<string>();
            indexedRoots = roots;
            foreach (string root in Engine.ResourceRoots)
            {
                if (!Directory.Exists(root)) continue;
                List<string> folders = new List<string>();
                if (Path.GetFileName(root.TrimEnd('/', '\\')) == "Resources") folders.Add(root);
                folders.AddRange(Directory.GetDirectories(root, "Resources", SearchOption.AllDirectories));
                foreach (string folder in folders)
                    foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                    {
                        string ext = Path.GetExtension(file).ToLowerInvariant();
                        if (ext != ".prefab" && Array.IndexOf(textExtensions, ext) < 0) continue;
                        string rel = Path.GetRelativePath(folder, file);
                        rel = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                        string key = Norm(rel);
                        if (ext == ".prefab") { prefabs.Add(key); continue; }
                        if (!index.ContainsKey(key)) index[key] = file;
                    }
            }
            return index;
        }

        internal static void Clear() { cache.Clear(); index = null; }
    }
}
