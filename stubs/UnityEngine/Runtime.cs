// Stands in for Unity (UnityEngine, UnityEngine.UI): scenes, time, input, screen, immediate-mode buttons,
// saved preferences, resources and uGUI texts and images. UnityEngine.SceneManagement.Host drives it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get { return Host.level; } }

        // Takes effect at the end of the frame.
        public static void LoadLevel(string name) { Host.pending = name; }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var operation = new AsyncOperation { level = levelName };
            Host.loading.Add(operation);
            return operation;
        }

        public static void Quit() { Host.Quitting = true; }
    }

    public class AsyncOperation
    {
        internal string level;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float timeScale { get; internal set; } = 1f;
    }

    public enum KeyCode { A, D, F, G, H, R, T, W, Y, Z, Space, Escape, Mouse0 }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        internal static List<Touch> fingers = new List<Touch>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
        public static int touchCount { get { return fingers.Count; } }
        public static Touch[] touches { get { return fingers.ToArray(); } }
    }

    public static class Screen
    {
        /// <summary>
        /// These start at fixed sizes in this stub rather than Unity's real screen or window size.
        /// </summary>
        public static int width { get; internal set; } = 1179;
        public static int height { get; internal set; } = 664;
    }

    public static class GUI
    {
        public static Color color { get; set; }

        // True for this frame's click inside the rect (from the top-left); the first such button takes it.
        public static bool Button(Rect position, string text)
        {
            if (Host.click is Vector2 c && position.Contains(c))
            {
                Host.click = null;
                return true;
            }
            return false;
        }
    }

    // Kept in Host.PrefsFile, where one is set: one "key<TAB>type<TAB>value" line a preference.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { values[key] = value; }

        internal static void Load(string path)
        {
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            var c = CultureInfo.InvariantCulture;
            foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                values[f[0]] = f[1] == "int" ? int.Parse(f[2], c) : f[1] == "float" ? float.Parse(f[2], c) : (object)f[2];
        }

        internal static void Save(string path)
        {
            if (path == null) return;
            File.WriteAllLines(path, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string")
                + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    // No art is shipped: each asked name gives one blank asset of that name.
    public static class Resources
    {
        static Dictionary<(Type, string), Object> loaded = new Dictionary<(Type, string), Object>();

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!loaded.TryGetValue((systemTypeInstance, path), out Object asset))
            {
                asset = (Object)Activator.CreateInstance(systemTypeInstance);
                asset.name = path.Substring(path.LastIndexOf('/') + 1);
                loaded[(systemTypeInstance, path)] = asset;
            }
            return asset;
        }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Material skybox;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
