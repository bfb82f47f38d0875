// Stand-in for the Unity engine: assets (textures, sprites, materials, fonts, audio clips, text, bundles) and
// Resources, which reads text files and UI layout files (DESIGN.md) under the host's Resources folder and
// gives blank placeholders for art that is not there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Asset types and Resources held in memory. Resources.Load tries a layout file first, then a
    /// text file, and otherwise falls back to a blank placeholder, caching each non-null result by
    /// path and type. Textures hold plain Color arrays and never decode image data.
    /// </summary>
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;
        private byte[] encoded;
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            Resize(width, height);
            this.format = format;
        }
        private void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[Math.Max(0, w * h)];
        }

        public Color GetPixel(int x, int y)
        {
            if (pixels.Length == 0) return Color.clear;
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }
        /// <summary>
        /// This picks the nearest pixel with no filtering, unlike Unity, which blends the pixels
        /// around the point.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * width), (int)(v * height)); }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public Color[] GetPixels(int x, int y, int w, int h)
        {
            Color[] r = new Color[w * h];
            for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = GetPixel(x + i, y + j);
            return r;
        }
        public void SetPixels(Color[] colors) { SetPixels(0, 0, width, height, colors); }
        public void SetPixels(int x, int y, int w, int h, Color[] colors)
        {
            for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) SetPixel(x + i, y + j, colors[j * w + i]);
        }
        /// <summary>
        /// This does nothing here, while Unity copies screen pixels into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { encoded = null; }
        public void Apply(bool updateMipmaps) { Apply(); }
        public byte[] GetRawTextureData()
        {
            byte[] r = new byte[pixels.Length * 4];
            for (int i = 0; i < pixels.Length; i++)
            {
                Color32 c = pixels[i];
                r[i * 4] = c.r; r[i * 4 + 1] = c.g; r[i * 4 + 2] = c.b; r[i * 4 + 3] = c.a;
            }
            return r;
        }
        // Images are not decoded: the bytes are kept and given back by the encoders.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            // Width and height are left as they were, while Unity resizes the texture to the
            // image.
            encoded = data;
            return true;
        }
        /// <summary>
        /// With no loaded image this gives raw RGBA bytes, not a PNG file; the JPG encoders return
        /// the same bytes and ignore quality.
        /// </summary>
        public byte[] EncodeToPNG() { return encoded ?? GetRawTextureData(); }
        public byte[] EncodeToJPG() { return EncodeToPNG(); }
        public byte[] EncodeToJPG(int quality) { return EncodeToPNG(); }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture GetTemporary(int width, int height, int depth) { return new RenderTexture(width, height, depth); }
        public static void ReleaseTemporary(RenderTexture t) { }
        public void Release() { }
    }

    public class Shader : Object
    {
        /// <summary>
        /// This is never null here, while Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Material(Shader shader) { this.shader = shader; name = shader?.name; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }
        internal Material() { }
        public void SetColor(string prop, Color c) { if (prop == "_Color") color = c; }
        /// <summary>
        /// SetFloat is ignored, and SetColor keeps only _Color in this stub.
        /// </summary>
        public void SetFloat(string prop, float v) { }
        public void SetTexture(string prop, Texture t) { if (prop == "_MainTex") mainTexture = t; }
    }

    public class Font : Object { }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        internal Sprite() { }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name };
        }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public byte[] bytes { get; internal set; }
    }

    public class AssetBundle : Object
    {
        internal readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public string[] GetAllAssetNames() { return assets.Keys.ToArray(); }
        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public Object LoadAsset(string name, Type type) { return assets.TryGetValue(name, out Object o) && type.IsInstanceOfType(o) ? o : null; }
        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest { asset = LoadAsset(name, type) }; }
        public Object[] LoadAllAssets() { return assets.Values.ToArray(); }
        public T[] LoadAllAssets<T>() where T : Object { return assets.Values.OfType<T>().ToArray(); }
        public void Unload(bool unloadAllLoadedObjects) { assets.Clear(); }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static readonly string[] textExts = { ".xml", ".txt", ".bytes", ".json" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string key = path + "|" + type.FullName;
            if (cache.TryGetValue(key, out Object hit) && hit != null) return hit;
            Object o = Find(path, type);
            if (o != null) cache[key] = o;
            return o;
        }
        /// <summary>
        /// This loads at once and is already done, while Unity's request completes over later
        /// frames.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { asset = Load(path, type) }; }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        // Art is not shipped: a sheet loads as 16 blank pieces named "<sheet>_<i>", the way the code
        // names a sheet's pieces ("light_sprite_0", "shine_sprite_14").
        public static T[] LoadAll<T>(string path) where T : Object
        {
            if (Placeholder(typeof(T), "") == null) return new T[0];
            T[] pieces = new T[16];
            for (int i = 0; i < pieces.Length; i++)
                pieces[i] = (T)Placeholder(typeof(T), Path.GetFileName(path) + "_" + i);
            return pieces;
        }
        /// <summary>
        /// This is always empty in this stub.
        /// </summary>
        public static Object[] LoadAll(string path) { return new Object[0]; }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
        public static void UnloadAsset(Object o) { }

        private static Object Find(string path, Type type)
        {
            string file = Path.Combine(Host.ResourcesDir ?? "", path);
            bool wantsGo = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (wantsGo && File.Exists(file + ".prefab"))
            {
                GameObject go = LoadLayout(file + ".prefab", Path.GetFileName(path));
                return type == typeof(GameObject) || type == typeof(Object) ? go : go.GetComponent(type);
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                foreach (string ext in textExts)
                {
                    if (!File.Exists(file + ext)) continue;
                    byte[] bytes = File.ReadAllBytes(file + ext);
                    return new TextAsset { name = Path.GetFileName(path), bytes = bytes, text = Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF') };
                }
                return null;
            }
            // A missing asset of most other types gives a blank placeholder, where Unity's
            // Resources.Load returns null.
            return Placeholder(type, Path.GetFileName(path));
        }

        // A blank stand-in for art that is not shipped: textures, sprites, sounds, materials, fonts, atlases.
        internal static Object Placeholder(Type type, string name)
        {
            if (type == typeof(GameObject) || type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject holder = new GameObject(name, true);
                return holder.AddComponent(type);
            }
            Object o = type == typeof(Texture) || type == typeof(Texture2D) ? new Texture2D(1, 1)
                : type == typeof(Sprite) ? Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero)
                : type == typeof(Material) ? new Material()
                : (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        // A UI layout file: one line per node, "path/from/root: Comp1, Comp2" ("inactive": the node starts inactive). Built as an asset (not in the scene).
        internal static GameObject LoadLayout(string file, string fallbackName)
        {
            GameObject root = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                string[] parts = path.Split('/');
                if (root == null) root = new GameObject(parts[0], true);
                Transform t = root.transform;
                for (int i = 1; i < parts.Length; i++)
                {
                    Transform next = t.Find(parts[i]);
                    if (next == null)
                    {
                        next = new GameObject(parts[i], true).transform;
                        next.SetParent(t, false);
                    }
                    t = next;
                }
                if (colon < 0) continue;
                foreach (string comp in line.Substring(colon + 1).Split(','))
                {
                    string typeName = comp.Trim();
                    if (typeName.Length == 0) continue;
                    if (typeName == "inactive") { t.gameObject.SetActive(false); continue; }
                    Type type = Host.FindType(typeName);
                    if (type == null) Debug.LogWarning("layout " + file + ": no component type " + typeName);
                    else if (t.gameObject.GetComponent(type) == null || type != typeof(Transform)) t.gameObject.AddComponent(type);
                }
            }
            return root ?? new GameObject(fallbackName, true);
        }
    }
}
