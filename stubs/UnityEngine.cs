// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): not Unity, only the members that
// src calls and a small host part (Engine, Input.Hold, Application.BuildLevel) that runs a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
        public static Vector3 operator -(Vector3 a) => a * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    /// <summary>
    /// Only these five keys exist here, while Unity's KeyCode has many more.
    /// </summary>
    public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>Host: holds or releases a key; a key newly held is down until the next frame ends.</summary>
        public static void Hold(KeyCode key, bool value)
        {
            if (!value)
            {
                held.Remove(key);
            }
            else if (held.Add(key))
            {
                down.Add(key);
            }
        }
    }

    /// <summary>Kept as key=value lines in PlayerPrefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static readonly Dictionary<string, string> Values = Load();

        static Dictionary<string, string> Load()
        {
            var values = new Dictionary<string, string>();
            foreach (string line in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0])
            {
                int i = line.IndexOf('=');
                if (i > 0)
                {
                    values[line.Substring(0, i)] = line.Substring(i + 1);
                }
            }
            return values;
        }

        public static int GetInt(string key)
        {
            int.TryParse(Values.GetValueOrDefault(key), out int value);
            return value;
        }

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        /// <summary>
        /// The whole file is written on every change, while Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit and stores them per platform, not in a file in the working
        /// folder.
        /// </summary>
        static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Application
    {
        public static int loadedLevel;

        /// <summary>Host: builds the scene of the level that LoadLevel loads.</summary>
        public static Action<int> BuildLevel;

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            // Old objects are dropped without the OnDisable or OnDestroy calls that Unity makes
            // when it unloads a scene.
            Engine.Objects.Clear();
            Engine.Scheduled.Clear();
            BuildLevel?.Invoke(index);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(double due, Action action)> Scheduled = new List<(double, Action)>();
        static double now;

        internal static void Schedule(float seconds, Action action) => Scheduled.Add((now + seconds, action));

        static IEnumerable<T> Active<T>() => Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());

        /// <summary>Host: runs a frame: Start, Update, due Invokes and coroutines, then motion.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            now += seconds;
            var live = Active<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            // Only Start and Update are called here; Unity also calls FixedUpdate and LateUpdate.
            foreach (var b in live.Where(b => b.enabled && b.gameObject.activeInHierarchy && Objects.Contains(b.gameObject)))
            {
                b.Call("Update");
            }
            foreach (var s in Scheduled.Where(s => s.due <= now + 1e-6).ToList())
            {
                Scheduled.Remove(s);
                s.action();
            }
            foreach (var r in Active<Rigidbody>().Where(r => !r.isKinematic))
            {
                // Velocity moves the body with no gravity or collision, unlike a Unity Rigidbody,
                // which falls under gravity by default.
                r.transform.position += r.velocity * seconds;
            }
            Input.down.Clear();
        }
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool waking = value && !active;
            active = value;
            if (waking)
            {
                foreach (var b in GetComponents<MonoBehaviour>())
                {
                    b.Wake();
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour b && activeInHierarchy)
            {
                b.Wake();
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SendMessage(string method, object value = null)
        {
            // A message with no receiver throws here, while Unity's SendMessage logs an error by
            // default instead.
            if (GetComponents<MonoBehaviour>().Count(b => b.Call(method, value)) == 0)
            {
                throw new MissingMethodException("SendMessage " + method + " has no receiver on " + name);
            }
        }

        /// <summary>
        /// Names are compared whole, so a path such as "a/b", which Unity's Find accepts, never
        /// matches.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        /// <summary>
        /// A tag with no active object gives null, and so does a tag never defined, which Unity
        /// rejects with an exception.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>Turns only about the vertical axis; children keep their own positions.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent;

        public Vector3 forward => Turn(Vector3.forward);

        Vector3 Turn(Vector3 v)
        {
            double angle = eulerAngles.y * Math.PI / 180;
            float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
            return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
        }

        public void Translate(Vector3 translation) => position += Turn(translation);
        /// <summary>
        /// Only the y part of the axis counts here, while Unity rotates about any axis.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) => eulerAngles.y += axis.y * angle;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        bool awake;
        internal bool started;

        public static void print(object message) => Console.WriteLine(message);

        public void Invoke(string method, float time) => Engine.Schedule(time, () => Call(method));

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.Schedule((routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
            }
        }

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Call("Awake");
            }
            if (enabled)
            {
                Call("OnEnable");
            }
        }

        /// <summary>Calls a script's method by name, as Unity does; an exception is printed, not thrown.</summary>
        internal bool Call(string method, object value = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
            {
                return false;
            }
            try
            {
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
            catch (Exception e)
            {
                Console.WriteLine($"{e.GetType().Name}: {e.Message} ({GetType().Name}.{method})");
            }
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum ForceMode { Acceleration }

    /// <summary>Mass is ignored: a force adds force × deltaTime to the velocity.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force * Time.deltaTime;
    }

    public class Collider : Component
    {
    }

    public class AudioClip
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
