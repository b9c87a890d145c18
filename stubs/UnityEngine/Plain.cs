// Stand-in for what the Unity engine draws or plays: renderers, materials, textures, meshes,
// lights, cameras, particles, lines, audio, animation, text, GUI and the screen. Nothing is drawn
// or heard; they hold the values that the scripts set and read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Holds the values that scripts set on Unity's rendering, audio, GUI and resource classes and
    /// returns simple results from them, but draws and plays nothing.
    /// </summary>
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class Shader : Object
    {
        /// <summary>
        /// In this stub any name gives a new shader, while Unity returns null when no shader has
        /// that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// The copy leaves mainTextureOffset at zero, unlike Unity, which copies every property of
        /// the source material.
        /// </summary>
        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            floats = new Dictionary<string, float>(source.floats);
        }

        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;

        public void SetFloat(string property, float value) { floats[property] = value; }
        /// <summary>
        /// The stub drops the texture and only records the property name, so HasProperty becomes
        /// true but nothing is assigned; Unity assigns the texture to that property.
        /// </summary>
        public void SetTexture(string property, Texture value) { floats[property] = 0f; }

        /// <summary>Every shader here has a colour; other properties exist once set.</summary>
        public bool HasProperty(string property) { return property == "_Color" || floats.ContainsKey(property); }
    }

    public class Texture : Object
    {
        public int width = 1, height = 1;
    }

    /// <summary>A blank placeholder image: every pixel is transparent black unless the host sets them.</summary>
    public class Texture2D : Texture
    {
        public Color32[] pixels = new Color32[1];

        public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }

        /// <summary>
        /// The stub takes the single nearest pixel, clamped to the edges, with no blending or
        /// wrapping, while Unity interpolates between neighbouring pixels and follows the texture's
        /// wrap mode.
        /// </summary>
        public Color GetPixelBilinear(float u, float v)
        {
            int x = Mathf.Clamp((int)(u * width), 0, width - 1), y = Mathf.Clamp((int)(v * height), 0, height - 1);
            return pixels.Length == width * height ? pixels[y * width + x] : new Color(0f, 0f, 0f, 0f);
        }
    }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
    }

    public class Mesh : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [NonSerialized] internal bool seen;
        public Material sharedMaterial;
        [NonSerialized] Material instance;

        /// <summary>The renderer's own copy of its material, made on first use as Unity does.</summary>
        public Material material
        {
            get
            {
                if (instance == null) instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
                return instance;
            }
            set { instance = sharedMaterial = value; }
        }
    }

    namespace Rendering
    {
        public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
    }

    public class MeshRenderer : Renderer
    {
        public bool receiveShadows = true;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public float startWidth = 1f, endWidth = 1f;
        public Vector3[] positions = new Vector3[2];

        public int positionCount
        {
            get { return positions.Length; }
            set { System.Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public float characterSize = 1f;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    /// <summary>Projects points with its transform and field of view over the screen's size.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        /// <summary>Whether a world point lies in the view: in front, within the field of view and
        /// 1000 units.</summary>
        internal bool Sees(Vector3 point)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (point - transform.position);
            if (p.z < 0.3f || p.z > 1000f) return false;
            float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z + 1f;
            return Math.Abs(p.y) <= h && Math.Abs(p.x) <= h * Screen.width / Screen.height;
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            float x = (pos.x / Screen.width * 2f - 1f) * h * aspect, y = (pos.y / Screen.height * 2f - 1f) * h;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool ignoreListenerVolume;
        [NonSerialized] bool playing, paused;

        public bool isPlaying => playing && !paused;

        public void Play()
        {
            playing = true;
            paused = false;
        }

        public void Stop() { playing = paused = false; }
        public void Pause() { paused = playing; }
        public void UnPause() { paused = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class AnimationState
    {
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [NonSerialized] internal string playing;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
                return s;
            }
        }

        /// <summary>
        /// The stub always returns true and plays nothing, while Unity returns false when no clip
        /// has that name.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
    public enum ParticleSystemStopAction { None, Disable }

    public class ParticleSystem : Component
    {
        public float duration = 5f;
        public float emissionRate = 10f;
        public bool loop = true;
        public ParticleSystemStopAction stopAction;
        [NonSerialized] internal bool playing, wasActive;
        [NonSerialized] internal float startTime;

        public struct MinMaxCurve
        {
            public float constantMax;
        }

        public struct EmissionModule
        {
            internal ParticleSystem owner;
            public MinMaxCurve rate => new MinMaxCurve { constantMax = owner.emissionRate };
        }

        public EmissionModule emission => new EmissionModule { owner = this };

        public void Play() { playing = true; }
        public void Play(bool withChildren) { playing = true; }
        public void Stop() { playing = false; }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { playing = false; }
        public void Clear() { }
        public void Simulate(float t) { }
        public void SetEmissionRate(float rate) { emissionRate = rate; }
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle();
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    /// <summary>Immediate-mode GUI: nothing is drawn; a button is pressed when the left mouse button
    /// goes down over its rectangle (y counted from the top, as GUI does).</summary>
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        public static bool Button(Rect rect, string text)
        {
            if (!Input.GetMouseButtonDown(0)) return false;
            Vector3 m = Input.mousePosition;
            float y = Screen.height - m.y;
            return m.x >= rect.x && m.x <= rect.x + rect.width && y >= rect.y && y <= rect.y + rect.height;
        }

        public static void Label(Rect rect, string text) { }
    }

    public static class Graphics
    {
        /// <summary>
        /// Both overloads copy nothing into dest, unlike Unity, which renders source into it.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest) { }
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        /// <summary>
        /// The stub changes the size at once and ignores fullscreen, while Unity applies a
        /// resolution change at the end of the frame.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    public static class QualitySettings
    {
        static int level = 3;

        public static string[] names { get; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, names.Length - 1); }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>Saves the prefs and ends the host's loop, as the player does on quit.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.quitRequested = true;
        }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static bool visible = true;
        internal static Texture2D texture;

        public static void SetCursor(Texture2D tex, Vector2 hotspot, CursorMode mode) { texture = tex; }
    }
}

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    /// <summary>The game's Resources folders: the files copied to Resources/ beside the program.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string dir = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
            // The stub gives null for any type other than TextAsset and matches only the last
            // segment of the path in the top Resources folder, while Unity follows the whole path
            // and loads other asset types.
            if (typeof(T) != typeof(TextAsset) || !System.IO.Directory.Exists(dir)) return null;
            foreach (string file in System.IO.Directory.GetFiles(dir, System.IO.Path.GetFileName(path) + ".*"))
                if (System.IO.Path.GetFileNameWithoutExtension(file) == System.IO.Path.GetFileName(path))
                    return new TextAsset(System.IO.File.ReadAllText(file)) { name = path } as T;
            return null;
        }
    }
}
