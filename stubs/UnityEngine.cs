// Stand-in for the Unity engine (UnityEngine): objects, components, the frame loop, input, saved
// prefs, the application and remote settings, only as far as the game's scripts use them. Engine is
// the host's side of it: it registers and loads scenes and runs frames of 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static void Destroy(Object o)
        {
            // This takes effect at once, unlike Unity, which destroys the object at the end of the
            // current frame.
            if (o is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) Destroy(child.gameObject);
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
                Engine.objects.Remove(go);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>Keeps the whole object, from its root down, when a scene loads.</summary>
        public static void DontDestroyOnLoad(Object o)
        {
            // Here a child object keeps its whole root; Unity accepts only root objects and warns
            // otherwise.
            var t = o is Component c ? c.transform : ((GameObject)o).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public GameObject(string name, bool active = true, GameObject parent = null)
        {
            this.name = name;
            activeSelf = active;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            transform.SetParent(parent?.transform);
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Here no OnEnable or OnDisable is called and a newly shown script wakes on the next
        /// frame; Unity calls these at once.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// The new script's Awake waits for the next frame here; Unity calls Awake inside
        /// AddComponent when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Here the name must match exactly; Unity's Find also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        /// <summary>Calls the method, public or not, on every script of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
            {
                var method = Engine.Method(script, methodName);
                if (method == null) continue;
                received = true;
                Engine.Call(script, method, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles { get; set; }
        public int childCount => children.Count;

        public Vector3 position
        {
            // World position here is just the sum of local positions; unlike Unity, parent scale
            // and rotation are ignored.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Here the local position is kept, so the world position moves with the new parent;
        /// Unity's SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
        /// <summary>
        /// The box size here is not multiplied by the object's scale, as Unity's bounds are.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class AudioSource : Behaviour { }

    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();

        /// <summary>
        /// Screen and world points are the same here; Unity converts between them through the
        /// camera's projection.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => position;

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            return length <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / length);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public bool Intersects(Bounds other) =>
            Math.Abs(center.x - other.center.x) <= (size.x + other.size.x) / 2 &&
            Math.Abs(center.y - other.center.y) <= (size.y + other.size.y) / 2 &&
            Math.Abs(center.z - other.center.z) <= (size.z + other.size.z) / 2;
    }

    public enum KeyCode { None, Escape }

    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        internal static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key) => keyDown == key;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// Here deltaTime is always one frame, whatever timeScale is; in Unity it is scaled by
        /// timeScale.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Saved in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    /// <summary>Platform and connection are those of an online Android phone unless a test sets them.</summary>
    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);

        public static void Quit()
        {
            Console.WriteLine("[quit]");
            Engine.quit = true;
        }
    }

    /// <summary>Answers the values set on it, else the caller's default.</summary>
    public static class RemoteSettings
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class HideInInspector : Attribute { }

    /// <summary>
    /// The host's side of the engine. A frame: a pending scene load, Awake for every newly active
    /// script, then Start, Update, the due Invokes and coroutines, posted events, and the tweens.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        public static bool quit;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour script, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static List<(MonoBehaviour script, IEnumerator routine, double due)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        internal static List<Action> posted = new List<Action>();
        internal static double time;
        static Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static int pendingScene = -1;

        public static IEnumerable<GameObject> Objects => objects;

        public static void AddScene(int index, string name, Action build) => scenes[index] = (name, build);

        public static void LoadScene(int index) => pendingScene = index;

        public static void Frame(KeyCode key = KeyCode.None)
        {
            Input.keyDown = key;
            if (pendingScene >= 0) Load();
            foreach (var s in Scripts().Where(s => !s.awoken))
            {
                s.awoken = true;
                Call(s, Method(s, "Awake"));
            }
            foreach (var s in Scripts().Where(s => s.enabled && !s.started))
            {
                s.started = true;
                Call(s, Method(s, "Start"));
            }
            foreach (var s in Scripts().Where(s => s.enabled && s.started)) Call(s, Method(s, "Update"));
            Input.keyDown = KeyCode.None;

            time += FrameTime;
            foreach (var i in invokes.Where(i => i.due <= time + 1e-6).ToList())
            {
                invokes.Remove(i);
                Call(i.script, Method(i.script, i.method));
            }
            foreach (var r in routines.Where(r => r.due <= time + 1e-6).ToList())
            {
                routines.Remove(r);
                Resume(r.script, r.routine);
            }
            var events = posted;
            posted = new List<Action>();
            events.ForEach(e => Run(e));
            iTween.Step();
        }

        static void Load()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Object.Destroy(g);
            var scene = scenes[pendingScene];
            Console.WriteLine("[scene] " + pendingScene + " " + scene.name);
            Application.loadedLevelName = scene.name;
            pendingScene = -1;
            scene.build();
        }

        static List<MonoBehaviour> Scripts() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static MethodInfo Method(object target, string name)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (m != null) return m;
            }
            return null;
        }

        internal static void Call(MonoBehaviour script, MethodInfo method, object[] args = null)
        {
            if (method != null && !script.destroyed) Run(() => method.Invoke(script, args));
        }

        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }

        /// <summary>Runs a coroutine to its next yield, and sets when it goes on.</summary>
        internal static void Resume(MonoBehaviour script, IEnumerator routine)
        {
            if (script.destroyed) return;
            bool more = false;
            Run(() => more = routine.MoveNext());
            if (more) routines.Add((script, routine, time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        internal static void Post(Action action) => posted.Add(action);
    }
}
