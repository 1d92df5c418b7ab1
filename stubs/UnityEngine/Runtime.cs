// Stand-in for Unity's runtime statics and yield types (not the real engine): Time, Application, Input, Screen, Debug, RenderSettings, Resources, coroutine yields, SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static int targetFrameRate { get; set; } = -1;
        public static string dataPath => Player.DataPath;
        /// <summary>
        /// Always LinuxPlayer here, whatever system the host runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        internal static void ClearLogHandlers() => logMessageReceived = null;
        /// <summary>
        /// Listeners get an empty stack trace, while Unity passes the call stack.
        /// </summary>
        internal static void Raise(string text, LogType type) => logMessageReceived?.Invoke(text, "", type);
    }

    public static class Input
    {
        public static Vector3 mousePosition => InputState.mousePosition;
        public static bool GetMouseButton(int button) => InputState.buttons.Contains(button);
        /// <summary>
        /// An axis that was never set gives 0 here, while Unity throws for an axis name that isn't
        /// set up.
        /// </summary>
        public static float GetAxis(string axisName) => InputState.axes.TryGetValue(axisName, out float v) ? v : 0;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720, unlike Unity's values, which follow the window.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Debug
    {
        static readonly object gate = new object();
        public static void Log(object message) => Write(LogType.Log, "", message);
        public static void LogWarning(object message) => Write(LogType.Warning, "Warning: ", message);
        public static void LogError(object message) => Write(LogType.Error, "Error: ", message);
        /// <summary>
        /// Writes a log line instead of drawing, and color and duration are ignored.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) => Write(LogType.Log, "DrawRay: ", start + " -> " + dir);

        static void Write(LogType type, string prefix, object message)
        {
            string text = (message?.ToString() ?? "Null").Replace("\r", "").Replace("\n", " | ");
            lock (gate)
            {
                Console.WriteLine(prefix + text);
                Application.Raise(text, type);
            }
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
    }

    public static class Resources
    {
        public static Object Load(string path) => Assets.Get(path);
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object a = Assets.Get(path);
            return a != null && systemTypeInstance.IsInstanceOfType(a) ? a : null;
        }
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        /// <summary>
        /// Frees nothing, and the operation is done at once.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1 };
    }

    public class AssetBundle : Object { }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    // A running coroutine: a stack of nested iterators and the condition the top one waits on.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Func<bool> ready;
        internal int frame;
        internal bool done;

        internal void Advance()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { done = true; Debug.LogError(e); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                ready = Wait(y);
                frame = Time.frameCount;
                return;
            }
        }

        static Func<bool> Wait(object y)
        {
            switch (y)
            {
                case null: return null;
                case WaitForSeconds w: float until = Time.time + w.seconds; return () => Time.time >= until;
                case Coroutine c: return () => c.done;
                case AsyncOperation a: return () => a.isDone;
            }
            var p = y.GetType().GetProperty("isDone");
            if (p == null || p.PropertyType != typeof(bool)) return null;
            return () => (bool)p.GetValue(y);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads an empty scene at the end of the frame: objects not kept by DontDestroyOnLoad are destroyed.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            // sceneName is not used, so any name loads the same empty scene, while Unity fails for
            // a scene that is not in the build settings.
            var op = new AsyncOperation();
            Player.pendingLoads.Add(op);
            return op;
        }
    }
}
