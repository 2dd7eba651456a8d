// Stand-in for UnityEngine's runtime services (Time, Input, Debug, Application, PlayerPrefs,
// Resources, Camera, LayerMask, the Android bridge) and for UnityEngine.SceneManagement and
// UnityEngine.Events. Saved data lives on disk under Application.persistentDataPath. Written for
// this project; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static Vector3 pos;
        internal static bool down, up, held, downNext, upNext;
        public static Vector3 mousePosition => pos;
        /// <summary>
        /// Only button 0 ever reports a press here, unlike Unity, which also reads the right and
        /// middle buttons (1 and 2).
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && (held || down);
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message == null ? "Null" : message.ToString());
    }

    public static class Application
    {
        public static bool isEditor => false;
        public static bool isPlaying => true;

        /// GAME_DATA_DIR, else ~/.cooking-game; tests give their own through Engine.Reset.
        public static string persistentDataPath { get; internal set; } =
            Environment.GetEnvironmentVariable("GAME_DATA_DIR") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cooking-game");

        public static void OpenURL(string url) => Engine.Print("[url] " + url);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Load()
        {
            values = System.IO.File.Exists(File)
                ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, int>>(System.IO.File.ReadAllText(File))
                : new Dictionary<string, int>();
        }

        static Dictionary<string, int> Values { get { if (values == null) Load(); return values; } }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // Each SetInt writes the file at once, unlike Unity, which keeps changes in memory
            // until PlayerPrefs.Save or quit.
            System.IO.File.WriteAllText(File, System.Text.Json.JsonSerializer.Serialize(values));
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out Object o) ? o : null;

        /// A sound that nobody registered comes back as a blank clip of that name.
        public static T Load<T>(string path) where T : Object
        {
            if (Load(path) is T found) return found;
            return typeof(T) == typeof(AudioClip) ? (T)(Object)new AudioClip { name = path } : null;
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Color backgroundColor;

        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.live)
                    if (c is Camera cam && !cam.dead && cam.tag == "MainCamera" && cam.isActiveAndEnabled) return cam;
                return null;
            }
        }

        /// The mouse position is already in world units.
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, 0);
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
    }

    /// The Android activity: each call prints itself and does nothing else.
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public T GetStatic<T>(string fieldName) => (T)Activator.CreateInstance(typeof(T), className + "." + fieldName);
        public void Call(string methodName, params object[] args) => Engine.Print("[android] " + methodName + "(" + string.Join(", ", args) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadSceneAsync(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) Engine.Guard(() => a()); }
    }
}
