// Stand-in for the Unity engine (UnityEngine): the player loop and scene loading that the host drives,
// time, touch input as the mouse, the application, PlayerPrefs, Resources and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static int loading;
        internal static readonly List<Object> destroys = new List<Object>();
        static float fixedTime;

        // Builds a scene; its objects get Awake once the whole scene exists.
        public static void Load(Action build)
        {
            loading++;
            try { build(); }
            finally { loading--; }
            foreach (GameObject g in GameObject.all.ToArray())
                g.AwakeTree();
            DestroyPending();
        }

        // One frame: input, fixed steps and physics, Start and Update, tweens, then destroys.
        public static void Frame()
        {
            Input.NextFrame();
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime)
            {
                Send("FixedUpdate");
                Physics2D.Step();
            }
            Send("Update");
            DG.Tweening.DOTween.Update(Time.deltaTime);
            DestroyPending();
        }

        static void Send(string message)
        {
            foreach (GameObject g in GameObject.all.ToArray())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!b.enabled || !g.activeInHierarchy || g.destroyed)
                        continue;
                    if (!b.started)
                    {
                        b.started = true;
                        MonoBehaviour.Send(b, "Start");
                    }
                    MonoBehaviour.Send(b, message);
                }
        }

        static void DestroyPending()
        {
            foreach (GameObject g in destroys.OfType<GameObject>().ToArray())
                g.DestroyTree();
            destroys.Clear();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    // Touch as the mouse: the host sets the button and position each frame.
    public static class Input
    {
        static bool held, wasHeld, down;

        public static Vector3 mousePosition { get; private set; }

        public static void SetMouse(bool buttonHeld, Vector3 position)
        {
            held = buttonHeld;
            mousePosition = position;
        }

        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

        internal static void NextFrame()
        {
            down = held && !wasHeld;
            wasHeld = held;
        }
    }

    public static class Application
    {
        static string dataPath = ".";

        // Setting it makes PlayerPrefs read their file there again.
        public static string persistentDataPath
        {
            get { return dataPath; }
            set { dataPath = value; PlayerPrefs.values = null; }
        }

        // The host's scene loader, run for each level loaded.
        public static Action<int> sceneLoader;

        public static void LoadLevel(int index)
        {
            foreach (GameObject g in GameObject.all.Where(g => !g.Root.kept).ToArray())
                g.DestroyTree();
            DG.Tweening.DOTween.KillAll();
            PlayerLoop.Load(() => sceneLoader(index));
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value)); }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        // Reads Resources/<path>.<ext> beside the program.
        public static T Load<T>(string path) where T : Object
        {
            string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path)), Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset(File.ReadAllText(file)) as T;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
