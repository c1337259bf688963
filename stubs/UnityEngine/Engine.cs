// Stand-in for Unity: Application, Debug, Input, Screen, Time, settings, assets (Sprite, AudioClip, ...), Resources and plain components. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum KeyCode { None = 0, Escape = 27 }
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8, Dutch = 9,
        English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19,
        Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
        Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39,
        ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
    }

    public class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                // Reads UNITY_PERSISTENT_DATA_PATH, else a zombie-save folder under the temp
                // directory, creating it on every read; Unity gives its own per-application
                // folder.
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "zombie-save");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>
        /// Taken from UNITY_SYSTEM_LANGUAGE, English if unset or unknown, where Unity asks the
        /// device.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.English;
        public static NetworkReachability internetReachability =>
            Environment.GetEnvironmentVariable("UNITY_INTERNET") == "0" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Always Android, unlike Unity, which reports the platform it actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// The URL is only recorded in Host.Opened; nothing is opened.
        /// </summary>
        public static void OpenURL(string url) => Host.Opened.Add(url);
        public static void Quit() => Host.QuitRequested = true;
    }

    public class Debug
    {
        public static void Log(object message) => Host.Logs.Add(message?.ToString() ?? "Null");
    }

    public class Input
    {
        /// <summary>
        /// Only Escape, and only on the frame that Host.KeyEscape steps; Unity reports any key on
        /// the frame it goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && Host.escapeFrame == Host.frame;
    }

    public class Screen
    {
        /// <summary>
        /// Fixed at 1280x800, where Unity gives the current screen size.
        /// </summary>
        public static int width => 1280;
        public static int height => 800;
    }

    public class Time
    {
        /// <summary>
        /// Always a sixtieth of a second, where Unity measures the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    public class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
    }

    public class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    // ---- assets ----
    public class AudioClip : Object { internal AudioClip() { } }
    public class TextAsset : Object
    {
        internal string content = "";
        internal TextAsset() { }
        public string text => content;
    }
    public class Texture : Object
    {
        internal int w = 1, h = 1;
        internal Texture() { }
        public virtual int width => w;
        public virtual int height => h;
    }
    public class Texture2D : Texture
    {
        internal Texture2D() { }
        public Texture2D(int width, int height) { w = width; h = height; }
    }
    public class Sprite : Object
    {
        internal Sprite() { }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture != null ? texture.name : "" };
    }
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
        internal Shader() { }
        public static Shader Find(string name)
        {
            // Any name yields a shader, made once and reused, while Unity's Shader.Find gives null
            // for a name it cannot find.
            if (!known.TryGetValue(name, out var s)) known[name] = s = new Shader { name = name };
            return s;
        }
    }
    public class Material : Object
    {
        internal Dictionary<string, object> props = new Dictionary<string, object>();
        internal Material() { }
        public Shader shader { get; set; }
        public void SetColor(string name, Color value) => props[name] = value;
        public void SetFloat(string name, float value) => props[name] = value;
    }

    // ---- components that only keep what the scripts set ----
    public class Animator : Behaviour
    {
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
        // What the animation of a bool does here, as the view declares it: the bool showBool shows and hides the group shows.
        [SerializeField] string showBool = null;
        [SerializeField] CanvasGroup shows = null;
        public void SetTrigger(string name) => Host.Played.Add("anim " + name);
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (name == showBool && shows != null) { shows.alpha = value ? 1 : 0; shows.blocksRaycasts = value; }
            Host.Played.Add("anim " + name + "=" + (value ? "true" : "false"));
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public void Play() { if (clip != null) Host.Played.Add(clip.name); }
        public void PlayOneShot(AudioClip clip) { if (clip != null) Host.Played.Add(clip.name); }
        /// <summary>
        /// volumeScale is ignored.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => PlayOneShot(clip);
        public void Stop() { if (clip != null) Host.Played.Add("stop " + clip.name); }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        // Perspective projection from this camera's transform onto the 1280x800 screen.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var t = transform;
            Vector3 p = Quaternion.Rotate(Quaternion.Inverse(t.rotation), position + t.position * -1f);
            if (p.z == 0) p.z = 1e-5f;
            double f = 1.0 / Math.Tan(fieldOfView * Math.PI / 360.0), aspect = (double)Screen.width / Screen.height;
            double nx = p.x * f / aspect / p.z, ny = p.y * f / p.z;
            return new Vector3((float)((nx + 1) / 2 * Screen.width), (float)((ny + 1) / 2 * Screen.height), p.z);
        }
    }

    public class Rigidbody : Component
    {
        internal Vector3 velocity;
        public bool useGravity { get; set; } = true;
        /// <summary>
        /// Mass is taken as 1 and the frame time is used, where Unity divides by mass and uses the
        /// fixed time step; the velocity is only kept here and moves nothing.
        /// </summary>
        public void AddForce(Vector3 force) => velocity = velocity + force * Time.deltaTime;
        public void AddForce(float x, float y, float z, ForceMode mode)
        {
            var f = new Vector3(x, y, z);
            velocity = velocity + (mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? f : f * Time.deltaTime);
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
    }

    // ---- Resources: views, text and blank placeholders under Host.ResourcesPath ----
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        internal static readonly HashSet<Object> assets = new HashSet<Object>(ReferenceEqualityComparer.Instance);
        static readonly string[] images = { ".png", ".jpg", ".jpeg", ".psd", ".tga", ".gif", ".bmp" };
        static readonly string[] sounds = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };

        public static Object Load(string path) => LoadAsset(path, null);
        public static T Load<T>(string path) where T : Object => LoadAsset(path, typeof(T)) as T;

        internal static void Clear() { cache.Clear(); assets.Clear(); }

        internal static Object LoadAsset(string path, Type want)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (want == typeof(Object)) want = null;
            if (cache.TryGetValue((path, want), out var hit) && hit) return hit;
            Object o = Read(path, want);
            if (o != null) { cache[(path, want)] = o; assets.Add(o); }
            return o;
        }

        static Object Read(string path, Type want)
        {
            string dir = Path.Combine(Host.ResourcesPath, Path.GetDirectoryName(path) ?? ""), stem = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            var files = new List<string>();
            foreach (var f in Directory.GetFiles(dir))
                if (!f.EndsWith(".meta") && string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase)) files.Add(f);
            files.Sort((a, b) =>
            {
                int ea = Path.GetFileNameWithoutExtension(a) == stem ? 0 : 1, eb = Path.GetFileNameWithoutExtension(b) == stem ? 0 : 1;
                return ea != eb ? ea - eb : string.CompareOrdinal(a, b);
            });
            bool wantsView = want == null || want == typeof(GameObject) || typeof(Component).IsAssignableFrom(want);
            foreach (var f in files)
            {
                string ext = Path.GetExtension(f).ToLowerInvariant();
                if (ext == ".prefab")
                {
                    if (!wantsView) continue;
                    if (!cache.TryGetValue((path, typeof(GameObject)), out var v) || !v)
                    {
                        v = ViewLoader.LoadView(f, path);
                        cache[(path, typeof(GameObject))] = v; assets.Add(v);
                    }
                    var g = (GameObject)v;
                    if (want == null || want == typeof(GameObject)) return g;
                    foreach (var x in g.comps) if (want.IsInstanceOfType(x)) return x;
                    return null;
                }
                Type t = want;
                if (t == null)
                {
                    if (ext == ".txt" || ext == ".bytes" || ext == ".json") t = typeof(TextAsset);
                    else if (Array.IndexOf(images, ext) >= 0) t = typeof(Sprite);
                    else if (Array.IndexOf(sounds, ext) >= 0) t = typeof(AudioClip);
                    else if (ext == ".mat") t = typeof(Material);
                    else continue;
                }
                else if (wantsView || t.IsAbstract || !typeof(Object).IsAssignableFrom(t)) continue;
                var o = (Object)Activator.CreateInstance(t, true);
                o.name = Path.GetFileNameWithoutExtension(f);
                if (o is TextAsset ta) ta.content = File.ReadAllText(f);
                // Only PNG sizes are read, from the header; other images stay 1 by 1, unlike the
                // real dimensions Unity gives.
                if (o is Texture tex && ext == ".png") ReadPngSize(f, tex);
                return o;
            }
            return null;
        }

        static void ReadPngSize(string file, Texture tex)
        {
            byte[] b = File.ReadAllBytes(file);
            if (b.Length < 24 || b[1] != 'P' || b[2] != 'N' || b[3] != 'G') return;
            tex.w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
            tex.h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
        }
    }
}
