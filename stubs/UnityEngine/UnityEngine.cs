// Stand-in for the Unity engine: the types and members the game's scripts call, with small real behaviour.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct LayerMask
    {
        public int value;
    }

    public class SerializeField : Attribute { }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 p;
                do p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                while (p.x * p.x + p.y * p.y + p.z * p.z > 1);
                return p;
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// A settable fixed step here, whereas Unity's deltaTime is read-only and varies from frame
        /// to frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { LeftShift, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// Any axis name other than Horizontal reads the vertical keys here, whereas Unity throws
        /// for an axis that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? Axis(KeyCode.RightArrow, KeyCode.LeftArrow) : Axis(KeyCode.UpArrow, KeyCode.DownArrow);
        static float Axis(KeyCode plus, KeyCode minus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
    }

    public class GameObject
    {
        public static readonly List<GameObject> all = new List<GameObject>();
        public string name, tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => all.FirstOrDefault(o => o.activeSelf && o.name == name);

        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script handles is ignored silently here, unlike Unity, which by
            // default logs an error.
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(script, methodName, value);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.components.FirstOrDefault(type.IsInstanceOfType);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position, localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        /// <summary>
        /// There is no parenting here, so localPosition is the world position. In Unity it is
        /// relative to the parent.
        /// </summary>
        public Vector3 localPosition { get => position; set => position = value; }
        /// <summary>
        /// Angles simply add here and are not wrapped into 0 to 360 the way Unity's eulerAngles
        /// are.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation.eulerAngles += new Vector3(xAngle, yAngle, zAngle);
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
        public bool isTrigger, enabled = true;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Component
    {
        public bool mute;
        public void PlayOneShot(AudioClip clip)
        {
            if (!mute)
                Console.WriteLine(gameObject.name + " plays " + clip.name);
        }
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector3 point, float radius, LayerMask layerMask)
        {
            // Disabled colliders are still counted here, unlike in Unity's physics queries.
            return Engine.Active<BoxCollider2D>().Where(box =>
            {
                var p = box.transform.position;
                float dx = Math.Max(Math.Abs(point.x - p.x) - box.size.x / 2, 0), dy = Math.Max(Math.Abs(point.y - p.y) - box.size.y / 2, 0);
                return (layerMask.value & 1 << box.gameObject.layer) != 0 && dx * dx + dy * dy <= radius * radius;
            }).ToArray();
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }
}
