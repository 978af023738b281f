// A stand-in for the Unity engine: the player loop (the host's side, not Unity's API), scenes, time, input and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float due;
        }

        // The objects of the active scene, in the order they were made.
        public static readonly List<GameObject> live = new List<GameObject>();
        public static bool quit;
        internal static bool mouseDown;
        internal static float time;
        internal static int activeScene;
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject obj, float due)> destroys = new List<(GameObject, float)>();
        static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        // Registers a scene in build order; build makes its objects.
        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        // Takes an object and its children out of the scene: an asset that the scene's fields point to.
        public static GameObject Prefab(GameObject obj)
        {
            foreach (var o in Hierarchy(obj))
                live.Remove(o);
            return obj;
        }

        internal static void LoadScene(int buildIndex)
        {
            live.Clear();
            started.Clear();
            routines.Clear();
            destroys.Clear();
            touching.Clear();
            activeScene = buildIndex;
            scenes[buildIndex].build();
            foreach (var b in Behaviours(live))
                Call(b, "Awake");
        }

        public static void Frame()
        {
            // Of Unity's messages, only Awake, Start, Update, LateUpdate and OnTriggerEnter are
            // called here; Unity also sends OnEnable, FixedUpdate and others.
            foreach (var b in Behaviours(live))
                if (started.Add(b) && Call(b, "Start") is IEnumerator body)
                    StartCoroutine(b, body);
            Triggers();
            foreach (var b in Behaviours(live).Where(started.Contains))
                Call(b, "Update");
            foreach (var r in routines.ToArray())
                if (time >= r.due && live.Contains(r.owner.gameObject))
                    Step(r);
            foreach (var b in Behaviours(live).Where(started.Contains))
                Call(b, "LateUpdate");
            foreach (var d in destroys.ToArray())
                if (time >= d.due)
                {
                    destroys.Remove(d);
                    foreach (var o in Hierarchy(d.obj))
                        live.Remove(o);
                }
            mouseDown = false;
            time += Time.deltaTime;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < MathF.Round(seconds / Time.deltaTime); i++)
                Frame();
        }

        // Moves the mouse to a screen pixel and presses the left button in the next frame, which runs.
        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            mouseDown = true;
            Frame();
        }

        // A UI button or slider: the public method of that name on the scene's scripts.
        public static void Send(string method, params object[] args)
        {
            foreach (var b in Behaviours(live))
                if (b.GetType().GetMethod(method)?.GetParameters().Length == args.Length)
                {
                    Call(b, method, args);
                    return;
                }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            try
            {
                if (r.body.MoveNext())
                {
                    r.due = time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
                    return;
                }
            }
            catch (Exception e)
            {
                Log(e);
            }
            routines.Remove(r);
        }

        static object Call(MonoBehaviour b, string method, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(method, Members);
            if (m == null || !live.Contains(b.gameObject))
                return null;
            try
            {
                return m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
                return null;
            }
        }

        /// <summary>
        /// Only the type and message are printed; Unity's console also shows the stack trace.
        /// </summary>
        static void Log(Exception e)
        {
            Debug.Log(e.GetType().Name + ": " + e.Message);
        }

        static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects)
        {
            return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        static List<GameObject> Hierarchy(GameObject obj)
        {
            var all = new List<GameObject> { obj };
            foreach (var child in obj.transform.children)
                all.AddRange(Hierarchy(child.gameObject));
            return all;
        }

        /// <summary>
        /// Any box pair with a trigger raises OnTriggerEnter here, with no Rigidbody needed as in
        /// Unity; pairs are tested once per frame before Update, and no stay or exit message is
        /// sent.
        /// </summary>
        static void Triggers()
        {
            var colliders = live.SelectMany(o => o.components).OfType<BoxCollider>().ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b))
                        touching.Remove((a, b));
                    else if (touching.Add((a, b)))
                    {
                        foreach (var s in Behaviours(new[] { a.gameObject }))
                            Call(s, "OnTriggerEnter", b);
                        foreach (var s in Behaviours(new[] { b.gameObject }))
                            Call(s, "OnTriggerEnter", a);
                    }
                }
        }

        internal static void Destroy(GameObject obj, float t)
        {
            destroys.Add((obj, time + t));
        }

        // Instantiate: copies the object with its children and components; references inside the original point
        // inside the copy, lists, arrays and [System.Serializable] classes are copied; then the copy's Awake runs.
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            foreach (var o in Hierarchy(original))
            {
                map[o] = memberwiseClone.Invoke(o, null);
                foreach (var c in o.components)
                    map[c] = memberwiseClone.Invoke(c, null);
            }
            foreach (var copy in map.Values)
                CopyFields(copy, map);
            var clone = (GameObject)map[original];
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            live.AddRange(Hierarchy(clone));
            foreach (var b in Behaviours(Hierarchy(clone)))
                Call(b, "Awake");
            return clone;
        }

        /// <summary>
        /// Every field, private and unserialized ones too, is copied from the original, whereas
        /// Unity's Instantiate copies only serialized fields and leaves the rest at their initial
        /// values.
        /// </summary>
        static void CopyFields(object copy, Dictionary<object, object> map)
        {
            for (Type t = copy.GetType(); t != null; t = t.BaseType)
                foreach (var f in t.GetFields(Members))
                    f.SetValue(copy, Copy(f.GetValue(copy), map));
        }

        static object Copy(object value, Dictionary<object, object> map)
        {
            if (value is Object)
                return map.TryGetValue(value, out object inCopy) ? inCopy : value;
            if (value is IList list)
            {
                var copy = (IList)(value is Array array ? array.Clone() : Activator.CreateInstance(value.GetType(), list));
                for (int i = 0; i < copy.Count; i++)
                    copy[i] = Copy(copy[i], map);
                return copy;
            }
            if (value != null && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && !(value is string))
            {
                object copy = memberwiseClone.Invoke(value, null);
                CopyFields(copy, map);
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 seconds here, while Unity measures the real time between
        /// frames.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only the left button (0) can report a press here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.mouseDown;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static void Quit() { Host.quit = true; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>
        /// The scene is built at once, inside the caller's frame, unlike Unity, which loads it in
        /// the next frame; an unregistered name throws here, where Unity logs an error.
        /// </summary>
        public static void LoadScene(string sceneName) { Host.LoadScene(Host.scenes.FindIndex(s => s.name == sceneName)); }
        public static void LoadScene(int sceneBuildIndex) { Host.LoadScene(sceneBuildIndex); }
        public static Scene GetActiveScene() => new Scene { name = Host.scenes[Host.activeScene].name, buildIndex = Host.activeScene };
    }
}
