// Stand-in for the Unity engine (not Unity's code): only the members that src/ and host/ call,
// doing the engine's part plainly so that the game's scripts run without Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Alive => !destroyed;

        public static implicit operator bool(Object o) => o is not null && o.Alive;

        public static void DontDestroyOnLoad(Object o) => EngineLoop.kept.Add(o as GameObject ?? ((Component)o).gameObject);

        public static T[] FindObjectsOfType<T>() where T : Component =>
            EngineLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineLoop.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            (c as MonoBehaviour)?.Call("Awake");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) =>
            EngineLoop.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool Alive => gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // As in Unity, an exception in a script is logged and the frame goes on.
        internal void Call(string method)
        {
            try
            {
                GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("error in " + GetType().Name + "." + method + ": " + e.InnerException.GetType().Name + " " + e.InnerException.Message);
            }
        }

        /// <summary>
        /// This calls only this component's method and does nothing when there is none. Unity calls
        /// the method on every script of the object and logs an error when no receiver exists.
        /// </summary>
        public void SendMessage(string methodName) => Call(methodName);

        public void Invoke(string methodName, float time) => EngineLoop.invokes.Add((Time.time + time, this, methodName));
    }

    public class Transform : Component
    {
        public Transform parent;
        Vector3 local;
        float pitch, yaw;

        public Vector3 position
        {
            // Only the parent's position is added; unlike Unity, the parent's rotation and scale
            // are not applied to children.
            get => parent == null ? local : parent.position + local;
            set => local = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// The angles simply add up and z is ignored, whereas Unity turns the object about its own
        /// axes and applies z too.
        /// </summary>
        public void Rotate(float x, float y, float z)
        {
            pitch += x;
            yaw += y;
        }

        public Vector3 forward
        {
            get
            {
                double p = pitch * Math.PI / 180, w = yaw * Math.PI / 180;
                return new Vector3((float)(Math.Sin(w) * Math.Cos(p)), (float)-Math.Sin(p), (float)(Math.Cos(w) * Math.Cos(p)));
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public float magnitude => (float)Math.Sqrt(Dot(this, this));
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Animation : Behaviour
    {
        public string playing;
        public void Play(string animation) => playing = animation;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
    }

    public class SphereCollider : Component
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public SphereCollider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction.normalized;
            foreach (var s in Object.FindObjectsOfType<SphereCollider>())
            {
                var oc = s.transform.position + s.center - origin;
                float along = Vector3.Dot(oc, d), miss = Vector3.Dot(oc, oc) - along * along;
                if (miss > s.radius * s.radius) continue;
                float half = (float)Math.Sqrt(s.radius * s.radius - miss);
                // A ray starting inside a sphere still reports the exit point here, whereas
                // Unity's Raycast does not hit a collider the ray starts inside.
                float t = along - half >= 0 ? along - half : along + half;
                if (t < 0 || t > maxDistance || (hitInfo.collider != null && t >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = s, distance = t, point = origin + d * t };
            }
            return hitInfo.collider != null;
        }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { Escape, Delete }

    public static class Input
    {
        public static Vector3 acceleration;
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        /// <summary>
        /// This gives the same as GetKeyDown, true in the frame of the press, unlike Unity, where
        /// GetKeyUp is true in the frame the key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => pressed.Contains(key);
    }

    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        internal static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= System.IO.File.Exists(FileName)
            ? System.IO.File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();
        public static void Save() => System.IO.File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Application
    {
        public static int loadedLevel => EngineLoop.scene;
        public static void LoadLevel(int index) => EngineLoop.pending = index;
        /// <summary>
        /// An unknown name gives -1, which leaves no load pending, so nothing happens; Unity logs
        /// an error instead.
        /// </summary>
        public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(EngineLoop.scenes, name));
        public static void OpenURL(string url) => Console.WriteLine("[open url] " + url);

        public static void Quit()
        {
            PlayerPrefs.Save();
            EngineLoop.quit = true;
        }
    }

    /// <summary>Not Unity's: the host's handle on the stand-in engine (scene list, frames, reset).</summary>
    public static class EngineLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static List<(float due, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        internal static string[] scenes;
        internal static int scene = -1, pending = -1;
        public static bool quit;

        public static void Reset(string[] sceneNames)
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            kept.Clear();
            invokes.Clear();
            Input.pressed.Clear();
            Input.acceleration = default;
            PlayerPrefs.values = null;
            SceneManagement.SceneManager.ClearHandlers();
            scenes = sceneNames;
            scene = pending = -1;
            quit = false;
            Time.timeScale = 1;
            Time.time = 0;
        }

        public static void Press(KeyCode key) => Input.pressed.Add(key);

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var running = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in running.Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in running) if (b && b.enabled && b.gameObject.activeInHierarchy) b.Call("Update");
            foreach (var agent in Object.FindObjectsOfType<AI.NavMeshAgent>()) agent.Move(Time.deltaTime);
            foreach (var due in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.target) due.target.Call(due.method);
            }
            Input.pressed.Clear();
            if (pending >= 0) Load();
        }

        static void Load()
        {
            foreach (var g in objects.Where(g => !kept.Contains(g))) g.destroyed = true;
            objects.RemoveAll(g => g.destroyed);
            invokes.RemoveAll(i => !i.target);
            scene = pending;
            pending = -1;
            SceneManagement.SceneManager.Loaded();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
        public static Scene GetActiveScene() => new Scene { buildIndex = EngineLoop.scene, name = EngineLoop.scenes[EngineLoop.scene] };
        internal static void Loaded() => sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        internal static void ClearHandlers() => sceneLoaded = null;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { }
    public class Slider : Behaviour { public float value; }
    public class Scrollbar : Behaviour { public float value; }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 destination;

        /// <summary>
        /// This always returns true and only stores the target, while Unity can return false when
        /// the destination cannot be requested.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        /// <summary>
        /// The agent moves straight across the ground toward the target at full speed and keeps its
        /// height, with no navmesh, obstacles or acceleration as in Unity.
        /// </summary>
        internal void Move(float seconds)
        {
            if (!enabled) return;
            var p = transform.position;
            var way = new Vector3(destination.x - p.x, 0, destination.z - p.z);
            float step = Math.Min(speed * seconds, way.magnitude);
            transform.position = p + way.normalized * step;
        }
    }
}
