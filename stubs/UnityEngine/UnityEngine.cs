// Stand-in for the Unity engine: what Nivel_1's scripts call, and Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            Component c = original as Component;
            // Copies keep the original's name, where Unity appends "(Clone)". They get Awake only
            // on the next Engine.Frame, where Unity runs it during Instantiate.
            GameObject o = c != null ? c.gameObject : original as GameObject, g = new GameObject(o.name) { tag = o.tag };
            g.comps = o.comps.Select(k => (Component)k.MemberwiseClone()).ToList();
            g.comps.ForEach(k => k.gameObject = g);
            g.transform.children = new List<Transform>();
            g.transform.parent = null;
            foreach (Transform t in o.transform.children) Instantiate(t).parent = g.transform;
            return (T)(c != null ? g.comps[o.comps.IndexOf(c)] : (Object)g);
        }

        public static void Destroy(Object o)
        {
            // Removes the whole tree at once and takes only game objects; Unity also destroys
            // single components and defers removal to the end of the frame.
            foreach (Transform t in ((GameObject)o).transform.Tree()) Engine.objects.Remove(t.gameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag;
        internal List<Component> comps = new List<Component>();
        internal int step; // 1 awake, 2 started

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)comps[0]; } }
        public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            comps.Add(c);
            return c;
        }

        public void SendMessage(string method, object value = null)
        {
            foreach (MonoBehaviour m in comps.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo f = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A message with no receiver is silently ignored, while Unity's default reports an
                // error.
                if (f != null) f.Invoke(m, f.GetParameters().Length > 0 ? new[] { value } : null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return transform.Tree().SelectMany(t => t.gameObject.comps.OfType<T>()).ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition, eulerAngles, localScale = new Vector3(1, 1, 1);
        Transform p;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return p == null ? localPosition : p.position + localPosition; }
            set { localPosition = p == null ? value : value + -1 * p.position; }
        }

        /// <summary>
        /// Unity's setter keeps the world position by default and detaches the transform from its
        /// old parent.
        /// </summary>
        public Transform parent { set { p = value; if (p != null) p.children.Add(this); } } // set once; keeps localPosition

        public Transform GetChild(int i) { return children[i]; }
        public void Rotate(float x, float y, float z) { eulerAngles = eulerAngles + new Vector3(x, y, z); }
        internal IEnumerable<Transform> Tree() { return new[] { this }.Concat(children.SelectMany(c => c.Tree())); }
    }

    public class MonoBehaviour : Component { public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine, this); } }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Collider2D : Component
    {
        public bool enabled = true, isTrigger;
        public Vector2 size = new Vector2(1, 1);
        internal HashSet<Collider2D> touching = new HashSet<Collider2D>();

        public bool IsTouching(Collider2D other) { return other != this && Contains(other.transform.position, other.size); }

        internal bool Contains(Vector3 q, Vector2 s)
        {
            Vector3 c = transform.position;
            return Math.Abs(c.x - q.x) < (size.x + s.x) / 2 && Math.Abs(c.y - q.y) < (size.y + s.y) / 2;
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class Rigidbody2D : Component { public Vector2 velocity; }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 p) // solid ones only, here
        {
            return Engine.Colliders().FirstOrDefault(c => !c.isTrigger && c.Contains(new Vector3(p.x, p.y, 0), new Vector2()));
        }
    }

    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        static Dictionary<IEnumerator, MonoBehaviour> routines = new Dictionary<IEnumerator, MonoBehaviour>();

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            Send(0, "Awake");
            Send(1, "Start");
            foreach (Rigidbody2D b in All<Rigidbody2D>()) // gravity; blocked steps are taken back
            {
                Collider2D c = b.GetComponent<Collider2D>();
                b.velocity.y -= 9.81f * Time.deltaTime;
                b.velocity = new Vector2(Step(b, c, b.velocity.x, 0), Step(b, c, 0, b.velocity.y));
                foreach (Collider2D t in Colliders().Where(t => t.isTrigger))
                {
                    if (!t.IsTouching(c)) t.touching.Remove(c);
                    else if (t.touching.Add(c)) t.gameObject.SendMessage("OnTriggerEnter2D", c);
                }
            }
            foreach (var r in routines.ToList())
            {
                WaitForSeconds w = r.Key.Current as WaitForSeconds;
                if (w == null || (w.seconds -= Time.deltaTime) <= 0) Resume(r.Key, r.Value);
            }
            Send(2, "Update");
        }

        static void Send(int step, string message)
        {
            foreach (GameObject g in objects.Where(g => g.step == step).ToList())
            {
                g.step = Math.Min(step + 1, 2);
                g.SendMessage(message);
            }
        }

        static float Step(Rigidbody2D b, Collider2D c, float vx, float vy)
        {
            Vector3 p = b.transform.position;
            b.transform.position = p + Time.deltaTime * new Vector3(vx, vy, 0);
            if (!Colliders().Any(o => !o.isTrigger && o.IsTouching(c))) return vx + vy;
            b.transform.position = p;
            return 0;
        }

        internal static List<Collider2D> Colliders() { return All<Collider2D>().Where(c => c.enabled).ToList(); }
        static List<T> All<T>() { return objects.SelectMany(g => g.comps).OfType<T>().ToList(); }

        internal static void Resume(IEnumerator r, MonoBehaviour m)
        {
            routines.Remove(r);
            if (objects.Contains(m.gameObject) && r.MoveNext()) routines[r] = m;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(float k, Vector3 a) { return new Vector3(k * a.x, k * a.y, k * a.z); }
        /// <summary>
        /// Prints x and y only; Unity's ToString also prints z.
        /// </summary>
        public override string ToString() { return string.Format("({0:F2}, {1:F2})", x, y); }
    }

    public struct Vector2 { public float x, y; public Vector2(float x, float y) { this.x = x; this.y = y; } }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
    }

    public static class Random { public static int Range(int min, int max) { return new System.Random().Next(min, max); } }

    public static class Time { public static float time, deltaTime = 0.02f; }

    public static class Input // set by the host
    {
        public static Vector3 mousePosition;
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) { float v; axes.TryGetValue(name, out v); return v; }
        /// <summary>
        /// Unknown axes and buttons give 0 and false here, while Unity throws for names missing
        /// from its input settings.
        /// </summary>
        public static bool GetButton(string name) { return GetAxis(name) != 0; }
    }

    public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

    public class AudioClip : Object { public float length; }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() { Console.WriteLine("sound " + clip.name + " at " + transform.position); }
    }

    public class SpriteRenderer : Component { public Color color; }

    public class Animator : Component { public void SetTrigger(string name) { Console.WriteLine(gameObject.name + " trigger " + name); } }

    public class ParticleSystem : Component
    {
        public bool enableEmission;
        public Color startColor;
        /// <summary>
        /// Returns a copy, so setting enabled on it changes nothing, unlike Unity's module, which
        /// writes through to the system.
        /// </summary>
        public EmissionModule emission { get { return new EmissionModule { enabled = enableEmission }; } }
        public struct EmissionModule { public bool enabled; }
    }

    public class Camera : Component
    {
        /// <summary>
        /// Takes the first camera whatever its tag and throws when there is none; Unity looks for
        /// the MainCamera tag and gives null.
        /// </summary>
        public static Camera main { get { return Engine.objects.Select(g => g.GetComponent<Camera>()).First(c => c != null); } }
    }
}

namespace UnityEngine.UI
{
    public class RawImage : Component { public Color color; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>(); // the host's builders
        static string active;

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        /// <summary>
        /// Clears and rebuilds at once, mid-frame; Unity loads the scene in the next frame.
        /// </summary>
        public static void LoadScene(string name) { Console.WriteLine("load " + name); Engine.objects.Clear(); scenes[active = name](); }
    }
}
