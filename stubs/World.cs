// Stand-in for the game engine: the frame loop, scenes, delayed destroys and collision delivery that
// the host drives. The engine's static services (Time, Input, Application, Debug, Screen) live here too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class World
    {
        /// <summary>Every live object, in creation order.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static float fixedTimeLeft;
        static bool building;

        public static string sceneName { get; private set; }
        public static bool quitRequested { get; internal set; }

        /// <summary>Registers a scene by name, in build order, with the code that creates its objects.</summary>
        public static void AddScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
            scenes[name] = build;
        }

        internal static int SceneIndex(string name) => sceneOrder.IndexOf(name);
        internal static string SceneAt(int index) => sceneOrder[index];
        internal static void RequestLoad(string name) => pendingScene = name;

        /// <summary>Destroys every object not kept by DontDestroyOnLoad and creates the scene's objects.</summary>
        public static void Load(string name)
        {
            pendingScene = null;
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
            sceneName = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
        }

        /// <summary>Destroys the whole world, kept objects included, to start afresh.</summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            destroys.Clear();
            pendingScene = null;
            sceneName = null;
            quitRequested = false;
            fixedTimeLeft = 0;
            Time.timeScale = 1;
            Input.held.Clear();
            Input.previous.Clear();
            Physics.ignored.Clear();
        }

        /// <summary>Runs one frame of the given unscaled length.</summary>
        public static void Frame(float seconds)
        {
            float delta = seconds * Time.timeScale;
            Time.time += delta;
            Time.deltaTime = delta;
            StartNewScripts();
            fixedTimeLeft += delta;
            // There is no cap on fixed steps in a frame here, so a long frame runs every
            // FixedUpdate it holds; Unity limits them through Time.maximumDeltaTime.
            while (Time.fixedDeltaTime > 0 && fixedTimeLeft >= Time.fixedDeltaTime)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                SendAll("FixedUpdate");
            }
            Time.deltaTime = delta;
            SendAll("Update");
            SendAll("LateUpdate");
            Input.previous.Clear();
            Input.previous.UnionWith(Input.held);
            RunDestroys();
            if (pendingScene != null) Load(pendingScene);
        }

        static void StartNewScripts()
        {
            foreach (MonoBehaviour m in scripts.Where(m => !m.awoken).ToList())
                if (m.gameObject.activeInHierarchy) Wake(m);
            RunDestroys();
            // Scripts that a Start creates are started in the same frame.
            for (bool startedAny = true; startedAny;)
            {
                startedAny = false;
                foreach (MonoBehaviour m in scripts.ToList())
                    if (m.awoken && !m.started && !m.destroyed && m.enabled && m.gameObject.activeInHierarchy)
                    {
                        m.started = startedAny = true;
                        Send(m, "Start");
                    }
            }
        }

        internal static void Register(MonoBehaviour m)
        {
            m.awoken = m.started = false;
            scripts.Add(m);
        }

        /// <summary>Awake (and OnEnable) on the scripts of an object that has just become active.</summary>
        internal static void Awaken(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (MonoBehaviour m in go.GetComponentsInChildren<MonoBehaviour>())
                if (!m.awoken) Wake(m);
                else if (m.enabled) Send(m, "OnEnable");
        }

        static void Wake(MonoBehaviour m)
        {
            m.awoken = true;
            Send(m, "Awake");
            if (m.enabled && !m.destroyed) Send(m, "OnEnable");
        }

        static void SendAll(string message)
        {
            foreach (MonoBehaviour m in scripts.ToList())
                if (m.started && !m.destroyed && m.enabled && m.gameObject.activeInHierarchy) Send(m, message);
        }

        internal static void Send(MonoBehaviour m, string message, object argument = null)
        {
            Type type = m.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == (argument == null ? 0 : 1));
                methods[(type, message)] = method;
            }
            // A script's exception is rethrown and ends the whole frame here; Unity logs it and
            // goes on with the other scripts.
            try { method?.Invoke(m, argument == null ? null : new[] { argument }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void Destroy(Object target, float delay)
        {
            if ((object)target != null) destroys.Add((target, Time.time + delay));
        }

        static void RunDestroys()
        {
            var due = destroys.Where(d => d.time <= Time.time).ToList();
            destroys.RemoveAll(d => d.time <= Time.time);
            foreach (var d in due) DestroyNow(d.target);
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed) return;
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.Attach(null);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.destroyed = true;
                objects.Remove(go);
            }
            else
            {
                target.destroyed = true;
                if (target is MonoBehaviour m) scripts.Remove(m);
            }
        }

        /// <summary>Delivers a collision to the scripts of both objects, unless their colliders ignore each other.</summary>
        public static void Collide(GameObject a, GameObject b, Vector3 relativeVelocity, Vector3 point, bool stay = false)
        {
            if (Physics.Ignored(a.GetComponent<Collider>(), b.GetComponent<Collider>())) return;
            string message = stay ? "OnCollisionStay" : "OnCollisionEnter";
            Deliver(a, message, new Collision(b, relativeVelocity, point));
            Deliver(b, message, new Collision(a, -relativeVelocity, point));
        }

        public static void Collide2D(GameObject a, GameObject b, Vector2 relativeVelocity, Vector2 point, bool stay = false)
        {
            // No ignore list is checked for 2D pairs here; Unity drops pairs ignored through
            // Physics2D.IgnoreCollision.
            string message = stay ? "OnCollisionStay2D" : "OnCollisionEnter2D";
            Deliver(a, message, new Collision2D(b, relativeVelocity, point));
            Deliver(b, message, new Collision2D(a, -relativeVelocity, point));
        }

        static void Deliver(GameObject go, string message, object collision)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
                if (m.awoken && !m.destroyed) Send(m, message, collision);
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1f, fixedDeltaTime = 0.02f;
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        RightShift, LeftShift, RightControl, LeftControl
    }

    public static class Input
    {
        /// <summary>The keys held this frame, set by the host.</summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> previous = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
    }

    public static class Application
    {
        public static void LoadLevel(string name) => World.RequestLoad(name);
        public static void LoadLevel(int index) => World.RequestLoad(World.SceneAt(index));
        public static int loadedLevel => World.SceneIndex(World.sceneName);
        public static void Quit() => World.quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Screen
    {
        public static int width, height;
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class LayerMask
    {
        /// <summary>The built-in layers; the host names the project's own.</summary>
        public static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

        public static int NameToLayer(string layerName) => Array.IndexOf(layerNames, layerName);
    }
}
