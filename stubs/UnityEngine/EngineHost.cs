// Stand-in for the Unity engine (not Unity's code): EngineHost is the host's part, not Unity API. It runs a frame of the
// scripts' lifecycle, clears the scene and the engine's statics, and gives the input that a device would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Vector2? click;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static readonly List<Touch> touches = new List<Touch>();

        public static void SetAxis(string name, float value) => axes[name] = value;

        // A click at a point in GUI coordinates, for the next OnGUI pass.
        public static void Click(Vector2 point) => click = point;

        // Takes an object out of the scene, as a prefab that Instantiate copies.
        public static void Prefab(GameObject prefab) => roots.Remove(prefab);

        public static void Clear()
        {
            foreach (GameObject g in roots.SelectMany(r => r.Tree()).ToList()) Destroyed(g);
            roots.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            axes.Clear();
            touches.Clear();
            click = null;
            PlayerPrefs.values.Clear();
            AndroidJavaClass.calls.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Screen.width = 1920;
            Screen.height = 1200;
            Application.isEditor = false;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.bundleIdentifier = "";
            Application.loadedLevel = 0;
            Application.lastURL = null;
        }

        // One frame: Start where due, then FixedUpdate, Update, coroutines, LateUpdate, OnGUI, and the destroys of the frame.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started && Runs(b)).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in fresh)
                {
                    b.started = true;
                    Message(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame here, whatever deltaTime is; Unity runs it
            // on a fixed timestep, zero or more times per frame.
            Call("FixedUpdate");
            Call("Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (coroutines.Contains(c) && Ready(c.routine.Current) && !Step(c)) coroutines.Remove(c);
            }
            Call("LateUpdate");
            // OnGUI is called once per frame here; Unity calls it several times per frame, once
            // for each GUI event such as layout and repaint.
            Call("OnGUI");
            click = null;
            foreach (Object o in toDestroy.ToList())
            {
                if (o is GameObject g)
                {
                    if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                    roots.Remove(g);
                    foreach (GameObject d in g.Tree().ToList()) Destroyed(d);
                }
                else
                {
                    var c = (Component)o;
                    c.gameObject.components.Remove(c);
                    Destroyed(c);
                }
            }
            toDestroy.Clear();
        }

        static void Destroyed(GameObject g)
        {
            // Destroyed objects and components are only marked and lose their coroutines here;
            // unlike Unity, OnDisable and OnDestroy are never sent.
            g.destroyed = true;
            foreach (Component c in g.components) Destroyed(c);
        }

        static void Destroyed(Component c)
        {
            c.destroyed = true;
            coroutines.RemoveAll(r => r.owner == c);
        }

        static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static void Call(string message)
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) if (Runs(b)) Message(b, message);
        }

        internal static IEnumerable<GameObject> SceneObjects() => roots.Where(g => g.active).SelectMany(g => g.ActiveTree()).ToList();

        static List<MonoBehaviour> Behaviours() => SceneObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        static bool Ready(object wait) => wait switch
        {
            WaitForSeconds w => Time.time >= w.until - 1e-5,
            WWW w => w.isDone,
            _ => true,
        };

        // Runs a coroutine to its next yield; false when it has ended.
        internal static bool Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) return false;
            if (c.routine.Current is WaitForSeconds w) w.until = Time.time + w.seconds;
            return true;
        }

        // The most derived method of that name, private ones too.
        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            }
            return methods[(type, name, parameters)] = found;
        }

        internal static bool Message(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }

    public static class Time
    {
        /// <summary>
        /// These are plain writable fields that the host sets; in Unity, deltaTime and time are
        /// read-only float properties, and time is a double only in this stub.
        /// </summary>
        public static float deltaTime;
        public static float timeScale = 1;
        public static double time;
    }

    public static class Input
    {
        /// <summary>
        /// An axis that was never set gives 0 here, while Unity throws an ArgumentException for an
        /// axis that is not defined in the input settings.
        /// </summary>
        public static float GetAxis(string axisName) => EngineHost.axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static int touchCount => EngineHost.touches.Count;
        public static Touch GetTouch(int index) => EngineHost.touches[index];
    }

    public static class Screen
    {
        /// <summary>
        /// The size stays 1920 by 1200 until code assigns it, while Unity reports the real window
        /// or device size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1200;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static bool isEditor;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string bundleIdentifier = "";
        public static int loadedLevel;
        public static string lastURL;

        public static void OpenURL(string url)
        {
            // Nothing is opened here: the URL is only logged and kept in lastURL, unlike Unity,
            // which hands it to the system browser.
            Debug.Log("OpenURL " + url);
            lastURL = url;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process and are emptied by EngineHost.Clear; Unity
        /// saves PlayerPrefs to disk, so they last between runs.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) ? (string)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
    }

    public enum ScaleMode { StretchToFill }

    // Draws nothing: a Button answers the click that the host queued, for the first button of the OnGUI pass that holds it.
    public static class GUI
    {
        public static int depth;

        public static void DrawTexture(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }

        public static bool Button(Rect position, string text)
        {
            if (EngineHost.click is Vector2 p && position.Contains(p))
            {
                EngineHost.click = null;
                return true;
            }
            return false;
        }
    }
}
