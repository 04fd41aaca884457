// Stand-in for the Unity engine, not the engine: objects, components and their lifecycle, coroutines,
// frames and saved settings, kept in memory so that the game's scripts run without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destruction takes effect at once here and calls no OnDisable or OnDestroy; Unity delays
        /// it until after the current Update loop and calls both.
        /// </summary>
        public static void Destroy(Object o)
        {
            o.destroyed = true;
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            else if (o is GameObject g)
            {
                Engine.objects.Remove(g);
                g.components.ForEach(x => x.destroyed = true);
            }
        }

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;

        public static T FindObjectOfType<T>() => Engine.objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool active => activeSelf;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        /// <summary>
        /// On an active object the component wakes at once; on an inactive one when the object is activated.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t)
            {
                transform = t;
            }
            components.Add(c);
            if (activeSelf && c is MonoBehaviour b)
            {
                b.Wake();
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            activeSelf = value;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                if (value)
                {
                    b.Wake();
                }
                else if (b.enabled)
                {
                    Engine.Call(b, "OnDisable");
                }
            }
        }

        /// <summary>
        /// A message that no component takes is ignored here; by default Unity logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToList())
            {
                Engine.Call(c, methodName, value);
            }
        }

        /// <summary>
        /// Any tag string works here; Unity throws when the tag is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.activeSelf && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        bool awake;
        internal bool started;

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Engine.Call(this, "Awake");
            }
            if (this && enabled)
            {
                Engine.Call(this, "OnEnable");
            }
        }

        /// <summary>
        /// Runs to the first yield at once, then on with the frames.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // On an inactive object this stub still runs the routine to its first yield, and Frame
            // then drops it; Unity does not start it and logs an error.
            var r = new Engine.Routine { owner = this };
            r.stack.Push(routine);
            Engine.routines.Add(r);
            if (!r.Step())
            {
                Engine.routines.Remove(r);
            }
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float end;
        public WaitForSecondsRealtime(float time) { end = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < end;
    }

    /// <summary>
    /// The host's side, not a Unity API: runs one frame at a time and empties the scene between tests.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();

            /// <summary>
            /// Goes on to the next yield; a yielded IEnumerator is waited on from the next frame until it ends.
            /// </summary>
            internal bool Step()
            {
                while (stack.Count > 0)
                {
                    var top = stack.Peek();
                    if (!top.MoveNext())
                    {
                        stack.Pop();
                        continue;
                    }
                    if (top.Current is IEnumerator inner)
                    {
                        stack.Push(inner);
                    }
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// One frame of a fixed 0.02 s: pending Starts, FixedUpdate, Update, coroutines, scene loads.
        /// </summary>
        public static void Frame()
        {
            var waiting = routines.ToList();
            // Here deltaTime is a fixed 0.02 s times timeScale and FixedUpdate runs once each
            // frame; Unity measures deltaTime and runs FixedUpdate as often as its fixed timestep
            // needs.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.realtimeSinceStartup += 0.02f;
            foreach (var b in Live().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Live())
            {
                Call(b, "FixedUpdate");
            }
            foreach (var b in Live())
            {
                Call(b, "Update");
            }
            foreach (var r in waiting.Where(routines.Contains))
            {
                if (!r.owner || !r.owner.gameObject.activeSelf || !r.Step())
                {
                    routines.Remove(r);
                }
            }
            loads.ToList().ForEach(op => op.Advance());
        }

        public static void Reset()
        {
            objects.ToList().ForEach(Object.Destroy);
            routines.Clear();
            loads.Clear();
            Time.timeScale = 1f;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        internal static void Unload() => objects.Where(g => !g.kept).ToList().ForEach(Object.Destroy);

        static IEnumerable<MonoBehaviour> Live() => objects.ToList().SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>().Where(b => b && b.enabled && b.gameObject.activeSelf);

        internal static void Call(Component c, string method, params object[] args)
        {
            var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.GetParameters().Length == args.Length)
            {
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; private set; }
        public bool isDone { get; private set; }

        /// <summary>
        /// Progress rises a third a frame up to 0.9, then the scene loads.
        /// </summary>
        internal void Advance()
        {
            if (progress < .9f)
            {
                progress = Math.Min(.9f, progress + .3f);
                return;
            }
            Engine.loads.Remove(this);
            SceneManagement.SceneManager.LoadScene(scene);
            isDone = true;
            progress = 1f;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime = 0.02f;
        public static float realtimeSinceStartup;
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields that the host sets; Unity's Screen.width and height are
        /// read-only.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// There is no browser: the last URL opened is kept here.
        /// </summary>
        public static string openedURL;
        public static void OpenURL(string url) => openedURL = url;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and Save does nothing, so none outlast the process; Unity
        /// writes them to disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
        public static void Save() { }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default : JsonSerializer.Deserialize<T>(json, options);
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>
        /// Text assets are the .json files of a Resources folder beside the program.
        /// </summary>
        public static T Load<T>(string path) where T : Object => new TextAsset { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json")) } as T;
    }
}
