// Stand-in for Unity's runtime services (the engine is not on this machine): Time and Input, both set
// by the host's frames (never the wall clock, so a run repeats), Screen (a 1080 x 1920 portrait
// phone), Application, Debug (one line to standard output; drawing does nothing), Gizmos (editor
// drawing, does nothing), Resources (assets the host registered), yield instructions and the
// attributes the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Kept in double so long runs do not drift; exposed as float like Unity.</summary>
        internal static double now, fixedNow;
        internal static int fixedStepCount;
        internal static bool inFixedStep;
        static float frameDelta;

        /// <summary>Inside FixedUpdate this is fixedDeltaTime, as in Unity.</summary>
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup => (float)now;
        public static int frameCount { get; private set; }

        internal static void Advance(float delta)
        {
            frameCount++;
            frameDelta = delta;
            now += frameDelta;
        }

        /// <summary>Starts the next fixed step if game time has reached it.</summary>
        internal static bool BeginFixedStep()
        {
            if (fixedNow + fixedDeltaTime > now + 1e-6)
                return false;
            fixedNow += fixedDeltaTime;
            fixedStepCount++;
            inFixedStep = true;
            return true;
        }

        internal static void Reset()
        {
            now = fixedNow = 0;
            fixedStepCount = frameCount = 0;
            inFixedStep = false;
            frameDelta = 0f;
            fixedDeltaTime = 0.02f;
        }
    }

    public enum KeyCode { Escape = 27 }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    /// <summary>The host's mouse and keys; there is no touch screen (touchCount is 0).</summary>
    public static class Input
    {
        internal static Vector3 mouse;
        static bool held, pendingDown, pendingUp, downNow, upNow;
        static List<KeyCode> pendingKeys = new List<KeyCode>(), keysNow = new List<KeyCode>();

        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && downNow;
        public static bool GetMouseButtonUp(int button) => button == 0 && upNow;
        public static bool GetKeyDown(KeyCode key) => keysNow.Contains(key);
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");

        internal static void SetMouseButton(bool down)
        {
            if (down == held)
                return;
            held = down;
            if (down)
                pendingDown = true;
            else
                pendingUp = true;
        }

        internal static void PressKey(KeyCode key) => pendingKeys.Add(key);

        /// <summary>Edges and key presses set since the last frame hold during this frame only.</summary>
        internal static void NextFrame()
        {
            downNow = pendingDown;
            upNow = pendingUp;
            pendingDown = pendingUp = false;
            keysNow = pendingKeys;
            pendingKeys = new List<KeyCode>();
        }

        internal static void Reset()
        {
            mouse = Vector3.zero;
            held = pendingDown = pendingUp = downNow = upNow = false;
            pendingKeys.Clear();
            keysNow.Clear();
        }
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout { get; set; } = -2;
    }

    public static class Application
    {
        static string dataPath;
        internal static bool quitRequested;

        public static bool isPlaying => true;
        public static bool isMobilePlatform => false;

        /// <summary>Stand-in: settable (host option, tests); defaults to "save" under the current
        /// directory. The folder is created when read, as the engine's always exists.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = dataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(path);
                return path;
            }
            set => dataPath = value;
        }

        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        /// <summary>Ends the host's run (EngineHost.QuitRequested).</summary>
        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
        public static void LogWarning(object message) => Console.WriteLine(message ?? "Null");
        public static void LogError(object message) => Console.WriteLine(message ?? "Null");
        public static void LogException(Exception exception) => Console.WriteLine(exception);
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public class YieldInstruction { }

    /// <summary>Waits in scaled game time.</summary>
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    /// <summary>Waits in real time, which is game time here as nothing scales it.</summary>
    public sealed class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float time) : base(time) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    /// <summary>AddComponent adds the required components first when the object lacks them.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }
}
