// Stand-in for the Unity engine: the frame loop that Unity's player runs, and the engine's services.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // The host's part: Unity's player plays the frames; here the example and the tests call Tick.
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<(float at, MonoBehaviour behaviour, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static bool click;
        static readonly HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

        // Takes the prefab out of the scene and serves it to Resources.Load(path).
        public static void AddAsset(string path, GameObject prefab)
        {
            scene.Remove(prefab);
            assets[path] = prefab;
        }

        public static void Tick(float deltaTime, bool click = false)
        {
            Engine.click = click;
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            // Awake waits here for the next Tick, together with Start, unlike Unity, which calls
            // Awake as soon as an active object is created.
            foreach (var b in Behaviours().Where(b => !b.awake))
            {
                b.awake = true;
                b.Call("Awake");
            }
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in Behaviours())
            {
                if (b.gameObject.Live)
                {
                    b.Call("Update");
                }
            }
            Contacts();
            foreach (var due in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.behaviour.gameObject.Live)
                {
                    due.behaviour.Call(due.method);
                }
            }
            doomed.ForEach(o => o.dead = true);
            doomed.Clear();
            scene.RemoveAll(o => !o.Live);
        }

        static List<MonoBehaviour> Behaviours() =>
            scene.Where(o => o.Shown).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        // Two colliders within 0.5 units in x and y touch once, and again only after they have parted.
        static void Contacts()
        {
            var bodies = scene.Where(o => o.Shown && o.GetComponent<Collider>() != null).ToList();
            for (int i = 0; i < bodies.Count; i++)
            {
                for (int j = i + 1; j < bodies.Count; j++)
                {
                    GameObject a = bodies[i], b = bodies[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    if (System.Math.Abs(d.x) > 0.5f || System.Math.Abs(d.y) > 0.5f)
                    {
                        touching.Remove((a, b));
                    }
                    else if (touching.Add((a, b)))
                    {
                        a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
                        b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
                    }
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        /// <summary>
        /// Any button other than 0 is always false here, unlike Unity, which reports every mouse
        /// button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.click;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// Excludes max, unlike Unity's float Range, which includes it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));

        // A registered asset, else the text file of that path under the output's Resources/.
        public static Object Load(string path, System.Type type)
        {
            if (Engine.assets.TryGetValue(path, out var asset))
            {
                return asset;
            }
            string dir = Path.Combine(System.AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { text = File.ReadAllText(file) };
        }
    }

    // In memory only.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // Scenes are the host's to build: loading one only empties the current scene and renames it.
    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string name)
        {
            // The scene changes at once here, while Unity finishes a LoadScene only on the next
            // frame.
            Engine.scene.ForEach(o => o.dead = true);
            Engine.scene = new List<GameObject>();
            active = new Scene { name = name };
        }
    }
}
