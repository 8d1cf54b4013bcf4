// Plain stand-in for the Unity engine (UnityEngine): Resources.Load from the Resources folder beside the program.
// "<path>.prefab.json" is a view (see ViewLoader); "<path>.txt|.bytes|.json|<path>" is a TextAsset; sprites, clips
// and fonts are blank placeholders named after the path's last part.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var prefab = Cached("prefab:" + path, () => File.Exists(file + ".prefab.json") ? ViewLoader.LoadAsset(path) : null) as GameObject;
                if (prefab != null) return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
                if (type != typeof(Object)) return null;
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
                return Cached("text:" + path, () =>
                {
                    foreach (var ext in new[] { ".txt", ".bytes", ".json", "" })
                        if (File.Exists(file + ext)) return new TextAsset(File.ReadAllText(file + ext)) { name = Path.GetFileName(path) };
                    return null;
                });
            // A placeholder is created even when no file exists at the path, so a concrete Object
            // type never yields null here, unlike Unity, which returns null for a missing asset.
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
                return Cached(type.FullName + ":" + path, () =>
                {
                    var placeholder = (Object)Activator.CreateInstance(type, true);
                    placeholder.name = Path.GetFileName(path);
                    return placeholder;
                });
            return null;
        }

        static Object Cached(string key, Func<Object> load)
        {
            if (cache.TryGetValue(key, out var o) && o) return o;
            o = load();
            if (o != null) cache[key] = o;
            return o;
        }

        internal static void ClearCache() => cache.Clear();
    }
}
