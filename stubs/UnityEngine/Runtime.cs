// Stand-in for Unity's runtime services: Time, Debug, Application, Resources, JsonUtility, yield instructions and
// the attributes the scripts carry. Not Unity: a plain stand-in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        /// <summary>
        /// Always equal to time here; in Unity fixedTime advances only in steps of the fixed
        /// timestep.
        /// </summary>
        public static float fixedTime { get { return time; } }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        // Every frame is one fixed step of game time, scaled by timeScale.
        internal static void Advance()
        {
            frameCount++;
            time += EngineLoop.FrameSeconds * timeScale;
        }

        internal static void Restart()
        {
            time = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }

        static void Write(LogType type, object message)
        {
            string text = message?.ToString() ?? "Null";
            Application.Report(text, type);
            if (!Application.logToConsole) { return; }
            if (type == LogType.Log) { Console.WriteLine(text); }
            else { Console.WriteLine($"[{type}] {text}"); }
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>The page address of a WebGL build; the host sets it.</summary>
        public static string absoluteURL = "";

        /// <summary>Whether Debug writes to the console (a host may quiet a batch run).</summary>
        public static bool logToConsole = true;

        /// <summary>
        /// The stack trace passed to listeners is always empty here, unlike Unity, which passes the
        /// message's stack trace.
        /// </summary>
        internal static void Report(string text, LogType type) { logMessageReceived?.Invoke(text, "", type); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

        /// <summary>Host side: turns an inactive, freshly built object into a prefab asset loadable by name.</summary>
        public static void Register(string path, GameObject prefab)
        {
            prefab.SetAsset();
            prefab.name = path;
            registry[path] = prefab;
        }

        public static Object Load(string path) { return registry.TryGetValue(path, out var o) ? o : null; }

        public static T Load<T>(string path) where T : Object
        {
            Object o = Load(path);
            if (o is T t) { return t; }
            return o is GameObject g ? g.GetComponent<T>() : null;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft writes public properties too and skips private [SerializeField] fields,
        /// unlike Unity, which writes public and [SerializeField] fields only.
        /// </summary>
        public static string ToJson(object obj) { return Newtonsoft.Json.JsonConvert.SerializeObject(obj); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class AsyncOperation : YieldInstruction
    {
        public abstract bool isDone { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { }

    public enum RuntimeInitializeLoadType { BeforeSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { }
    }
}
