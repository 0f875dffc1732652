// Stand-in for the Unity engine's platform services (UnityEngine: Input, Touch, PlayerPrefs,
// Resources, Application, Screen, SystemInfo, Debug, AndroidJavaClass, AndroidJavaObject). The
// platform is a desktop player, so the Android bridge is never created; saves are a plain text
// file; Resources are the files copied beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static List<Touch> current = new List<Touch>();
        static Touch? next;
        static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        public static bool multiTouchEnabled = true;
        public static Vector3 mousePosition;

        public static int touchCount { get { return current.Count; } }
        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= current.Count) throw new ArgumentException("Index out of bounds.");
            return current[index];
        }
        public static Touch[] touches { get { return current.ToArray(); } }
        /// <summary>
        /// Mouse buttons always read as up here, and mousePosition changes only when the host sets
        /// it. In Unity they follow the real mouse.
        /// </summary>
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        /// <summary>The host's finger for the coming frame. After began, moved or stationary the
        /// finger stays down, stationary, until a touch ends.</summary>
        public static void SetTouch(TouchPhase phase, Vector2 position)
        {
            next = new Touch { phase = phase, position = position };
        }
        /// <summary>The host's key press for the coming frame.</summary>
        public static void PressKey(KeyCode key) { keysNext.Add(key); }

        internal static void NextFrame()
        {
            List<Touch> now = new List<Touch>();
            if (next.HasValue) now.Add(next.Value);
            else if (current.Count > 0 && current[0].phase != TouchPhase.Ended && current[0].phase != TouchPhase.Canceled)
                now.Add(new Touch { phase = TouchPhase.Stationary, position = current[0].position });
            current = now;
            next = null;
            keysDown.Clear();
            keysDown.UnionWith(keysNext);
            keysNext.Clear();
        }

        internal static void Clear() { current.Clear(); next = null; keysDown.Clear(); keysNext.Clear(); }
    }

    /// <summary>Ints and strings kept in a plain text file under Application.persistentDataPath,
    /// written on each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    values = new Dictionary<string, string>();
                    loadedFrom = FilePath;
                    if (File.Exists(loadedFrom))
                        foreach (string line in File.ReadAllLines(loadedFrom))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                        }
                }
                return values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { i++; sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        static void Write()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
            File.WriteAllLines(FilePath, lines);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string v;
            int i;
            // A number stored with SetString reads back through GetInt here, since both keep text.
            // Unity keeps each value's type, and GetInt on a string gives the default.
            return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
        }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); Write(); }
        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }
        public static void SetString(string key, string value) { Values[key] = value; Write(); }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    /// <summary>Assets are the files under the Resources folder beside the program; text files load
    /// as TextAsset, and a missing asset gives null.</summary>
    public static class Resources
    {
        static readonly string[] textEndings = { ".txt", ".tsv", ".csv", ".bytes", ".json", ".xml" };
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            path = path.TrimStart('/');
            Object asset;
            if (loaded.TryGetValue(path, out asset)) return asset;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Path.GetFileName(path);
            if (Directory.Exists(dir))
                foreach (string candidate in Directory.GetFiles(dir, file + ".*"))
                    if (Path.GetFileNameWithoutExtension(candidate) == file && Array.IndexOf(textEndings, Path.GetExtension(candidate)) >= 0)
                        asset = new TextAsset { name = file, text = File.ReadAllText(candidate) };
            if (asset != null) loaded[path] = asset;
            return asset;
        }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
        public static ResourceRequest LoadAsync(string path)
        {
            // Loads at once and reports done. Unity's request finishes over later frames.
            return new ResourceRequest { asset = Load(path), progress = 1f, isDone = true };
        }
        /// <summary>
        /// Frees nothing, unlike Unity, which unloads assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progress = 1f, isDone = true }; }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41 }

    public static class Application
    {
        /// <summary>
        /// Fixed values: always a Linux player in English, whatever the machine. Unity reports the
        /// real platform and language.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        /// <summary>Where saves go; the host may point it elsewhere, and tests do.</summary>
        public static string persistentDataPath = Environment.GetEnvironmentVariable("ARCHERY_SAVE_DIR")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "archery-scripts-host");
        /// <summary>Set by Quit; the host ends when it sees it.</summary>
        public static bool quitRequested;
        public static void Quit() { Debug.Log("Application.Quit"); quitRequested = true; }
        /// <summary>
        /// Only logs the address. Unity opens it in the system's handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size, not the window's. Unity reports the current screen or window size in
        /// pixels.
        /// </summary>
        public static int width { get { return 480; } }
        public static int height { get { return 800; } }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Desktop"; } }
        public static bool supportsImageEffects { get { return true; } }
    }

    public static class Debug
    {
        /// <summary>Every LogError message, and the last Log messages, for the host and tests to read.</summary>
        public static readonly List<string> errors = new List<string>(), logs = new List<string>();
        public static bool quiet = Environment.GetEnvironmentVariable("ARCHERY_LOG") == null;
        public static void Log(object message)
        {
            if (logs.Count == 500) logs.RemoveAt(0);
            logs.Add(message + "");
            if (!quiet) Console.Error.WriteLine(message);
        }
        public static void LogError(object message) { errors.Add(message + ""); if (!quiet) Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>Only made on Android, which this platform is not.</summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className) { Debug.Log("AndroidJavaObject " + className); }
        public void Call(string methodName, params object[] args) { Debug.Log("Android call " + methodName); }
        public T GetStatic<T>(string fieldName) { return default(T); }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
