// Stand-in for UnityEngine.Resources: assets under Resources/ beside the running program.
// A .prefab file is a GameObject template in this text form, one object a line, two spaces of
// indent a level:  name [#tag] [Component] [Component(Field=value, Field=value)]
// A .bytes file is a TextAsset; .mat, .png and .ogg files are blank placeholder assets (Material,
// Sprite, AudioClip) named after the file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            // The first file of that name in sorted order is taken, and null comes back if its
            // asset is not a T. Unity looks for an asset of type T among files of that name.
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir).OrderBy(f => f).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                : null;
            return file == null ? null : LoadFile(file) as T;
        }

        /// <summary>The one asset at path; empty when none.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            // Given a folder, Unity's LoadAll returns every asset in it. Here, a folder path finds
            // nothing unless a file has the folder's name.
            T one = Load<T>(path);
            return one == null ? new T[0] : new[] { one };
        }

        static Object LoadFile(string file)
        {
            if (s_assets.TryGetValue(file, out Object asset)) return asset;
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file))
            {
                case ".prefab": asset = ParsePrefab(File.ReadAllLines(file)); break;
                case ".bytes": asset = new TextAsset { bytes = File.ReadAllBytes(file) }; break;
                case ".mat": asset = new Material(); break;
                case ".png": asset = new Sprite(); break;
                case ".ogg": asset = new AudioClip(); break;
                default: return null;
            }
            asset.name = name;
            return s_assets[file] = asset;
        }

        static GameObject ParsePrefab(string[] lines)
        {
            var parents = new List<GameObject>();
            foreach (string line in lines.Where(l => l.Trim().Length > 0))
            {
                int depth = (line.Length - line.TrimStart().Length) / 2;
                string[] tokens = Regex.Matches(line.Trim(), @"[^\s(]+(\([^)]*\))?").Select(m => m.Value).ToArray();
                var go = new GameObject(tokens[0], false);
                foreach (string token in tokens.Skip(1))
                {
                    if (token.StartsWith("#")) { go.tag = token.Substring(1); continue; }
                    int open = token.IndexOf('(');
                    Component comp = go.AddComponent(ComponentType(open < 0 ? token : token.Substring(0, open)));
                    if (open >= 0)
                        foreach (string pair in token.Substring(open + 1, token.Length - open - 2).Split(',', StringSplitOptions.RemoveEmptyEntries))
                            SetField(comp, pair.Split('=')[0].Trim(), pair.Split('=')[1].Trim());
                }
                parents.RemoveRange(depth, parents.Count - depth);
                if (depth > 0) go.transform.SetParent(parents[depth - 1].transform, false);
                parents.Add(go);
            }
            return parents[0];
        }

        static Type ComponentType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name is "Stubs" or "Assembly-CSharp")
                .SelectMany(a => a.GetTypes())
                .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));

        static void SetField(Component comp, string name, string text)
        {
            FieldInfo field = comp.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            field.SetValue(comp, Convert.ChangeType(text, field.FieldType, CultureInfo.InvariantCulture));
        }
    }
}
