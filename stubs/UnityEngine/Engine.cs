// Stand-in for the Unity engine: the frame loop and the scene switching that the host drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        internal static string pending;
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void Load(string name)
        {
            GameObject.all.Clear();
            touching.Clear();
            pending = null;
            scene = name;
            scenes[name]();
        }

        public static void Frame()
        {
            var scripts = Active<MonoBehaviour>().ToList();
            var fresh = scripts.Where(s => !s.started).ToList();
            // Awake and OnEnable wait for the object's first frame here, unlike Unity, which calls
            // them when AddComponent runs on an active object.
            foreach (var script in fresh)
            {
                script.started = true;
                Call(script, "Awake");
                Call(script, "OnEnable");
            }
            foreach (var script in fresh) Call(script, "Start");
            // FixedUpdate runs once per frame here, unlike Unity, where the number of calls per
            // frame varies with the fixed timestep.
            foreach (var script in scripts) Call(script, "FixedUpdate");
            foreach (var body in Active<Rigidbody2D>())
                body.transform.position += new Vector3(body.velocity.x * Time.deltaTime, body.velocity.y * Time.deltaTime, 0);
            Triggers();
            foreach (var script in scripts) Call(script, "Update");
            foreach (var script in scripts) Call(script, "LateUpdate");
            if (pending != null) Load(pending);
        }

        static void Triggers()
        {
            var boxes = Active<BoxCollider2D>().Where(box => box.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    // No Rigidbody2D is needed for trigger messages here, unlike Unity, and
                    // non-trigger boxes never block each other.
                    if ((a.isTrigger || b.isTrigger) && Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2)
                        now.Add((a, b));
                }
            foreach (var (a, b) in now.Except(touching)) Send(a, b, "OnTriggerEnter2D");
            foreach (var (a, b) in touching.Except(now)) Send(a, b, "OnTriggerExit2D");
            touching = now;
        }

        static void Send(Collider2D a, Collider2D b, string method)
        {
            a.gameObject.SendMessage(method, b);
            b.gameObject.SendMessage(method, a);
        }

        internal static IEnumerable<T> Active<T>() => GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>());

        internal static void Call(MonoBehaviour script, string method, object value = null)
        {
            var m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            if (Engine.scenes.ContainsKey(sceneName))
                Engine.pending = sceneName;
            else
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\nTo add a scene to the build settings use the menu File->Build Settings...");
        }
    }
}
