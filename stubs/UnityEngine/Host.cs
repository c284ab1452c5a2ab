// Stands in for Unity's player: the host's side of the engine stand-in. It builds scenes by name,
// runs one frame at a time, takes clicks, touches and keys, and tells what the screen shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine.SceneManagement
{
    public static class Host
    {
        // A builder makes a scene's objects; a name without one gives an empty scene.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<string> Errors = new List<string>();
        public static string PrefsFile;
        public static bool Quitting { get; internal set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string level = "", pending;
        internal static List<AsyncOperation> loading = new List<AsyncOperation>();
        internal static Vector2? click;
        internal static List<string> sounds = new List<string>();
        static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // A fresh start: empty scene, clock at 0, preferences read again from PrefsFile.
        public static void Reset(int seed = 1)
        {
            Load("");
            Time.time = 0;
            Time.deltaTime = 0.02f;
            Quitting = false;
            Input.held.Clear();
            Input.before.Clear();
            Input.fingers.Clear();
            click = null;
            sounds.Clear();
            Errors.Clear();
            RenderSettings.fog = false;
            RenderSettings.skybox = null;
            Random.source = new System.Random(seed);
            PlayerPrefs.Load(PrefsFile);
        }

        public static void Load(string name)
        {
            foreach (GameObject go in objects.ToList()) go.DestroyNow();
            objects.Clear();
            routines.Clear();
            loading.Clear();
            Physics.Clear();
            pending = null;
            level = name;
            if (Scenes.TryGetValue(name, out Action build)) build();
        }

        public static void Save() { PlayerPrefs.Save(PrefsFile); }

        // X and Y in pixels from the top-left, for the next frame.
        public static void Click(float x, float y)
        {
            click = new Vector2(x, y);
            Input.held.Add(KeyCode.Mouse0);
        }

        public static void Touch(float x, float y) { Input.fingers.Add(new Touch { position = new Vector2(x, Screen.height - y) }); }

        public static void Key(KeyCode key) { Input.held.Add(key); }

        // A uGUI button: calls the first script in the scene with a public method of that name.
        public static void Press(string method)
        {
            // Any live script with a public parameterless method of that name answers, not the one
            // object that a uGUI button's onClick is wired to.
            MonoBehaviour target = Scripts().FirstOrDefault(b => b.live && b.GetType().GetMethod(method, Type.EmptyTypes) != null);
            if (target == null) Console.WriteLine("no button calls " + method + " here");
            else Send(target, method);
        }

        /// <summary>
        /// Each frame runs one FixedUpdate and one physics step, whatever the frame's length,
        /// whereas Unity runs FixedUpdate on its own fixed timestep, zero or more times a frame.
        /// </summary>
        public static void Frame(float seconds = 0.02f)
        {
            Time.deltaTime = seconds;
            Time.time += seconds;
            foreach (MonoBehaviour b in Scripts().Where(b => b.live && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            Broadcast("FixedUpdate");
            Physics.Step();
            Broadcast("Update");
            foreach (AsyncOperation operation in loading.ToList())
            {
                // A level load gains 0.2 progress per frame and is done on the fifth frame, not
                // tied to any real loading as in Unity.
                operation.progress = Math.Min(1f, operation.progress + 0.2f);
                if (operation.progress < 1f) continue;
                operation.isDone = true;
                pending = operation.level;
                loading.Remove(operation);
            }
            foreach (var r in routines.ToList())
            {
                // Only an unfinished AsyncOperation holds a coroutine back; any other yielded
                // value, a WaitForSeconds included, resumes on the next frame, unlike Unity.
                if (!r.owner.live || r.routine.Current is AsyncOperation op && !op.isDone) continue;
                if (!Step(r.owner, r.routine)) routines.Remove(r);
            }
            Broadcast("OnGUI");
            // Keys and touches last one frame: held becomes before and starts again empty, so a
            // key must be added every frame to stay down, unlike Unity, where a key stays down
            // until it is released.
            Input.before = Input.held;
            Input.held = new HashSet<KeyCode>();
            Input.fingers.Clear();
            click = null;
            if (pending != null && !Quitting) Load(pending);
        }

        public static string Shows()
        {
            List<Component> shown = Live().SelectMany(go => go.components).ToList();
            var s = new StringBuilder("level: " + level + "\n");
            Camera camera = Camera.main;
            if (camera) Scene(s, camera.transform, shown);
            s.Append("textures: " + string.Join(", ", shown.OfType<GUITexture>().Where(t => t.enabled).Select(t => t.name
                + (t.transform.localScale.x != 1 ? " (" + t.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture) + " wide)" : ""))) + "\n");
            s.Append("images: " + string.Join(", ", shown.OfType<UI.Image>().Where(i => i.enabled)
                .Select(i => i.name + (i.sprite ? " (" + i.sprite.name + ")" : ""))) + "\n");
            var texts = shown.OfType<GUIText>().Where(t => t.enabled).Select(t => (t.name, t.text))
                .Concat(shown.OfType<UI.Text>().Where(t => t.enabled).Select(t => (t.name, t.text))).Where(t => t.text != "");
            foreach (var (name, text) in texts) s.Append("text " + name + ": " + text + "\n");
            s.Append("windows: " + string.Join(", ", Live().Where(go => go.transform.parent?.gameObject.name == "Canvas").Select(go => go.name)) + "\n");
            s.Append("sounds: " + string.Join(", ", sounds));
            sounds.Clear();
            return s.ToString();
        }

        // What the camera would draw: fog and sky, the renderers on, and where it sees each body.
        static void Scene(StringBuilder s, Transform eye, List<Component> shown)
        {
            s.Append("fog: " + (RenderSettings.fog ? "on" : "off") + ", skybox: " + (RenderSettings.skybox ? RenderSettings.skybox.name : "none") + "\n");
            s.Append("renderers: " + string.Join(", ", shown.OfType<Renderer>().Where(r => r.enabled).Select(r => r.name)) + "\n");
            Transform own = eye;
            while (own.parent != null) own = own.parent;
            string Along(Vector3 d, Vector3 axis) { return (MathF.Round(d.x * axis.x + d.y * axis.y + d.z * axis.z, 1) + 0f).ToString("0.0", CultureInfo.InvariantCulture); }
            foreach (GameObject go in Live().Where(go => go.transform.parent == null && go.transform != own && go.components.OfType<Collider>().Any()))
            {
                Vector3 d = go.transform.position - eye.position;
                s.Append(go.name + ": " + Along(d, eye.forward) + " ahead, " + Along(d, eye.rotation * new Vector3(1, 0, 0)) + " right, " + Along(d, eye.up) + " up\n");
            }
        }

        internal static List<GameObject> Live() { return objects.Where(go => !go.destroyed && go.activeInHierarchy).ToList(); }

        static List<MonoBehaviour> Scripts() { return objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList(); }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Scripts()) if (b.live && b.started && !b.destroyed) Send(b, message);
        }

        // OnEnable and OnDisable as scripts come and go with their objects.
        internal static void SyncEnabled(GameObject root)
        {
            foreach (GameObject go in root.Hierarchy().ToList())
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    bool live = b.enabled && go.activeInHierarchy && !b.destroyed;
                    if (live == b.live) continue;
                    b.live = live;
                    Send(b, live ? "OnEnable" : "OnDisable");
                }
        }

        internal static void Gone(MonoBehaviour b)
        {
            if (b.live) Send(b, "OnDisable");
            b.live = false;
            Send(b, "OnDestroy");
            routines.RemoveAll(r => r.owner == b);
        }

        // A script's message by name, private ones too; like Unity, a failing script is logged and the frame goes on.
        internal static object Send(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            try
            {
                return m?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(b.GetType().Name + "." + message + ": " + e.InnerException);
                Console.WriteLine("Exception in " + b.GetType().Name + "." + message + ": " + e.InnerException.Message);
                return null;
            }
        }

        internal static void StartRoutine(MonoBehaviour b, string method)
        {
            if (Send(b, method) is IEnumerator routine && Step(b, routine)) routines.Add((b, routine));
        }

        static bool Step(MonoBehaviour b, IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Errors.Add(b.GetType().Name + " coroutine: " + e);
                Console.WriteLine("Exception in a coroutine of " + b.GetType().Name + ": " + e.Message);
                return false;
            }
        }
    }
}
