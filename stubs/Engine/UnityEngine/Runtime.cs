// Stand-in for Unity's runtime services (UnityEngine): Time, Input (the host moves the pointer),
// Screen, Application, PlayerPrefs (a file under persistentDataPath), Resources (blank placeholders),
// Debug, the rendering types the scripts touch (Camera with a pinhole projection, Material,
// Texture2D, LineRenderer) and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = 0.025f;
        public static float time { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>The pointer as the host drives it: one mouse/touch.</summary>
    public static class Input
    {
        static bool down, pressed, released;
        public static Vector3 mousePosition { get; private set; }
        public static bool multiTouchEnabled { get; set; }
        public static int touchCount { get { return down ? 1 : 0; } }
        /// <summary>
        /// The button number is ignored, so every button reports the one pointer, where Unity
        /// tracks left, right and middle separately.
        /// </summary>
        public static bool GetMouseButton(int button) { return down; }
        public static bool GetMouseButtonDown(int button) { return pressed; }
        public static bool GetMouseButtonUp(int button) { return released; }
        public static Touch GetTouch(int index)
        {
            return new Touch { phase = pressed ? TouchPhase.Began : released ? TouchPhase.Ended : TouchPhase.Moved, position = mousePosition };
        }
        /// <summary>Host: moves the pointer; press/release change the button state for this frame.</summary>
        public static void SetPointer(Vector3 position, bool buttonDown)
        {
            mousePosition = position;
            if (buttonDown && !down) pressed = true;
            if (!buttonDown && down) released = true;
            down = buttonDown;
        }
        internal static void EndFrame() { pressed = released = false; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "billiards");
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>Set by the host: what Quit does.</summary>
        public static Action quit = () => Environment.Exit(0);
        public static void Quit() { quit(); }
    }

    /// <summary>Key/value store kept in a file under persistentDataPath, as PlayerPrefs is on a device.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
        static Dictionary<string, string> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, string>();
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
                    }
            }
            return values;
        }
        static void Set(string key, string value)
        {
            Values()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // The file is rewritten on every Set, where Unity writes PlayerPrefs to disk on Save
            // or when the application quits.
            File.WriteAllLines(file, values.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
        }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v;
            // A key set by SetString to text that is not a number makes int.Parse throw here,
            // where Unity keeps ints and strings apart and gives the default.
            return Values().TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }
        public static void SetString(string key, string value) { Set(key, value); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values().TryGetValue(key, out v) ? v : defaultValue;
        }
        /// <summary>Forgets the loaded values, so that a new persistentDataPath is read.</summary>
        public static void Reload() { values = null; }
    }

    /// <summary>Assets are not shipped: a load gives a blank placeholder named after the path's last part.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        /// <summary>Host: gives the placeholder prefab of a path what the scripts expect of it (e.g. a ball's collider).</summary>
        public static Action<string, GameObject> preparePrefab;
        public static Object Load(string path)
        {
            Object o;
            if (!loaded.TryGetValue(path, out o))
            {
                GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
                if (preparePrefab != null) preparePrefab(path, go);
                loaded[path] = o = go;
            }
            return o;
        }
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(GameObject).IsAssignableFrom(typeof(T))) return (T)Load(path);
            Object o;
            if (!loaded.TryGetValue(typeof(T).Name + ":" + path, out o))
            {
                o = (Object)Activator.CreateInstance(typeof(T) == typeof(Texture) ? typeof(Texture2D) : typeof(T));
                o.name = path.Substring(path.LastIndexOf('/') + 1);
                loaded[typeof(T).Name + ":" + path] = o;
            }
            return (T)o;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Log goes nowhere until the host sets this delegate, unlike Unity, which writes to the
        /// console or player log.
        /// </summary>
        public static Action<string> log = s => { };
        public static void Log(object message) { log(message == null ? "Null" : message.ToString()); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class Texture : Object
    {
        public int width, height;
    }
    public enum TextureFormat { RGB24 = 3 }
    public class Texture2D : Texture
    {
        byte[] data = new byte[0];
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>There is no frame buffer: the read gives a blank picture of that size.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { width = (int)source.width; height = (int)source.height; }
        public void Apply() { }
        /// <summary>
        /// No decoding happens: width and height stay as they were and any non-empty bytes count as
        /// success, where Unity decodes PNG or JPG data and resizes the texture.
        /// </summary>
        public bool LoadImage(byte[] bytes) { data = bytes; return bytes.Length > 0; }
        /// <summary>No encoder here: the bytes loaded, or a blank image's marker bytes.</summary>
        public byte[] EncodeToJPG() { return data.Length > 0 ? data : new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always false, and Find never gives null, unlike Unity, which gives null for a shader it
        /// cannot find.
        /// </summary>
        public bool isSupported { get { return false; } }
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Material(Shader shader) { this.shader = shader; }
        public Material() { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        public Vector3[] points = new Vector3[2];   // a new LineRenderer has two positions, as in Unity
        public void SetVertexCount(int count) { Array.Resize(ref points, count); }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
    }

    public static class GUI
    {
        /// <summary>No immediate-mode GUI is drawn: the button is never pressed.</summary>
        public static bool Button(Rect position, string text) { return false; }
    }

    /// <summary>A pinhole camera looking along its forward axis; screen (0,0) is bottom left.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>
        /// Only a stored value: it stays the identity unless set, and the projections below do not
        /// read it, unlike Unity's, which follows fieldOfView and the aspect.
        /// </summary>
        public Matrix4x4 projectionMatrix = Matrix4x4.identity;
        public static Camera main
        {
            get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(); }
        }
        float Half { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            return new Vector3(0.5f + l.x / (z * Half * Aspect) / 2, 0.5f + l.y / (z * Half) / 2, l.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 d = LocalDirection(p);
            return transform.position + transform.rotation * (d * p.z);
        }
        Vector3 LocalDirection(Vector3 screen)
        {
            float x = (screen.x / Screen.width * 2 - 1) * Half * Aspect, y = (screen.y / Screen.height * 2 - 1) * Half;
            return new Vector3(x, y, 1);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(transform.position, transform.rotation * LocalDirection(p));
        }
    }
}
