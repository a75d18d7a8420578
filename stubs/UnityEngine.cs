// Stand-in for the Unity engine and TextMeshPro: the members the scripts call, and a plain frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => new(0, 0);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 forward => new(0, 0, 1);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    }

    // A rotation about z, in degrees: the only kind this 2D game makes.
    public record struct Quaternion(float angle);

    public class GameObject
    {
        public static List<GameObject> all = new();
        public string name;
        public string tag;
        public Transform transform;
        internal bool kept;
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => all.Find(o => o.name == name);
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public float angle;
        List<Transform> children = new();
        public Quaternion rotation { get => new(angle); set => angle = value.angle; }

        public Vector3 right
        {
            get => new(MathF.Cos(angle * MathF.PI / 180), MathF.Sin(angle * MathF.PI / 180), 0);
            set => angle = MathF.Atan2(value.y, value.x) * 180 / MathF.PI;
        }

        /// <summary>
        /// This stub ignores x and y and adds only z to the angle, where Unity rotates about all
        /// three axes.
        /// </summary>
        public void Rotate(float x, float y, float z) => angle += z;
        public void Rotate(Vector3 axis, float degrees) => angle += axis.z * degrees;
        /// <summary>
        /// This stub only appends to the parent's child list, with no parent link and no removal
        /// from an earlier parent, unlike Unity.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);
        public Transform GetChild(int index) => children[index];
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision2D
    {
        public Transform transform;
    }

    public class SpriteRenderer : Component
    {
        public string sortingLayerName;
    }

    public enum KeyCode { Space, Escape }

    public static class Input
    {
        public static Dictionary<string, float> axes = new();
        public static HashSet<KeyCode> keysDown = new();
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds in this stub, where Unity measures the duration of each frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Random
    {
        static System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        public static bool isPlaying = true;
        public static void Quit() => isPlaying = false;
    }

    // The player loop: one call is one frame.
    public static class PlayerLoop
    {
        static HashSet<(Collider2D, Collider2D)> touching = new();

        public static void Frame()
        {
            var scripts = GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var s in scripts.Where(s => !s.started))
            {
                s.started = true;
                Send(s, "Start");
            }
            scripts.ForEach(s => Send(s, "FixedUpdate"));
            Physics();
            scripts.ForEach(s => Send(s, "Update"));
            Input.keysDown.Clear();
            if (SceneManager.loading is string scene)
            {
                SceneManager.loading = null;
                GameObject.all.RemoveAll(o => !o.kept);
                SceneManager.scenes[scene]();
            }
        }

        /// <summary>
        /// Only non-public instance methods are found here, so a public Start or Update is never
        /// called, unlike Unity, which calls these messages whatever their access.
        /// </summary>
        static void Send(MonoBehaviour script, string message, params object[] args) =>
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(script, args);

        static void Physics()
        {
            foreach (var o in GameObject.all)
            {
                if (o.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                {
                    var p = o.transform.position;
                    o.transform.position = new Vector3(p.x + body.velocity.x * Time.deltaTime, p.y + body.velocity.y * Time.deltaTime, p.z);
                }
            }
            var colliders = GameObject.all.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in colliders)
            {
                foreach (var b in colliders)
                {
                    Vector3 d = a.transform.position - b.transform.position;
                    // Contacts here need no Rigidbody2D, unlike Unity, which reports a contact
                    // only when at least one side has one.
                    if (a.gameObject != b.gameObject && d.x * d.x + d.y * d.y < (a.radius + b.radius) * (a.radius + b.radius)
                        && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        bool trigger = a.isTrigger || b.isTrigger;
                        foreach (var s in a.gameObject.components.OfType<MonoBehaviour>())
                        {
                            Send(s, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D { transform = b.transform });
                        }
                    }
                }
            }
            touching = now;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new();
        internal static string loading;
        public static void LoadScene(string sceneName) => loading = sceneName;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
