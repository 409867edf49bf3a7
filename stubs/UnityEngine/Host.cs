// Stand-in for what Unity gets from the machine and the build: input, resources, player prefs and scene
// loading. Part of the plain engine stand-in that lets the game's scripts run without Unity (no
// rendering, no physics engine). The host (the example program and the tests) sets the input and
// builds each scene's objects through SceneManager.onSceneLoad.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { O, P }

    /// <summary>
    /// Input as the host sets it. A press or release counts as "Down" or "Up" for the frame that
    /// follows it; the engine clears them at the end of each frame (EndFrame).
    /// </summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition;

        public static bool GetMouseButton(int button) { return held.Contains("mouse " + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains("mouse " + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains("mouse " + button); }
        public static bool GetKeyDown(string name) { return down.Contains(name); }
        public static bool GetKeyUp(string name) { return up.Contains(name); }
        public static bool GetButton(string name) { return held.Contains("button " + name); }
        public static float GetAxis(string name) { float v; axes.TryGetValue(name, out v); return v; }

        // A key's name is its letter in lower case: KeyCode.P is "p".
        static string Name(KeyCode key) { return key.ToString().ToLowerInvariant(); }

        static void Set(string name, bool pressed)
        {
            if (pressed && held.Add(name)) down.Add(name);
            if (!pressed && held.Remove(name)) up.Add(name);
        }

        public static void SetMouse(Vector3 position, bool pressed, int button = 0) { mousePosition = position; Set("mouse " + button, pressed); }
        public static void PressKey(KeyCode key) { Set(Name(key), true); }
        public static void ReleaseKey(KeyCode key) { Set(Name(key), false); }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void EndFrame() { down.Clear(); up.Clear(); }
    }

    /// <summary>
    /// Loads from the game's Resources folder (copied next to the assemblies): a file becomes a
    /// TextAsset; anything missing (art, prefabs) becomes a blank placeholder named after the path.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            Object found;
            if (loaded.TryGetValue(key, out found)) return found;
            string name = Path.GetFileName(path);
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
            if (file != null && type.IsAssignableFrom(typeof(TextAsset))) found = new TextAsset(File.ReadAllText(file));
            else if (type == typeof(TextAsset)) found = new TextAsset("");
            else if (type == typeof(Object) || type == typeof(GameObject)) found = Engine.Prefab(new GameObject(name));
            else if (type == typeof(Sprite)) found = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
            else if (type == typeof(Texture) || type == typeof(Texture2D)) found = new Texture2D(1, 1);
            else found = (Object)Activator.CreateInstance(type, true);
            found.name = name;
            return loaded[key] = found;
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scene loads as Unity does them: LoadScene takes effect at the end of the frame; LoadSceneAsync
    /// fills its progress by 0.3 a frame up to 0.9, and, once allowSceneActivation holds, loads the
    /// scene and ends with progress 1 and isDone. A load clears the scene but DontDestroyOnLoad objects,
    /// then calls onSceneLoad with the scene's name, where the host builds the new scene's objects.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>The scene names in build order, for the build indices.</summary>
        public static List<string> scenesInBuild = new List<string>();
        public static Action<string> onSceneLoad;
        static readonly List<KeyValuePair<AsyncOperation, string>> loads = new List<KeyValuePair<AsyncOperation, string>>();

        public static void LoadScene(string sceneName) { Queue(sceneName).progress = 0.9f; }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Queue(scenesInBuild[sceneBuildIndex]); }

        static AsyncOperation Queue(string sceneName)
        {
            var op = new AsyncOperation();
            loads.Add(new KeyValuePair<AsyncOperation, string>(op, sceneName));
            return op;
        }

        /// <summary>Called by the engine at the end of each frame.</summary>
        internal static void Tick()
        {
            foreach (var load in loads.ToList())
            {
                var op = load.Key;
                op.progress = Mathf.Min(op.progress + 0.3f, 0.9f);
                if (op.progress < 0.9f || !op.allowSceneActivation) continue;
                loads.Remove(load);
                Engine.Reset(false);
                if (onSceneLoad != null) Engine.Load(() => onSceneLoad(load.Value));
                op.progress = 1f;
                op.isDone = true;
            }
        }
    }
}
