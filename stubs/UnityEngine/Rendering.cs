// Stand-in for Unity's rendering and audio (Unity is not here): plain state; nothing is drawn or heard, a texture is a pixel buffer.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    /// <summary>
    /// Keeps rendering and audio settings as plain values that can be set and read back, with few
    /// behaviours carried out: Texture2D encodes its RGB buffer to PNG through StbImageWriteSharp,
    /// Renderer.material copies the shared material on first access, and Shader.Find caches one
    /// Shader per name.
    /// </summary>
    public enum DepthTextureMode { None = 0, Depth = 1 }
    public enum TransparencySortMode { Default, Orthographic }
    public enum LightShadows { None, Hard }
    public enum TextureFormat { RGB24 = 3 }

    public sealed class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
        public DepthTextureMode depthTextureMode { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0);
        public TransparencySortMode transparencySortMode { get; set; }
        public void Render() { }
    }

    public class Texture : Object { }

    public sealed class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { }
    }

    public sealed class Texture2D : Texture
    {
        readonly int w, h;
        readonly byte[] px;
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { w = width; h = height; px = new byte[w * h * 3]; }
        // The screen is blank: the read area becomes zeros.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = destY; y < destY + (int)source.height && y < h; y++)
                for (int x = destX; x < destX + (int)source.width && x < w; x++)
                    if (x >= 0 && y >= 0) px[(y * w + x) * 3] = px[(y * w + x) * 3 + 1] = px[(y * w + x) * 3 + 2] = 0;
        }
        public void Apply() { }
        public byte[] EncodeToPNG()
        {
            var ms = new MemoryStream();
            new ImageWriter().WritePng(px, w, h, ColorComponents.RedGreenBlue, ms);
            return ms.ToArray();
        }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        /// <summary>
        /// Unity returns null for a shader name it cannot find; this stub makes and keeps a Shader
        /// for any name.
        /// </summary>
        public static Shader Find(string name) => found.TryGetValue(name, out var s) ? s : found[name] = new Shader { name = name };
    }

    public sealed class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source) { name = source.name; shader = source.shader; mainTexture = source.mainTexture; color = source.color; floats = new Dictionary<string, float>(source.floats); }
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
    }

    public sealed class Light : Behaviour
    {
        public LightShadows shadows { get; set; }
        public float shadowStrength { get; set; } = 1;
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        bool own;
        public bool enabled { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public Material sharedMaterial { get => mats.FirstOrDefault(); set { mats = new[] { value }; own = false; } }
        public Material[] materials { get => mats; set { mats = (Material[])value.Clone(); own = false; } }
        // First access gives this renderer its own copy, as Unity does.
        public Material material
        {
            get
            {
                if (!own) { var m = sharedMaterial ?? new Material((Shader)null) { name = "Default-Material" }; sharedMaterial = new Material(m) { name = m.name + " (Instance)" }; own = true; }
                return mats[0];
            }
            set { sharedMaterial = value; own = true; }
        }
    }

    public sealed class MeshRenderer : Renderer { }
    public sealed class SkinnedMeshRenderer : Renderer { }
    public sealed class SpriteRenderer : Renderer { public Sprite sprite { get; set; } }

    public sealed class Mesh : Object
    {
        int[] tris = new int[0];
        public int[] triangles { get => (int[])tris.Clone(); set => tris = (int[])value.Clone(); }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m;
        public Mesh mesh => m ?? (m = new Mesh());
    }

    public sealed class MeshCollider : Component { }

    public sealed class ParticleSystem : Component
    {
        /// <summary>
        /// Stays true until Stop in this stub; in Unity a system that is not looping stops playing
        /// by itself once it ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public sealed class Animator : Behaviour
    {
        // Stand-in only: every trigger set, in order.
        public List<string> Triggers = new List<string>();
        public float speed { get; set; } = 1;
        public void SetTrigger(string name) => Triggers.Add(name);
        internal override Component CloneFor(GameObject owner) { var a = (Animator)base.CloneFor(owner); a.Triggers = new List<string>(); return a; }
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        // Stand-in only: the clip last started by Play or PlayOneShot.
        public AudioClip LastPlayed;
        public float volume { get; set; } = 1;
        public void Play() { }
        public void PlayOneShot(AudioClip clip) => LastPlayed = clip;
    }

    public sealed class AudioHighPassFilter : Behaviour { }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.iOS
{
    public enum DeviceGeneration { }
}
