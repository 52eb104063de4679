// Stand-in for Unity's scene components and assets (UnityEngine), held as plain data: Light,
// Renderer and Material, Shader, Camera, Animation, ParticleSystem and Gradient, Texture2D,
// Sprite, Font, WebCamTexture. Nothing is drawn; animation clips advance their time with the
// frame loop so that the scripts can read it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Camera : Behaviour
    {
    }

    public class Collider : Component { }

    public class Shader : Object
    {
        /// <summary>
        /// This stub always returns a new Shader carrying the given name; Unity's Shader.Find
        /// returns null when no shader of that name is found.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material(Material source)
        {
            name = source.name; color = source.color; shader = source.shader;
            floats = new Dictionary<string, float>(source.floats);
        }
        public void SetFloat(string property, float value) { floats[property] = value; }
        public Material(Shader shader) { this.shader = shader; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material((Shader)null) };
        /// <summary>
        /// The getter and setter work on the shared materials[0] object directly, so a change to it
        /// reaches every holder of that material; Unity's Renderer.material instead gives this
        /// renderer its own copy on first access.
        /// </summary>
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
        internal override void Cloned() { materials = materials.Select(m => new Material(m)).ToArray(); }
    }

    public class MeshRenderer : Renderer { }

    public enum PlayMode { StopSameLayer, StopAll }
    public enum QueueMode { CompleteOthers, PlayNow }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public string name;
        public float length;
        public float speed = 1f;
        public float time;
        internal bool playing;
        internal readonly List<Transform> mixingTransforms = new List<Transform>();
        /// <summary>
        /// The recursive argument is ignored, and the transform is only recorded in the list, with
        /// no effect on how the clip plays.
        /// </summary>
        public void AddMixingTransform(Transform mix, bool recursive = true) { mixingTransforms.Add(mix); }
        public AnimationClip clip { get { return new AnimationClip { name = name, length = length }; } }
        public float normalizedTime
        {
            get { return length > 0 ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    // Named clips with a length each, played from their current time.
    // Each frame the playing clips advance by deltaTime * speed and stop at either end.
    public class Animation : Behaviour, IEnumerable
    {
        internal List<AnimationState> states = new List<AnimationState>();
        readonly List<string> queued = new List<string>();
        public AnimationClip clip;

        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }
        internal override void Cloned() { states = states.Select(s => new AnimationState { name = s.name, length = s.length, speed = s.speed }).ToList(); }

        public void AddClip(string name, float length)
        {
            states.Add(new AnimationState { name = name, length = length });
            if (clip == null) clip = new AnimationClip { name = name, length = length };
        }

        public bool isPlaying { get { return states.Any(s => s.playing); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
        public bool Play(string name, PlayMode mode)
        {
            AnimationState s = this[name];
            if (s == null) { Debug.Log("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
            foreach (AnimationState o in states) if (o != s) o.playing = false;
            s.playing = true;
            queued.Clear();
            Engine.Animate(this);
            return true;
        }

        /// <summary>
        /// The PlayMode argument is ignored here, and the call goes to the two-argument overload.
        /// </summary>
        public AnimationState PlayQueued(string name, QueueMode queue, PlayMode mode) { return PlayQueued(name, queue); }
        public AnimationState PlayQueued(string name, QueueMode mode = QueueMode.CompleteOthers)
        {
            if (mode == QueueMode.PlayNow || !isPlaying) Play(name);
            else queued.Add(name);
            return this[name];
        }

        public void Stop() { foreach (AnimationState s in states) { s.playing = false; s.time = 0; } queued.Clear(); }
        public void Rewind() { foreach (AnimationState s in states) s.time = 0; }
        public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0; }

        // Called by the frame loop: answers whether a clip is still playing.
        internal bool Advance(float dt)
        {
            foreach (AnimationState s in states.Where(x => x.playing))
            {
                s.time += dt * s.speed;
                // As with WrapMode.Once: at either end the clip stops and its time goes back to 0.
                if (s.time >= s.length || s.time <= 0 && s.speed < 0)
                {
                    s.time = 0f;
                    s.playing = false;
                }
            }
            if (!isPlaying && queued.Count > 0)
            {
                string next = queued[0];
                queued.RemoveAt(0);
                AnimationState s = this[next];
                if (s != null) s.playing = true;
            }
            return isPlaying;
        }
    }

    public struct GradientAlphaKey
    {
        public float alpha, time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = (GradientColorKey[])colorKeys.Clone();
            this.alphaKeys = (GradientAlphaKey[])alphaKeys.Clone();
        }
        internal Gradient Copy() { Gradient g = new Gradient(); g.SetKeys(colorKeys, alphaKeys); return g; }
    }

    public struct MinMaxGradient
    {
        Gradient g;
        public MinMaxGradient(Gradient gradient) { g = gradient; }
        // As in Unity, reading gives a copy: a change reaches the system only when assigned back.
        public Gradient gradient { get { return g == null ? new Gradient() : g.Copy(); } set { g = value; } }
        public static implicit operator MinMaxGradient(Gradient gradient) { return new MinMaxGradient(gradient); }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        internal MinMaxGradient lifetimeColor = new MinMaxGradient(new Gradient());

        public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }

        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem ps;
            internal ColorOverLifetimeModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxGradient color { get { return ps.lifetimeColor; } set { ps.lifetimeColor = new MinMaxGradient(value.gradient); } }
        }
    }

    public enum TextureFormat { RGB24, RGBA32, ARGB32 }

    public class Texture : Object
    {
        public int width, height;
    }

    // Pixels are a renderer's: the stand-in keeps the size, reads it from PNG data and writes a
    // PNG of that size, blank.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        Color[] pixels;
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        public void Apply() { }

        /// <summary>
        /// Only the PNG signature is checked, and only the width and height are read from the
        /// header. Unity's LoadImage also accepts JPG data and decodes the pixels.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            byte[] sig = { 137, 80, 78, 71, 13, 10, 26, 10 };
            if (data == null || data.Length < 24 || !data.Take(8).SequenceEqual(sig)) return false;
            width = BigEndian(data, 16);
            height = BigEndian(data, 20);
            return true;
        }
        static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            Put(header, 0, width);
            Put(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
                z.Write(new byte[(width * 4 + 1) * height], 0, (width * 4 + 1) * height);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void Put(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4], crc = new byte[4];
            Put(len, 0, data.Length);
            byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint c = 0xFFFFFFFF;
            foreach (byte x in body)
            {
                c ^= x;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            Put(crc, 0, (int)~c);
            s.Write(len, 0, 4);
            s.Write(body, 0, body.Length);
            s.Write(crc, 0, 4);
        }
    }

    public class WebCamTexture : Texture
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Sprite : Object
    {
        Texture2D texture;
        /// <summary>
        /// The rect, pivot and pixelsPerUnit arguments are ignored, and only the texture is kept.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }

    public class Font : Object { }
}
