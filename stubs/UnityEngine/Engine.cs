// Stands in for Unity's engine (UnityEngine): the frame loop, scenes, time, input, coroutines,
// PlayerPrefs, Resources and Debug. Engine is the host's side that the player drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        // Each object to destroy, with the game time it goes at.
        internal static readonly List<KeyValuePair<GameObject, float>> pendingDestroys = new List<KeyValuePair<GameObject, float>>();
        internal static float gameTime;
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        internal static string pendingScene;

        /// <summary>The builder of each scene, under the name the scripts load.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene { get; private set; }
        public static bool Quit;
        /// <summary>While set, GUI and Gizmos print what they draw.</summary>
        public static bool Drawing;

        public static IEnumerable<GameObject> Roots { get { return objects.Where(o => o.transform.parent == null).ToArray(); } }

        /// <summary>An object for Instantiate that stays out of the scene, as a prefab asset does.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            objects.Remove(go);
            return go;
        }

        public static void Load(string name)
        {
            if (!Scenes.ContainsKey(name))
            {
                Debug.Log("error: no scene named " + name);
                return;
            }
            foreach (GameObject root in Roots.Where(o => !o.kept && o.hideFlags != HideFlags.HideAndDontSave))
                Remove(root);
            pendingScene = null;
            Scene = name;
            Scenes[name]();
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform) Remove(child.gameObject);
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            go.transform.parent = null;
            objects.Remove(go);
        }

        // Calls a script method by name, any visibility; an exception is logged, as Unity does.
        internal static bool Call(MonoBehaviour b, string name, object value = null)
        {
            Tuple<Type, string> key = Tuple.Create(b.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.Log("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
            return true;
        }

        static bool Live(MonoBehaviour b) { return b.enabled && b.gameObject.activeInHierarchy; }

        static MonoBehaviour[] Behaviours() { return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray(); }

        static void Phase(MonoBehaviour[] all, string method)
        {
            foreach (MonoBehaviour b in all)
                if (b.started && Live(b)) Call(b, method);
        }

        /// <summary>One frame: Start, Update, coroutines, LateUpdate, OnGUI, then a scene load asked for.</summary>
        public static void Frame()
        {
            // Every frame lasts a fixed 1/60 second scaled by timeScale in this stub, unlike
            // Unity, where deltaTime follows the real time between frames.
            Time.deltaTime = Time.timeScale / 60f;
            MonoBehaviour[] all = Behaviours();
            foreach (MonoBehaviour b in all.Where(b => !b.started))
                if (Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            Phase(all, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.owner.gameObject.activeInHierarchy || !c.Step()) coroutines.Remove(c);
            Phase(all, "LateUpdate");
            Phase(all, "OnGUI");
            gameTime += Time.deltaTime;
            foreach (KeyValuePair<GameObject, float> d in pendingDestroys.Where(d => d.Value <= gameTime).ToArray())
            {
                pendingDestroys.Remove(d);
                Remove(d.Key);
            }
            Input.keysDown.Clear();
            string scene = pendingScene;
            pendingScene = null;
            if (scene != null) Load(scene);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60) && !Quit; i++) Frame();
        }

        /// <summary>What OnGUI and OnDrawGizmos draw now, printed.</summary>
        public static void Draw()
        {
            Drawing = true;
            MonoBehaviour[] all = Behaviours();
            Phase(all, "OnGUI");
            foreach (MonoBehaviour b in all)
                if (b.gameObject.activeInHierarchy) Call(b, "OnDrawGizmos");
            Drawing = false;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        float wait;

        // Runs to the next yield; false once the routine ends.
        internal bool Advance()
        {
            bool more = routine.MoveNext();
            wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
            return more;
        }

        internal bool Step()
        {
            wait -= Time.deltaTime;
            return wait > 0f || Advance();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        public static bool isPlaying { get { return !Engine.Quit; } }
        public static void Quit() { Engine.Quit = true; }

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Only C and D are defined in this stub, unlike Unity's KeyCode, which has a member for each
    /// key.
    /// </summary>
    public enum KeyCode { C, D }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        /// <summary>The value the player holds for each axis.</summary>
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }

        /// <summary>Presses key for the next frame.</summary>
        public static void Press(KeyCode key) { keysDown.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static float GetAxis(string axisName) { return Axes.TryGetValue(axisName, out float v) ? v : 0f; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is always 1280 by 720 pixels in this stub, unlike Unity, which reports the
        /// real size of the window or display.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Kept in a file beside the running program, so progress survives a restart.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs
        {
            get
            {
                return prefs ?? (prefs = File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>());
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out int v) ? v : defaultValue; }

        /// <summary>
        /// Each SetInt rewrites the whole file at once in this stub, unlike Unity, which writes
        /// prefs to disk only on Save or when the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void Save() { File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value)); }
    }

    public static class Resources
    {
        // The file under the output's Resources folder whose path without extension is path.
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            string name = Path.GetFileNameWithoutExtension(file);
            if (file.EndsWith(".png")) return new Texture { name = name };
            return new TextAsset { name = name, bytes = File.ReadAllBytes(file) };
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }
}
