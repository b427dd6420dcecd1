// Stand-in for the Unity engine: time, random numbers, saved preferences, the application, the
// screen, the log, the back key, GUI labels and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The fixed step inside FixedUpdate, the scaled frame time elsewhere.</summary>
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only here; in Unity fixedDeltaTime can be set, and 0.02 is only
        /// its default.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Random
    {
        /// <summary>
        /// The fixed seed gives every run the same sequence until InitState is called; Unity seeds
        /// its generator from an arbitrary value at startup.
        /// </summary>
        static System.Random s_Random = new System.Random(12345);

        public static void InitState(int seed) { s_Random = new System.Random(seed); }
        /// <summary>0 to 1, both included.</summary>
        public static float value { get { return (float)(s_Random.Next(0, (1 << 24) + 1) / (double)(1 << 24)); } }
        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f), a = Range(0f, 2f * (float)Math.PI), r = Mathf.Sqrt(1 - z * z);
                return new Vector3(r * (float)Math.Cos(a), r * (float)Math.Sin(a), z);
            }
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> s_Ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return s_Ints.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { s_Ints[key] = value; }
        public static void Save() { }
        public static void DeleteAll() { s_Ints.Clear(); }
    }

    public static class Application
    {
        public static string identifier { get; } = "com.example.runner";
        public static string version { get; } = "1.0";
        public static string temporaryCachePath
        {
            get
            {
                var path = Path.Combine(Path.GetTempPath(), identifier);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit() { Engine.Quit(); }
        /// <summary>
        /// Only prints the URL and opens nothing, unlike Unity, which hands the URL to the system.
        /// </summary>
        public static void OpenURL(string url) { Engine.Print("open URL " + url); }
    }

    /// <summary>A phone's screen unless the host sets another.</summary>
    public static class Screen
    {
        /// <summary>
        /// Width and height can be set here, while Unity's Screen.width and Screen.height are
        /// read-only.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 420;
    }

    public static class Debug
    {
        public static void LogError(object message) { Engine.Print("Error: " + message); }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static bool s_Escape;
        /// <summary>Escape is the phone's back key.</summary>
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && s_Escape; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public enum TextAnchor { UpperLeft, UpperRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>Draws nothing: the labels of the last frame are kept so that they can be read.</summary>
    public static class GUI
    {
        internal static readonly List<string> s_Labels = new List<string>();
        public static IEnumerable<string> labels { get { return s_Labels; } }
        public static void Label(Rect position, string text, GUIStyle style) { s_Labels.Add(text); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type m_Type;
        public RequireComponent(Type type) { m_Type = type; }
    }
}
