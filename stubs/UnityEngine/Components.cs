// Stands in for the Unity engine: the built-in components and assets the game uses (camera,
// animator, audio, particles, 2D physics) and the application, screen, logging and file reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static string streamingAssetsPath { get; set; } = "StreamingAssets";
        public static string persistentDataPath { get; set; } = ".";
        public static string productName { get; set; } = "Game";
        /// <summary>The machine's UI language: Chinese in Traditional script or of TW/HK/MO is ChineseTraditional.</summary>
        public static SystemLanguage systemLanguage { get; set; } = LanguageOf(System.Globalization.CultureInfo.CurrentUICulture);

        static SystemLanguage LanguageOf(System.Globalization.CultureInfo culture)
        {
            string[] parts = culture.Name.Split('-');
            if (parts[0] == "en") return SystemLanguage.English;
            if (parts[0] != "zh") return SystemLanguage.Unknown;
            return parts.Skip(1).Any(p => p == "Hant" || p == "TW" || p == "HK" || p == "MO")
                ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
        }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>Ends the host's loop after this frame, once OnApplicationQuit has been sent.</summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } = "device-" + Environment.MachineName;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogException(Exception e)
        {
            Engine.Errors.Add(e.ToString());
            Console.WriteLine("Exception: " + e);
        }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Texture : Object { }

    public class RenderTexture : Texture
    {
        public int width, height, depth;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> Loaded_ = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>
        /// One blank asset per path, kept outside the scenes; a game object carries a one-unit
        /// collider, standing in for its art's.
        /// </summary>
        internal static Object Load(string path, Type type)
        {
            if (Loaded_.TryGetValue((path, type), out Object asset)) return asset;
            if (type == typeof(GameObject))
            {
                var go = new GameObject("");
                Scene.Roots.Remove(go);
                go.isAsset_ = true;
                go.AddComponent<BoxCollider2D>();
                asset = go;
            }
            else asset = (Object)Activator.CreateInstance(type, true);
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            return Loaded_[(path, type)] = asset;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public RenderTexture targetTexture;

        /// <summary>The enabled camera on the first active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject root in Scene.Roots)
                {
                    Camera found = Search(root);
                    if (found != null) return found;
                }
                return null;
            }
        }

        static Camera Search(GameObject go)
        {
            if (!go.activeInHierarchy) return null;
            if (go.CompareTag("MainCamera") && go.components_.FirstOrDefault(c => c is Camera) is Camera cam && cam.enabled) return cam;
            foreach (Transform child in go.transform.children_)
            {
                Camera found = Search(child.gameObject);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>For an orthographic camera: screen pixels to the world plane the camera looks at.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }
    }

    public struct AnimatorStateInfo { }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> Names_ = new Dictionary<int, string>();
        internal int state_;
        internal readonly Dictionary<string, object> parameters_ = new Dictionary<string, object>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                Names_[hash] = name;
                return hash;
            }
        }

        internal static string NameOf(int hash) => Names_.TryGetValue(hash, out string n) ? n : hash.ToString();

        public void Play(int stateNameHash) { state_ = stateNameHash; }
        public void Play(string stateName) { state_ = StringToHash(stateName); }
        public void SetBool(string name, bool value) { parameters_[name] = value; }
        public void SetFloat(string name, float value) { parameters_[name] = value; }
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        internal AudioClip lastOneShot_;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { lastOneShot_ = oneShot; }
    }

    public class ParticleSystem : Component
    {
        internal bool emitting_ = true;
        internal bool playing_;
        public void Play() { playing_ = true; }
        public EmissionModule emission => new EmissionModule(this);

        /// <summary>Writes through to its particle system, as in the engine.</summary>
        public struct EmissionModule
        {
            readonly ParticleSystem system_;
            internal EmissionModule(ParticleSystem system) { system_ = system; }
            public bool enabled { get => system_.emitting_; set => system_.emitting_ = value; }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 force;
        public float torque;
        public void AddForce(Vector2 f) { force += f; }
        public void AddTorque(float t) { torque += t; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class Collider2D : Behaviour
    {
        internal virtual bool Holds(Vector2 p) => false;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override bool Holds(Vector2 p)
        {
            Vector3 c = transform.position, s = transform.lossyScale;
            return Math.Abs(p.x - c.x) <= size.x / 2 * Math.Abs(s.x) && Math.Abs(p.y - c.y) <= size.y / 2 * Math.Abs(s.y);
        }
    }

    public static class Physics2D
    {
        static HashSet<(int, int)> inside_ = new HashSet<(int, int)>();

        static List<Collider2D> Colliders()
        {
            var found = new List<Collider2D>();
            foreach (GameObject root in Scene.Roots.ToArray()) Collect(root, found);
            return found;
        }

        static void Collect(GameObject go, List<Collider2D> found)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components_) if (c is Collider2D col && col.enabled) found.Add(col);
            foreach (Transform child in go.transform.children_) Collect(child.gameObject, found);
        }

        /// <summary>The nearest collider that holds the point.</summary>
        public static Collider2D OverlapPoint(Vector2 point) =>
            Colliders().Where(c => c.Holds(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();

        /// <summary>OnTriggerEnter2D, once, when a behaviour's object enters another object's collider.</summary>
        internal static void Triggers()
        {
            List<Collider2D> colliders = Colliders();
            var now = new HashSet<(int, int)>();
            foreach (MonoBehaviour b in Scene.Behaviours.ToArray())
            {
                if (b == null || !b.awoken_ || !b.isActiveAndEnabled || MonoBehaviour.FindMethod(b.GetType(), "OnTriggerEnter2D") == null) continue;
                Vector2 p = b.transform.position;
                foreach (Collider2D c in colliders)
                {
                    if (c.gameObject == b.gameObject || !c.Holds(p)) continue;
                    var pair = (b.GetInstanceID(), c.GetInstanceID());
                    now.Add(pair);
                    if (!inside_.Contains(pair) && b.isActiveAndEnabled && c.isActiveAndEnabled)
                        b.SendMessageTo("OnTriggerEnter2D", c, true);
                }
            }
            inside_ = now;
        }

        /// <summary>After a world tap, OnMouseUpAsButton goes to the nearest object under it that listens.</summary>
        internal static void MouseUp()
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            Vector2 p = cam.ScreenToWorldPoint(Input.mousePosition);
            Collider2D hit = Colliders()
                .Where(c => c.Holds(p) && c.gameObject.components_.Any(x => x is MonoBehaviour mb && MonoBehaviour.FindMethod(mb.GetType(), "OnMouseUpAsButton") != null))
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
            if (hit == null) return;
            foreach (Component c in hit.gameObject.components_.ToArray())
                if (c is MonoBehaviour mb) mb.SendMessageTo("OnMouseUpAsButton", null, false);
        }
    }

    /// <summary>Reads the file the game asks for, a file:// URL or a plain path.</summary>
    public sealed class WWW : IDisposable
    {
        public byte[] bytes { get; }
        public string error { get; }

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            try { bytes = File.ReadAllBytes(path); }
            catch (Exception e) { error = e.Message; bytes = new byte[0]; }
        }

        public void Dispose() { }
    }

    public static class JsonUtility
    {
        /// <summary>Sets the fields of a new T from the JSON object's members of the same names.</summary>
        public static T FromJson<T>(string json)
        {
            var result = (T)Activator.CreateInstance(typeof(T), true);
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    FieldInfo f = typeof(T).GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    f?.SetValue(result, p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText());
                }
            }
            return result;
        }
    }
}
