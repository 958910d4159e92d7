// A plain stand-in of Unity's engine, not Unity: only the members the puzzle scripts, example/ and
// tests/ call, plus Host, which plays the engine's part of running frames.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null reference counts as false or equal to null here; Unity also treats a
        /// destroyed object that way.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null);
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !ReferenceEquals(a, b);
        }

        public override bool Equals(object o)
        {
            return ReferenceEquals(this, o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Becoming active in the hierarchy wakes and enables the behaviours of this object and of its
        /// active children, parents first.
        /// </summary>
        public void SetActive(bool value)
        {
            // Deactivating calls nothing here, while Unity calls OnDisable on the behaviours that
            // stop being active.
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was || !activeInHierarchy)
            {
                return;
            }
            List<GameObject> woken = new List<GameObject>();
            Collect(transform, woken);
            foreach (GameObject go in woken)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b && go.activeInHierarchy)
                    {
                        b.Enable();
                    }
                }
            }
        }

        static void Collect(Transform t, List<GameObject> list)
        {
            if (t.gameObject.activeSelf)
            {
                list.Add(t.gameObject);
                for (int i = 0; i < t.childCount; i++)
                {
                    Collect(t.GetChild(i), list);
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                MonoBehaviour.all.Add(b);
                if (activeInHierarchy)
                {
                    b.Enable();
                }
            }
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return null;
        }

        public void SendMessage(string method, object arg = null)
        {
            // A name that no behaviour has is silently skipped here, while Unity's SendMessage by
            // default logs an error when there is no receiver.
            foreach (Component c in components.ToArray())
            {
                (c as MonoBehaviour)?.Call(method, arg);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string method, object arg = null)
        {
            gameObject.SendMessage(method, arg);
        }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// Angles are kept as they are set, so -15 stays -15; Unity gives localEulerAngles back in
        /// the range 0 to 360.
        /// </summary>
        public Vector3 localEulerAngles;

        /// <summary>
        /// This is the local rotation, while Unity's rotation is the world rotation.
        /// </summary>
        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = localEulerAngles }; }
            set { localEulerAngles = value.eulerAngles; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Only a direct child's name matches here, while Unity's Find also accepts a path such as
        /// "a/b".
        /// </summary>
        public Transform Find(string name)
        {
            return children.Find(c => c.gameObject.name == name);
        }
    }

    /// <summary>
    /// Unity's messages are found by name on the class or a base class, any access, most derived
    /// first.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();
        internal bool started;
        bool awoken;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake", null);
            }
            Call("OnEnable", null);
        }

        internal void Call(string method, object arg)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == method)
                    {
                        m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The host's part: runs frames of 1/60 s, each starting the new behaviours, then updating the
    /// active ones.
    /// </summary>
    public static class Host
    {
        public static void Run(float seconds)
        {
            for (int f = 0; f < Math.Round(seconds * 60); f++)
            {
                Time.deltaTime = 1 / 60f;
                Time.time += Time.deltaTime;
                MonoBehaviour[] now = MonoBehaviour.all.ToArray();
                foreach (MonoBehaviour b in now)
                {
                    if (!b.started && b.gameObject.activeInHierarchy)
                    {
                        b.started = true;
                        b.Call("Start", null);
                    }
                }
                foreach (MonoBehaviour b in now)
                {
                    if (b.gameObject.activeInHierarchy)
                    {
                        b.Call("Update", null);
                    }
                }
            }
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public static readonly Vector3 one = new Vector3(1, 1, 1);
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
        public Vector3 eulerAngles;
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    /// <summary>
    /// Loads Resources/&lt;path&gt;.png as a Sprite of the picture's size, or .wav as an AudioClip,
    /// from the app's folder; null when missing.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (type == typeof(Sprite) && File.Exists(file + ".png"))
            {
                byte[] png = File.ReadAllBytes(file + ".png");
                return new Sprite { name = Path.GetFileName(path), size = new Vector2(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))) };
            }
            if (type == typeof(AudioClip) && File.Exists(file + ".wav"))
            {
                return new AudioClip { name = Path.GetFileName(path) };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }
    }

    public class Sprite : Object
    {
        public Vector2 size;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// There is no speaker here: a clip played is written to standard output.
    /// </summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("play " + clip.name);
        }
    }
}
