// Stand-in for the Unity engine's services: PlayerPrefs, Input, Time, Screen, Application,
// Resources, RenderSettings, Debug, the GUI event, and the renderer's and editor's GUI,
// GUIUtility and Gizmos (no-ops here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Saved settings. Save writes them to a file that a later run reads back, as the
    /// engine keeps them in the user's config folder; a host may point them at another file.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "unity3d", "Assembly-CSharp", "prefs.json");

        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(file)) return values;
                foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
                    values[p.Key] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
                        : p.Value.GetRawText().Contains('.') ? (object)p.Value.GetSingle() : p.Value.GetInt32();
                return values;
            }
        }

        static T Get<T>(string key, T fallback) => Values.TryGetValue(key, out object v) && v is T t ? t : fallback;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            // Floats are written with a decimal point so that they read back as floats.
            var items = Values.Select(p => $"{JsonSerializer.Serialize(p.Key)}:" + (p.Value switch
            {
                float f => f.ToString("0.0######", CultureInfo.InvariantCulture),
                string s => JsonSerializer.Serialize(s),
                _ => Convert.ToString(p.Value, CultureInfo.InvariantCulture),
            }));
            File.WriteAllText(file, "{" + string.Join(",\n", items) + "}");
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>Set by the host: touches and keys pressed last for one frame, held keys until
    /// released.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
        public static Vector3 acceleration;

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(KeyCode key) => heldKeys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressedKeys.Contains(key);

        internal static void EndFrame()
        {
            touches = new Touch[0];
            pressedKeys.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            heldKeys.Clear();
            acceleration = Vector3.zero;
        }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
        public static int frameCount;

        internal static void Reset()
        {
            deltaTime = time = 0;
            timeScale = 1;
            frameCount = 0;
        }
    }

    /// <summary>By default the 1120 x 630 design size that the scripts scale from.</summary>
    public static class Screen
    {
        public static int width = 1120, height = 630;
    }

    /// <summary>Levels are not rebuilt: a load records the level asked for.</summary>
    public static class Application
    {
        public static string loadedLevelName = "";
        public static bool quitRequested;
        public static readonly List<string> openedURLs = new List<string>();

        public static void LoadLevel(string name) => loadedLevelName = name;

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var load = new AsyncOperation { level = name };
            Engine.loads.Add(load);
            return load;
        }

        public static void Quit() => quitRequested = true;
        public static void OpenURL(string url) => openedURLs.Add(url);

        internal static void Reset()
        {
            loadedLevelName = "";
            quitRequested = false;
            openedURLs.Clear();
        }
    }

    public static class Resources
    {
        /// <summary>Inactive objects included.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type) => Engine.All<Component>().Where(type.IsInstanceOfType).ToArray();
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum ScaleMode { StretchToFill }

    public enum EventType { Layout, Repaint }

    /// <summary>The GUI event that OnGUI is running for; each frame has a Layout, then a Repaint.</summary>
    public sealed class Event
    {
        public static Event current;
        public EventType type;
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivot) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
