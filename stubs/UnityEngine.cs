// Stand-in for the Unity engine (UnityEngine), which can't run here: only the members this game
// calls, with Unity's order of calls (Awake when first active, Start before the first Update,
// Update each frame while active in hierarchy). Engine.Frame runs one frame for the player and
// the tests. Sounds print what plays and stops; PlayerPrefs keeps its data in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        /// <summary>
        /// Does nothing in this stub, while Unity keeps the object alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        internal void Run(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            roots.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only Awake runs here when an object becomes active; Unity also calls OnEnable on
        /// activation and OnDisable on deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy)
                Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            if (activeInHierarchy)
                Wake(this);
            return component;
        }

        /// <summary>Finds an object by its path from a root object, e.g. "UIMain/BottomBox/StartButton".</summary>
        public static GameObject Find(string path)
        {
            // Unlike Unity's GameObject.Find, which returns only active objects and matches a bare
            // name anywhere in the scene, this also finds inactive objects, and a name without a
            // slash matches only a root.
            string[] parts = path.Trim('/').Split('/', 2);
            GameObject root = roots.LastOrDefault(r => r.name == parts[0]);
            return parts.Length == 1 || root == null ? root : root.transform.Find(parts[1])?.gameObject;
        }

        /// <summary>
        /// Reaches only public methods and does nothing when no component has one, while Unity also
        /// calls non-public methods and by default logs an error when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                c.GetType().GetMethod(methodName)?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null);
        }

        internal static IEnumerable<GameObject> All(IEnumerable<GameObject> objects) =>
            objects.SelectMany(o => All(o.transform.children.Select(c => c.gameObject)).Prepend(o));

        private static void Wake(GameObject top)
        {
            foreach (GameObject o in All(new[] { top }).ToList())
                foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour>().ToList())
                    if (!m.awoken && o.activeInHierarchy)
                    {
                        m.awoken = true;
                        m.Run("Awake");
                    }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        /// <summary>
        /// Two separate fields here, so setting one leaves the other as it was; in Unity both
        /// describe the same placement and are kept in step through the parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localPosition;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                if (value == null) GameObject.roots.Add(gameObject); else GameObject.roots.Remove(gameObject);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
                if ((found = found?.children.FirstOrDefault(c => c.gameObject.name == part)) == null)
                    return null;
            return found;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float unscaledDeltaTime;
    }

    /// <summary>The stand-in's player loop: one frame of the given length, in Unity's order.</summary>
    public static class Engine
    {
        public static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            List<MonoBehaviour> live = GameObject.All(GameObject.roots.ToList()).Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.awoken).ToList();
            foreach (MonoBehaviour m in live)
                if (!m.started && m.gameObject.activeInHierarchy)
                {
                    m.started = true;
                    m.Run("Start");
                }
            foreach (MonoBehaviour m in live)
                if (m.started && m.gameObject.activeInHierarchy)
                    m.Run("Update");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class Sprite : Object { }

    public class Material : Object
    {
        private readonly HashSet<string> keywords = new HashSet<string>();
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class Animator : Component
    {
        public AnimatorUpdateMode updateMode;
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string parameter, bool value) => bools[parameter] = value;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        /// <summary>
        /// A plain field set only by Play and Stop; in Unity it is read-only and turns false by
        /// itself when the clip ends.
        /// </summary>
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[sound] play " + clip?.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine("[sound] stop " + clip?.name);
        }

        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine("[sound] play once " + oneShot?.name);
    }

    public static class Resources
    {
        /// <summary>Art and sound are not shipped: a blank asset named by its path.</summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    /// <summary>Saved data, kept in a file beside the program so it is there at the next start.</summary>
    public static class PlayerPrefs
    {
        private static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static Dictionary<string, string> values;

        /// <summary>Reads the file again, as a new start of the player does.</summary>
        public static void Load()
        {
            values = File.Exists(file)
                ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
                : new Dictionary<string, string>();
        }

        public static int GetInt(string key, int defaultValue = 0) => int.TryParse(GetString(key, null), out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null) Load();
                return values;
            }
        }

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            File.Delete(file);
        }
    }
}
