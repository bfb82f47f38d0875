// Stand-in for the Unity engine: Application (a Windows desktop player, or an Android one when the start selects
// the phone platform's stand-in, Phone.cs), Time, Screen, Debug (to the console), PlayerPrefs (a file under
// persistentDataPath), SystemInfo, Input (fed by the host's typed commands), Ping and the Android bridge classes
// (the phone's activity; never reached off Android).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7,
        IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        public static RuntimePlatform platform { get { return Phone.selected ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer; } }
        public static bool isEditor { get { return false; } }
        /// <summary>
        /// This stays false even when platform reports Android, whereas Unity gives true on
        /// Android.
        /// </summary>
        public static bool isMobilePlatform { get { return false; } }
        public static string persistentDataPath { get { return Host.PersistentDataPath; } }
        public static string dataPath { get { return Host.ResourcesDir == null ? "" : Path.GetDirectoryName(Host.ResourcesDir); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
        public static string version { get; set; } = "1.0.0";
        public static string bundleIdentifier { get; set; } = "com.example.snake";
        public static string identifier { get { return bundleIdentifier; } }
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }
        public static string loadedLevelName { get { return SceneManagement.SceneManager.current; } }
        public static bool isPlaying { get { return true; } }

        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
        public static void Quit() { Host.quitRequested = true; }
        /// <summary>
        /// This only logs the address, while Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        /// <summary>
        /// This only logs the name and writes no image file, unlike Unity.
        /// </summary>
        public static void CaptureScreenshot(string filename) { Debug.Log("CaptureScreenshot " + filename); }

        internal static void Report(string message, LogType type)
        {
            // The stack trace passed on is always empty here, where Unity passes the call stack.
            logMessageReceived?.Invoke(message, "", type);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad { get { return time - Host.levelLoadTime; } }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        /// <summary>
        /// This is fixed at 96 whatever the display, while Unity reports the device's value, or 0
        /// when it is unknown.
        /// </summary>
        public static float dpi { get { return 96f; } }
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    // The clipboard is kept in memory.
    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public interface ILogHandler
    {
        void LogFormat(LogType logType, Object context, string format, params object[] args);
        void LogException(Exception exception, Object context);
    }

    public interface ILogger : ILogHandler
    {
        bool logEnabled { get; set; }
        void Log(object message);
        void Log(string tag, object message);
        void Log(LogType logType, object message);
        void LogWarning(string tag, object message);
        void LogError(string tag, object message);
        void LogException(Exception exception);
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
        public void Log(object message) { Log(LogType.Log, message); }
        public void Log(string tag, object message) { Log(LogType.Log, tag + ": " + message); }
        public void Log(LogType logType, object message) { if (logEnabled) Debug.Write(logType, message); }
        public void LogWarning(string tag, object message) { Log(LogType.Warning, tag + ": " + message); }
        public void LogError(string tag, object message) { Log(LogType.Error, tag + ": " + message); }
        public void LogException(Exception exception) { Log(LogType.Exception, exception); }
        public void LogFormat(LogType logType, Object context, string format, params object[] args) { Log(logType, string.Format(format, args)); }
        public void LogException(Exception exception, Object context) { LogException(exception); }
    }

    public static class Debug
    {
        public static readonly ILogger logger = new Logger();
        public static ILogger unityLogger { get { return logger; } }
        public static bool isDebugBuild { get { return true; } }

        internal static void Write(LogType type, object message)
        {
            string s = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine("[" + type + "] " + s);
            Application.Report(s, type);
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception e) { Write(LogType.Exception, e); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
    }

    // Kept as "key=value" lines (value escaped) in persistentDataPath/PlayerPrefs.txt.
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> data;
        private static string FilePath { get { return Path.Combine(Host.PersistentDataPath ?? ".", "PlayerPrefs.txt"); } }

        private static Dictionary<string, string> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) data[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
                    }
                }
                return data;
            }
        }

        public static void SetString(string key, string value) { Data[key] = value ?? ""; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Data.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data[key] = value.ToString(); }
        /// <summary>
        /// Every kind of value is kept as text in one table, so GetInt parses a number saved by
        /// SetString, where Unity returns the default for a key of another type.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
        public static void SetFloat(string key, float value) { Data[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Data.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { Data.Remove(key); }
        public static void DeleteAll() { Data.Clear(); }
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Data) lines.Add(Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, lines);
        }
        internal static void Reset() { data = null; }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return Phone.selected ? Phone.Brand + " " + Phone.Model : "Desktop"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Phone.selected ? Phone.OSName + " " + Phone.OSVersion : Environment.OSVersion.ToString(); } }
        public static string deviceUniqueIdentifier { get { return Phone.selected ? Phone.DeviceId : Host.DeviceId; } }
        public static int systemMemorySize { get { return 4096; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }

    // Touches and keys for the current frame, set by the host from typed commands.
    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static Vector3 mousePosition { get; internal set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        /// <summary>
        /// Key releases and all mouse buttons always read false here; only GetKey and GetKeyDown
        /// reflect the host's input.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    public sealed class Ping
    {
        private volatile int mTime = -1;
        private volatile bool mDone;
        public Ping(string address)
        {
            Task.Run(() =>
            {
                try
                {
                    using (System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping())
                    {
                        PingReply r = p.Send(address, 2000);
                        if (r.Status == IPStatus.Success) mTime = (int)r.RoundtripTime;
                    }
                }
                catch (Exception) { }
                mDone = true;
            });
        }
        public bool isDone { get { return mDone; } }
        public int time { get { return mTime; } }
        /// <summary>
        /// This is never set, so it stays null, unlike Unity, which gives the pinged address.
        /// </summary>
        public string ip { get; private set; }
        public void DestroyPing() { }
    }

    // The Android bridge: src only reaches it when platform is Android; every call goes to the phone's activity
    // (Phone.cs), the one Java object src names.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { Phone.Call(methodName, args); }
        /// <summary>
        /// Typed calls never reach the phone and give default(T), where Unity returns the Java
        /// method's result.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { Phone.Call(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        /// <summary>
        /// This gives a new object named after the field instead of reading the Java static field.
        /// </summary>
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
