// Stand-in for Unity's player loop and its static services (Application, Input, Time, Screen, Debug):
// the host registers scenes as code that builds their objects, loads one, feeds input and steps frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { None, Escape }

    public static class Time
    {
        /// <summary>
        /// Plain fields the engine writes each frame, where Unity's Time.time and Time.deltaTime
        /// are read-only.
        /// </summary>
        public static float time, deltaTime;
    }

    public static class Screen
    {
        /// <summary>
        /// Fields the host sets, where Unity's Screen.width and Screen.height are read-only.
        /// </summary>
        public static int width = 800, height = 480;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string persistentDataPath;
        public static string loadedLevelName { get; internal set; }

        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadLevel(string name) => Engine.pendingScene = name;
    }

    /// <summary>The host's pointers for the frame; the mouse follows the first one.</summary>
    public static class Input
    {
        static Vector2[] now = new Vector2[0], before = new Vector2[0];
        static Vector3 mouse, mouseBefore;
        static KeyCode key;

        public static Vector2[] pointers => now;
        public static Vector3 mousePosition => mouse;
        /// <summary>
        /// The button argument is ignored: any pointer counts as button 0, 1 or 2 alike, whereas
        /// Unity tracks each mouse button on its own.
        /// </summary>
        public static bool GetMouseButton(int button) => now.Length > 0;
        public static bool GetMouseButtonDown(int button) => now.Length > 0 && before.Length == 0;
        public static bool GetMouseButtonUp(int button) => now.Length == 0 && before.Length > 0;
        /// <summary>
        /// Only "Mouse Y" moves here, by a tenth of the first pointer's change in y since the last
        /// frame; any other axis gives 0, while Unity's "Mouse X" follows horizontal movement.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse Y" ? (mouse.y - mouseBefore.y) * 0.1f : 0f;
        /// <summary>
        /// One key a frame, the one passed to this frame's Step, unlike Unity, which can report
        /// several keys pressed in one frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode k) => key == k;

        internal static void NextFrame(Vector2[] pointers, KeyCode k)
        {
            before = now;
            now = pointers;
            mouseBefore = mouse;
            if (now.Length > 0) mouse = now[0];
            key = k;
        }
    }

    public static class Engine
    {
        static readonly Dictionary<string, (string name, Action build)> scenes = new Dictionary<string, (string, Action)>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyAtEnd = new List<Object>();
        internal static string pendingScene;
        static bool building;
        public static float frameTime = 1 / 30f;
        public static event Action<string> SceneLoaded;
        public static bool Loading => pendingScene != null;

        public static void Register(string name, Action build) => scenes[name] = (name, build);

        /// <summary>Drops every object and the input and time of earlier frames.</summary>
        public static void Reset()
        {
            objects.Clear();
            destroyAtEnd.Clear();
            pendingScene = null;
            Time.time = 0;
            Input.NextFrame(new Vector2[0], KeyCode.None);
            Input.NextFrame(new Vector2[0], KeyCode.None);
        }

        /// <summary>A scene object that only serves to be cloned: not found, never run.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject g in go.Tree()) { g.prefab = true; objects.Remove(g); }
            return go;
        }

        /// <summary>
        /// One frame: pending scene load, Start, the host's UI events, Update, triggers, then the
        /// destroyed objects go.
        /// </summary>
        public static void Step(Vector2[] pointers = null, KeyCode key = KeyCode.None, Action events = null)
        {
            Input.NextFrame(pointers ?? new Vector2[0], key);
            Time.deltaTime = frameTime;
            Time.time += frameTime;
            if (pendingScene != null) LoadScene();
            StartAll();
            events?.Invoke();
            foreach (Behaviour b in Behaviours())
                if (b.live && b.started) Call(b, "Update", null);
            StartAll();
            Physics.Triggers();
            foreach (Object o in destroyAtEnd.ToList())
            {
                if (o is GameObject g) Kill(g);
                else if (o is Component c && !c.destroyed)
                {
                    c.destroyed = true;
                    Refresh(c.gameObject);
                    c.gameObject.components.Remove(c);
                }
            }
            destroyAtEnd.Clear();
        }

        static void LoadScene()
        {
            var scene = scenes[pendingScene];
            pendingScene = null;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Kill(g);
            building = true;
            scene.build();
            building = false;
            Application.loadedLevelName = scene.name;
            SceneLoaded?.Invoke(scene.name);
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Refresh(g);
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (GameObject g in go.Tree().ToList())
            {
                g.destroyed = true;
                objects.Remove(g);
                Refresh(g);
            }
            go.transform.parent?.children.Remove(go.transform);
        }

        static void StartAll()
        {
            List<Behaviour> waiting;
            while ((waiting = Behaviours().Where(b => b.live && !b.started).ToList()).Count > 0)
                foreach (Behaviour b in waiting)
                    if (b.live && !b.started) { b.started = true; Call(b, "Start", null); }
        }

        static List<Behaviour> Behaviours() => objects.ToList().SelectMany(g => g.components.OfType<Behaviour>()).ToList();

        public static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy);

        /// <summary>Calls OnEnable or OnDisable where a behaviour of the object or its children started or stopped running.</summary>
        internal static void Refresh(GameObject go)
        {
            if (building) return;
            foreach (GameObject g in go.Tree().ToList())
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                {
                    bool live = !g.destroyed && !g.prefab && !b.destroyed && b.enabled && g.activeInHierarchy;
                    if (live == b.live) continue;
                    b.live = live;
                    Call(b, live ? "OnEnable" : "OnDisable", null);
                }
        }

        /// <summary>As Unity's public fields of a [Serializable] class type: they start as new instances.</summary>
        internal static void MakeSerializedFields(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                if (f.GetValue(c) == null && t.IsClass && !t.IsArray && t.IsDefined(typeof(SerializableAttribute), false)
                    && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        internal static void Send(IEnumerable<GameObject> targets, string method, object value, bool requireReceiver)
        {
            bool received = false;
            foreach (GameObject g in targets.ToList())
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                    received |= Call(b, method, value);
            if (requireReceiver && !received) Debug.Log("SendMessage " + method + " has no receiver!");
        }

        /// <summary>Calls the method of that name, public or private, as Unity does; an exception is logged.</summary>
        static bool Call(Behaviour b, string method, object value)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                methods[(type, method)] = m;
            }
            if (m == null) return false;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + type.Name + "." + method);
            }
            return true;
        }
    }
}
