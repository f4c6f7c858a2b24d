// Stand-in for the Unity engine's runtime services: Time (simulated, 1/30 s a frame), Input (fed by
// the host), Random, Debug, PlayerPrefs (in memory, and in a file where the host names one),
// Application, Resources (blank placeholder sprites), Screen (1920 x 1080) and the attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public const float FrameLength = 1f / 30f;
        internal static double timeAsDouble, realtimeAsDouble;
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime => FrameLength;
        public static float time => (float)timeAsDouble;
        /// <summary>
        /// Here fixedTime is the same as time, unlike Unity, where it advances in steps of the
        /// fixed timestep.
        /// </summary>
        public static float fixedTime => (float)timeAsDouble;
        public static float realtimeSinceStartup => (float)realtimeAsDouble;

        internal static void Advance()
        {
            deltaTime = FrameLength * timeScale;
            timeAsDouble += (double)FrameLength * timeScale;
            realtimeAsDouble += FrameLength;
        }

        internal static void Reset() { timeAsDouble = realtimeAsDouble = 0; deltaTime = 0; timeScale = 1; }
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Escape, Space, Return, Backspace, UpArrow, DownArrow, LeftArrow, RightArrow, LeftShift, RightShift
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        static readonly HashSet<int> buttons = new HashSet<int>();
        public static Vector3 mousePosition;

        /// <summary>The host presses a key for the coming frame.</summary>
        public static void PressKey(KeyCode key) { down.Add(key); held.Add(key); }
        public static void SetMouseButton(int button, bool pressed) { if (pressed) buttons.Add(button); else buttons.Remove(button); }
        /// <summary>
        /// A pressed key counts as held only during the frame it was pressed in, unlike Unity,
        /// where GetKey stays true while the key is held down.
        /// </summary>
        internal static void EndFrame() { held.ExceptWith(down); down.Clear(); }
        internal static void Reset() { down.Clear(); held.Clear(); buttons.Clear(); mousePosition = Vector3.zero; }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Names are matched against the KeyCode names, ignoring case, so Unity key names such as
        /// "1" or "up" are not found.
        /// </summary>
        public static bool GetKeyDown(string name) => down.Any(k => string.Equals(k.ToString(), name, StringComparison.OrdinalIgnoreCase));
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetMouseButton(int button) => buttons.Contains(button);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static float value => (float)rng.NextDouble();
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output.WriteLine(message);
        public static void LogWarning(object message) => Engine.Output.WriteLine("WARNING: " + message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(CultureInfo.InvariantCulture, format, args));
        public static void LogError(object message) => Engine.LogError(message?.ToString());
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Where the host keeps the saved values; they are read from it now and written on each change.</summary>
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length < 3) continue;
                values[p[1]] = p[0] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
                    : p[0] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
            }
        }

        static void Put(string key, object value)
        {
            values[key] = value;
            Save();
        }

        static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(kv => (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" + kv.Key + "\t"
                + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }

        public static IEnumerable<KeyValuePair<string, object>> All => values.OrderBy(kv => kv.Key, StringComparer.Ordinal);
        public static void SetInt(string key, int value) => Put(key, value);
        public static void SetFloat(string key, float value) => Put(key, value);
        public static void SetString(string key, string value) => Put(key, value);
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : string.Empty;
        public static void DeleteAll() { values.Clear(); Save(); }
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, IPhonePlayer, Android }

    public static class Application
    {
        internal static bool quitRequested;
        public static bool QuitRequested => quitRequested;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Game_Data").Replace('\\', '/');
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "Game", "persistent").Replace('\\', '/');

        /// <summary>
        /// Quit only sets QuitRequested and logs a line, so the player keeps running, unlike Unity.
        /// </summary>
        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void LoadLevel(string name) => Engine.LoadScene(name);
        public static void LoadLevel(int index) => Engine.LoadScene(index);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Sprite> loaded = new Dictionary<string, Sprite>();
        public static T Load<T>(string path) where T : Object
        {
            // Only Sprite loads, as a placeholder, and any other type gives null, unlike Unity,
            // which loads assets of any type.
            if (typeof(T) != typeof(Sprite) || string.IsNullOrEmpty(path)) return null;
            if (!loaded.TryGetValue(path, out Sprite s)) loaded[path] = s = Sprite.Placeholder(path);
            return s as T;
        }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
