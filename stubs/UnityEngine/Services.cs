// Stand-in for Unity's platform services (Unity is not here): log, application, prefs file, resources, scenes, input, screen, web, Android and game-service hosts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Most members keep plain values or log what a platform would do; the parts that touch the
    /// machine are PlayerPrefs, which stores its three typed tables as JSON, Resources, which reads
    /// text files and caches every result by path and type, and WWW, which makes a real HTTP GET
    /// with a five-second timeout. Input moves pressed and released keys into the GetKeyDown and
    /// GetKeyUp sets when NextFrame is called, and the internal Reset methods return Input, Screen,
    /// RenderSettings, Resources and SceneManager to their starting state.
    /// </summary>
    public enum LogType { Error = 0, Log = 3, Exception = 4 }
    public enum RuntimePlatform { Android = 11, LinuxPlayer = 13 }

    public static class Debug
    {
        public static void Log(object message) => Write(message, LogType.Log);
        public static void LogError(object message) => Write(message, LogType.Error);
        internal static void Exception(Exception e) { Console.WriteLine(e); Application.Raise(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception); }
        static void Write(object message, LogType type)
        {
            string s = message?.ToString() ?? "Null";
            Console.WriteLine(s);
            Application.Raise(s, "", type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Raise(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

        // The setter is stand-in only: the host says which device it is.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath
        {
            get
            {
                var p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "Assembly-CSharp");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>
        /// Unity closes the player here; this stub only logs the call and keeps running.
        /// </summary>
        public static void Quit() => Debug.Log("Application.Quit");
        public static void LoadLevelAsync(int index) => SceneManager.LoadScene(index);
    }

    // Kept in prefs.json under persistentDataPath, read at first use and written on every change.
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }
        static readonly JsonSerializerOptions opts = new JsonSerializerOptions { NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals };
        static Store store;
        static string File_ => Path.Combine(Application.persistentDataPath, "prefs.json");
        static Store S => store ??= File.Exists(File_) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(File_), opts) : new Store();

        public static int GetInt(string key, int defaultValue = 0) => S.Ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => S.Floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => S.Strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { Remove(key); S.Ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); S.Floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); S.Strings[key] = value; Save(); }
        public static bool HasKey(string key) => S.Ints.ContainsKey(key) || S.Floats.ContainsKey(key) || S.Strings.ContainsKey(key);
        public static void DeleteKey(string key) { Remove(key); Save(); }
        public static void DeleteAll() { store = new Store(); Save(); }
        public static void Save() => File.WriteAllText(File_, JsonSerializer.Serialize(S, opts));
        static void Remove(string key) { S.Ints.Remove(key); S.Floats.Remove(key); S.Strings.Remove(key); }
    }

    public sealed class TextAsset : Object
    {
        public string text { get; }
        internal TextAsset(string text) => this.text = text;
    }

    // Text tables come from Resources/<path>.txt beside the program; other assets are blank placeholders, not in the scene.
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue((path, type), out var o)) return o;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt"), last = path.Split('/').Last();
            if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file)) o = new TextAsset(File.ReadAllText(file)) { name = last };
            else if (type == typeof(AudioClip)) o = new AudioClip { name = last };
            else if (type.IsAssignableFrom(typeof(GameObject))) o = new GameObject(last, false);
            return loaded[(path, type)] = o;
        }
        internal static void Reset() => loaded.Clear();
    }

    public enum KeyCode { Escape = 27, Delete = 127, Mouse0 = 323 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
        // The setter is stand-in only: the host moves the pointer.
        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        // Stand-in only: the host presses or releases a key; GetKeyDown/GetKeyUp report it during the next frame.
        public static void SetKey(KeyCode key, bool isDown) { if (isDown ? held.Add(key) : held.Remove(key)) (isDown ? nextDown : nextUp).Add(key); }
        internal static void NextFrame() { down.Clear(); up.Clear(); down.UnionWith(nextDown); up.UnionWith(nextUp); nextDown.Clear(); nextUp.Clear(); }
        internal static void Reset() { foreach (var s in new[] { held, down, up, nextDown, nextUp }) s.Clear(); mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// Unity's width and height are read-only and follow the real screen; here they are plain
        /// settable values starting at 1080 by 1920.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        internal static void Reset() { width = 1080; height = 1920; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed at 0 in this stub; Unity reports the graphics device's identifier.
        /// </summary>
        public static int graphicsDeviceID => 0;
    }

    public static class RenderSettings
    {
        public static Color ambientSkyColor { get; set; }
        public static Color ambientEquatorColor { get; set; }
        public static bool fog { get; set; }
        internal static void Reset() { ambientSkyColor = new Color(0.212f, 0.227f, 0.259f); ambientEquatorColor = new Color(0.114f, 0.125f, 0.133f); fog = false; }
        static RenderSettings() => Reset();
    }

    // A real HTTP GET, started at once and never blocking the frame.
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        readonly Task<string> body;
        string err;
        // Frames take no real time here, so the request is answered within the frame that makes it.
        public WWW(string url) { body = Get(url); body.Wait(); }
        async Task<string> Get(string url)
        {
            try
            {
                using var r = await http.GetAsync(url).ConfigureAwait(false);
                var s = await r.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                return s;
            }
            catch (Exception e) { err = e.Message; return ""; }
        }
        public bool isDone => body.IsCompleted;
        public string error => isDone ? err : null;
        public string text => isDone ? body.Result : "";
        public void Dispose() { }
    }

    // The Java side of the Android build is not here: a call is only logged.
    public class AndroidJavaClass
    {
        readonly string className;
        public AndroidJavaClass(string className) => this.className = className;
        public void CallStatic(string methodName, params object[] args) =>
            Debug.Log("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");
    }

    // Game services are not signed in: a report is logged and answered false.
    public static class Social
    {
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Debug.Log("Social.ReportProgress " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture)); callback?.Invoke(false); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Debug.Log("Social.ReportScore " + score + " " + board); callback?.Invoke(false); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
    }

    // No scene is loaded: the request becomes the active scene and is logged.
    public static class SceneManager
    {
        static Scene active = new Scene("", -1);
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) { active = new Scene(sceneName, -1); Debug.Log("SceneManager.LoadScene " + sceneName); }
        public static void LoadScene(int sceneBuildIndex) { active = new Scene("", sceneBuildIndex); Debug.Log("SceneManager.LoadScene " + sceneBuildIndex); }
        internal static void Reset() => active = new Scene("", -1);
    }
}
