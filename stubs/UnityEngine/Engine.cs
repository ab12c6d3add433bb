// Stand-in for the Unity engine: the frame loop, scenes, time, input and the debug log.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.Error.WriteLine(message);
        /// <summary>
        /// Draws nothing, where Unity shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default) { }
    }

    /// <summary>
    /// Only eight keys, numbered from 0 here; Unity's KeyCode has many more, with A at 97 and Space
    /// at 32.
    /// </summary>
    public enum KeyCode { A, D, I, J, O, P, Space, U }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static bool mouseDown;

        /// <summary>
        /// Same as GetKeyDown here: true only in the frame after a press; in Unity GetKey stays
        /// true while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        /// <summary>
        /// Never any touches, unlike Unity on a touch screen.
        /// </summary>
        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];

        // For the host: the key or the left button is down during the next frame only.
        public static void PressKey(KeyCode key) => down.Add(key);
        public static void PressMouse() => mouseDown = true;

        internal static void Clear()
        {
            down.Clear();
            mouseDown = false;
        }
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            // The scene is swapped at the end of the frame.
            public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        }
    }

    // Runs the frames; the host registers its scenes here and calls Frame.
    public static class Engine
    {
        public const float FrameTime = 1f / 60;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool loading;
        internal static int? pendingScene;
        static readonly Dictionary<int, System.Action> scenes = new Dictionary<int, System.Action>();
        static readonly List<(GameObject go, float t)> timed = new List<(GameObject, float)>();
        static readonly Dictionary<(System.Type, string, int), MethodInfo> methods = new Dictionary<(System.Type, string, int), MethodInfo>();

        public static int sceneIndex { get; private set; }

        public static void AddScene(int index, System.Action build) => scenes[index] = build;

        // Destroys every object of the scene and builds the scene registered under index.
        public static void Load(int index)
        {
            foreach (var go in All()) go.destroyed = true;
            roots.Clear();
            timed.Clear();
            Physics2D.touching.Clear();
            pendingScene = null;
            sceneIndex = index;
            loading = true;
            scenes[index]();
            loading = false;
            foreach (var go in roots.ToArray()) Wake(go);
        }

        public static void Frame()
        {
            // A fixed 1/60 s times timeScale, where Unity measures the real frame time.
            Time.deltaTime = FrameTime * Time.timeScale;
            StartAll();
            var waiting = new List<(MonoBehaviour, IEnumerator)>();
            foreach (var s in Scripts())
                foreach (var routine in s.coroutines) waiting.Add((s, routine));
            foreach (var s in Scripts()) if (Live(s)) Call(s, "Update");
            // A coroutine started during this frame's Update goes on from the next frame.
            foreach (var (s, routine) in waiting)
                if (Live(s) && s.coroutines.Contains(routine) && !routine.MoveNext()) s.coroutines.Remove(routine);
            foreach (var go in All())
                if (go.activeInHierarchy && go.GetComponent<Animator>() is Animator a && a.enabled) a.Tick(Time.deltaTime);
            StartAll();
            // One physics step per frame, run after Update; Unity runs its fixed physics steps
            // before Update.
            if (Time.timeScale > 0) Physics2D.Step(Time.deltaTime);
            for (int i = timed.Count - 1; i >= 0; i--)
            {
                var (go, t) = timed[i];
                timed[i] = (go, t - Time.deltaTime);
                if (t - Time.deltaTime <= 0 || go.destroyed)
                {
                    timed.RemoveAt(i);
                    Remove(go);
                }
            }
            if (pendingScene is int next) Load(next);
            Input.Clear();
        }

        internal static void Destroy(GameObject go, float t) => timed.Add((go, t));

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var g in Tree(go)) g.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else roots.Remove(go);
        }

        internal static bool InScene(GameObject go)
        {
            var t = go.transform;
            while (t.parent != null) t = t.parent;
            return roots.Contains(t.gameObject);
        }

        // Awake for the scripts of active objects that have not woken yet.
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour s && !s.awoken)
                {
                    s.awoken = true;
                    Call(s, "Awake");
                }
            foreach (var child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        static void StartAll()
        {
            foreach (var s in Scripts())
                if (s.awoken && !s.started && s.enabled && s.gameObject.activeInHierarchy && !s.gameObject.destroyed)
                {
                    s.started = true;
                    Call(s, "Start");
                }
        }

        static bool Live(MonoBehaviour s) => s.started && s.enabled && s.gameObject.activeInHierarchy && !s.gameObject.destroyed;

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var g in Tree(child.gameObject)) yield return g;
        }

        public static IEnumerable<GameObject> All()
        {
            foreach (var root in roots.ToArray())
                foreach (var go in Tree(root)) yield return go;
        }

        static List<MonoBehaviour> Scripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in All())
                foreach (var c in go.components)
                    if (c is MonoBehaviour s) list.Add(s);
            return list;
        }

        // Unity calls the scripts' methods by name, private ones too.
        internal static void Call(MonoBehaviour s, string name, params object[] args)
        {
            var key = (s.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = s.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length == args.Length) method = m;
                methods[key] = method;
            }
            try { method?.Invoke(s, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        // Sends a message to every script on the object, as SendMessage does.
        internal static void Send(GameObject go, string name, params object[] args)
        {
            // A script without the method gets nothing and no error is logged, whereas Unity's
            // SendMessage logs one by default.
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour s) Call(s, name, args);
        }
    }
}
