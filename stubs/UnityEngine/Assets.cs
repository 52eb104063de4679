// Stand-in for Unity's asset loading (UnityEngine): Resources from
// Application.dataPath + "/Resources", TextAsset, prefabs in the stand-in's plain text form,
// AssetBundle (a file holding that same text), WWW as a real fetch, and Caching.
//
// Prefab text: one object a line, two spaces of indent a level, "name: Component, Component".
// A component may carry settings in brackets: "Animation(stage_1=4 stage_2=3)" gives the clip
// names and lengths, "MeshRenderer(materials=3)" the number of materials.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? string.Empty);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
            {
                if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(path)) continue;
                Object asset = LoadFile(file);
                if (asset != null && type.IsInstanceOfType(asset)) return asset;
            }
            return null;
        }

        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(LoadFile).Where(a => a != null && type.IsInstanceOfType(a)).ToArray();
        }

        static Object LoadFile(string file)
        {
            Object asset;
            if (cache.TryGetValue(file, out asset)) return asset;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            // Only .json and .txt become TextAssets here, and .prefab becomes a GameObject; any
            // other file loads as null. Unity also imports extensions such as .bytes, .xml and
            // .csv as TextAssets.
            if (ext == ".json" || ext == ".txt") asset = new TextAsset { name = name, text = File.ReadAllText(file) };
            else if (ext == ".prefab") asset = Prefab.Parse(File.ReadAllText(file)).FirstOrDefault();
            if (asset != null) cache[file] = asset;
            return asset;
        }
    }

    // Reads the plain prefab text into objects that are not in the scene (assets).
    public static class Prefab
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static List<GameObject> Parse(string text)
        {
            List<GameObject> roots = new List<GameObject>();
            List<GameObject> stack = new List<GameObject>();
            foreach (string raw in text.Replace("\r", string.Empty).Split('\n'))
            {
                if (raw.Trim().Length == 0) continue;
                int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
                string line = raw.Trim();
                int colon = line.IndexOf(": ", StringComparison.Ordinal);
                if (colon < 0 && line.EndsWith(":")) colon = line.Length - 1;
                GameObject go = new GameObject(colon < 0 ? line : line.Substring(0, colon), false);
                if (colon >= 0)
                    foreach (string spec in SplitComponents(line.Substring(colon + 1)))
                        AddComponent(go, spec);
                stack.RemoveRange(depth, stack.Count - depth);
                if (depth == 0) roots.Add(go);
                else go.transform.SetParentQuiet(stack[depth - 1].transform);
                stack.Add(go);
            }
            return roots;
        }

        static IEnumerable<string> SplitComponents(string s)
        {
            int level = 0, start = 0;
            for (int i = 0; i <= s.Length; i++)
            {
                if (i < s.Length && s[i] == '(') level++;
                if (i < s.Length && s[i] == ')') level--;
                if (i == s.Length || s[i] == ',' && level == 0)
                {
                    string part = s.Substring(start, i - start).Trim();
                    if (part.Length > 0) yield return part;
                    start = i + 1;
                }
            }
        }

        static void AddComponent(GameObject go, string spec)
        {
            int open = spec.IndexOf('(');
            string typeName = open < 0 ? spec : spec.Substring(0, open).Trim();
            Component c = go.AddComponent(TypeNamed(typeName));
            if (open < 0) return;
            foreach (string setting in spec.Substring(open + 1).TrimEnd(')').Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = setting.Split('=');
                if (c is Animation) ((Animation)c).AddClip(kv[0], float.Parse(kv[1], CultureInfo.InvariantCulture));
                else ((Renderer)c).materials = Enumerable.Range(0, int.Parse(kv[1])).Select(i => new Material((Shader)null)).ToArray();
            }
        }

        static Type TypeNamed(string name)
        {
            Type t;
            if (types.TryGetValue(name, out t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } })
                .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            if (t == null) throw new ArgumentException("No component type named " + name);
            return types[name] = t;
        }
    }

    public class AssetBundle : Object
    {
        readonly List<GameObject> assets;
        internal AssetBundle(string text) { assets = Prefab.Parse(text); }

        public Object mainAsset { get { return assets.FirstOrDefault(); } }
        /// <summary>
        /// This gives the objects' names, whereas Unity gives the assets' lowercase project paths.
        /// </summary>
        public string[] GetAllAssetNames() { return assets.Select(a => a.name).ToArray(); }
        // As the engine's, the lookups ignore case.
        public bool Contains(string name) { return LoadAsset(name) != null; }
        public Object LoadAsset(string name) { return assets.FirstOrDefault(a => string.Equals(a.name, name, StringComparison.OrdinalIgnoreCase)); }
        /// <summary>
        /// The argument is ignored and only the bundle is marked destroyed. In Unity, Unload(true)
        /// also destroys the objects already loaded from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
        /// <summary>
        /// This always answers true and removes nothing, whereas Unity's CleanCache deletes the
        /// app's cached bundles.
        /// </summary>
        public static bool CleanCache() { return true; }
    }

    // A real fetch: file:// reads the file, http(s):// goes through HttpClient. The fetch is made
    // at once, and, as a download takes time, the result shows from the next frame on. An
    // address that can't be reached gives error and no data.
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly int startFrame = Time.frameCount;
        readonly string fetchError;
        readonly byte[] fetched;
        AssetBundle bundle;

        public string url { get; private set; }
        public bool isDone { get { return Time.frameCount > startFrame; } }
        public string error { get { return isDone ? fetchError : null; } }
        public byte[] bytes { get { return isDone ? fetched : null; } }
        /// <summary>
        /// Progress jumps from 0 to 1 with no values between, unlike Unity's, which rises as data
        /// arrives.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string text { get { return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes); } }
        public string data { get { return text; } }

        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("file://")) fetched = File.ReadAllBytes(Uri.UnescapeDataString(url.Substring("file://".Length)));
                else
                {
                    HttpResponseMessage response = http.GetAsync(url).GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) fetchError = (int)response.StatusCode + " " + response.ReasonPhrase;
                    else fetched = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                }
            }
            catch (Exception e)
            {
                fetchError = e.Message;
            }
            if (fetchError != null) fetched = new byte[0];
        }

        /// <summary>
        /// The version is ignored and nothing is cached, so each call fetches again. Unity keeps
        /// the bundle in its cache under the url and version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(8, 8);
                t.LoadImage(bytes);
                return t;
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (error != null) return null;
                return bundle ?? (bundle = new AssetBundle(Encoding.UTF8.GetString(bytes)));
            }
        }

        /// <summary>
        /// This does nothing, whereas Unity's Dispose aborts a running download and frees the
        /// object's data.
        /// </summary>
        public void Dispose() { }
    }
}
