// Stand-in for the Unity engine (UnityEngine.Resources, TextAsset): text files, blank sprites and audio clips from name lists, and the host's prefabs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    // Beside the build output, in Resources/: "<path>.txt" text assets; sprites.list (one
    // "texture/sprite" per line); audio.list (one "path [seconds]" per line). "Prefabs/<name>" is
    // the prefab the host registered under that name. Anything else gives null, as in Unity.
    public static class Resources
    {
        static readonly Dictionary<string, TextAsset> s_Texts = new Dictionary<string, TextAsset>();
        static Dictionary<string, Sprite> s_Sprites;
        static List<string> s_SpriteOrder;
        static Dictionary<string, AudioClip> s_Clips;
        static List<string> s_ClipOrder;

        static string BaseDir { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path)
        {
            return Load<Object>(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            if (path == null) return null;
            Type t = typeof(T);
            if (path.StartsWith("Prefabs/", StringComparison.Ordinal))
            {
                GameObject go = EngineHost.LoadPrefab(path.Substring("Prefabs/".Length));
                if (go != null)
                {
                    if (t.IsAssignableFrom(typeof(GameObject))) return go as T;
                    if (typeof(Component).IsAssignableFrom(t)) return go.GetComponent(t) as T;
                }
            }
            if (t.IsAssignableFrom(typeof(TextAsset)))
            {
                TextAsset ta = LoadText(path);
                if (ta != null) return ta as T;
            }
            if (t.IsAssignableFrom(typeof(Sprite)))
            {
                ReadSprites();
                Sprite s;
                if (s_Sprites.TryGetValue(path, out s)) return s as T;
            }
            if (t.IsAssignableFrom(typeof(AudioClip)))
            {
                ReadClips();
                AudioClip c;
                if (s_Clips.TryGetValue(path, out c)) return c as T;
            }
            return null;
        }

        // Everything listed under "path/" (all when path is empty), in list order.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            Type t = typeof(T);
            var list = new List<T>();
            string prefix = string.IsNullOrEmpty(path) ? "" : path.TrimEnd('/') + "/";
            // Only the sprite and audio lists are searched, so text assets and the host's prefabs
            // under the path never appear in the result, unlike Unity's LoadAll, which returns
            // every asset of the type in that Resources folder.
            if (t.IsAssignableFrom(typeof(Sprite)))
            {
                ReadSprites();
                foreach (string p in s_SpriteOrder)
                    if (p.StartsWith(prefix, StringComparison.Ordinal)) list.Add(s_Sprites[p] as T);
            }
            if (t.IsAssignableFrom(typeof(AudioClip)))
            {
                ReadClips();
                foreach (string p in s_ClipOrder)
                    if (p.StartsWith(prefix, StringComparison.Ordinal)) list.Add(s_Clips[p] as T);
            }
            return list.ToArray();
        }

        static TextAsset LoadText(string path)
        {
            TextAsset ta;
            if (s_Texts.TryGetValue(path, out ta)) return ta;
            string file = Path.Combine(BaseDir, path + ".txt");
            ta = File.Exists(file) ? new TextAsset(File.ReadAllBytes(file), Path.GetFileName(path)) : null;
            s_Texts[path] = ta;
            return ta;
        }

        static IEnumerable<string> ListLines(string file)
        {
            string f = Path.Combine(BaseDir, file);
            if (!File.Exists(f)) yield break;
            foreach (string raw in File.ReadAllLines(f))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                yield return line;
            }
        }

        static string LastSegment(string p)
        {
            int i = p.LastIndexOf('/');
            return i < 0 ? p : p.Substring(i + 1);
        }

        static void ReadSprites()
        {
            if (s_Sprites != null) return;
            s_Sprites = new Dictionary<string, Sprite>();
            s_SpriteOrder = new List<string>();
            foreach (string line in ListLines("sprites.list"))
            {
                if (s_Sprites.ContainsKey(line)) continue;
                int i = line.LastIndexOf('/');
                string texture = i < 0 ? null : LastSegment(line.Substring(0, i));
                s_Sprites[line] = new Sprite(LastSegment(line), texture);
                s_SpriteOrder.Add(line);
            }
        }

        // "path seconds": the last word is the length when it is a number (else the length is 1).
        static void ReadClips()
        {
            if (s_Clips != null) return;
            s_Clips = new Dictionary<string, AudioClip>();
            s_ClipOrder = new List<string>();
            foreach (string line in ListLines("audio.list"))
            {
                string path = line;
                float seconds = 1f;
                int sp = line.LastIndexOfAny(new[] { ' ', '\t' });
                float parsed;
                if (sp > 0 && float.TryParse(line.Substring(sp + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
                {
                    path = line.Substring(0, sp).TrimEnd();
                    seconds = parsed;
                }
                if (s_Clips.ContainsKey(path)) continue;
                s_Clips[path] = new AudioClip(LastSegment(path), seconds);
                s_ClipOrder.Add(path);
            }
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        internal TextAsset(byte[] bytes, string name)
        {
            m_Bytes = bytes;
            this.name = name;
        }

        public byte[] bytes { get { return m_Bytes; } }
    }
}
