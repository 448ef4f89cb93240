// Stand-in for the Unity engine: GameObjects with components in a transform tree, Awake and Start,
// coroutines on a game clock that the host advances with Engine.Wait, and the engine's static services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Component
        {
            return (T)original.gameObject.Clone(parent, original.name + "(Clone)").GetComponent(original.GetType());
        }

        public static void Destroy(GameObject obj)
        {
            foreach (Transform child in obj.transform.children)
                Destroy(child.gameObject);
            // Removal is immediate and calls no OnDestroy, whereas Unity destroys at the end of
            // the frame.
            GameObject.all.Remove(obj);
        }

        /// <summary>
        /// Does nothing here, whereas Unity keeps the object across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();

        public string name;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name, Transform parent = null)
        {
            this.name = name;
            all.Add(this);
            AddComponent<Transform>().parent = parent;
        }

        /// <summary>
        /// Inactive objects are found too, unlike Unity's Find, which returns only active ones.
        /// </summary>
        public static GameObject Find(string name) => all.Find(g => g.name == name);

        /// <summary>
        /// Only the flag changes here, whereas Unity also calls OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => Add((Component)Activator.CreateInstance(type));

        Component Add(Component component)
        {
            component.gameObject = this;
            if (component is Transform t)
            {
                t.parent = transform?.parent;
                components.Remove(transform);
                transform = t;
            }
            components.Add(component);
            // Awake runs even on an inactive object, where Unity waits until the object is
            // activated.
            component.Call("Awake");
            Engine.starting.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SendMessage(string methodName, params object[] args)
        {
            // A method no component has is silently skipped, while Unity's SendMessage logs an
            // error by default.
            foreach (Component component in components.ToList())
                component.Call(methodName, args);
        }

        internal GameObject Clone(Transform parent, string cloneName)
        {
            GameObject clone = new GameObject(cloneName, parent) { activeSelf = activeSelf };
            foreach (Component component in components.ToList())
                clone.Add(component.Copy());
            foreach (Transform child in transform.children)
                child.gameObject.Clone(clone.transform, child.name);
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();

        internal void Call(string method, params object[] args) =>
            GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length)?.Invoke(this, args);
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        /// <summary>
        /// Defaults to zero, not Unity's (1, 1, 1).
        /// </summary>
        public Vector3 localScale;

        internal List<Transform> children => GameObject.all.Select(g => g.transform).Where(t => t.parent == this).ToList();

        public Transform GetChild(int index) => children[index];

        public int GetSiblingIndex() => parent.children.IndexOf(this);
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Console.WriteLine(message);

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Engine
    {
        internal static readonly List<Component> starting = new List<Component>();
        static readonly List<(IEnumerator routine, float wake)> routines = new List<(IEnumerator, float)>();

        public static void Reset()
        {
            GameObject.all.Clear();
            starting.Clear();
            routines.Clear();
            Time.time = 0f;
            Screen.SetResolution(1920, 1080, true, 60);
            SceneManagement.SceneManager.requested = null;
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
        }

        public static void Wait(float seconds)
        {
            float end = Time.time + seconds;
            while (true)
            {
                foreach (Component component in starting.ToList())
                {
                    starting.Remove(component);
                    component.Call("Start");
                }
                var next = routines.OrderBy(r => r.wake).FirstOrDefault();
                if (next.routine == null || next.wake > end)
                    break;
                routines.Remove(next);
                Time.time = next.wake;
                Resume(next.routine);
            }
            Time.time = end;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 one => new Vector3(1f, 1f, 1f);

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        /// <summary>
        /// All zeros here, while Unity's identity has w = 1.
        /// </summary>
        public static Quaternion identity => default;
    }

    public struct Resolution
    {
        public int refreshRate;
    }

    public static class Screen
    {
        public static int width, height;
        public static bool fullScreen;
        public static Resolution currentResolution;

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
            currentResolution.refreshRate = preferredRefreshRate;
        }
    }

    public static class Time
    {
        public static float time;
        public static float timeScale = 1f;
    }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index) => level = index;

        public static int GetQualityLevel() => level;
    }

    public static class SystemInfo
    {
        public static readonly string deviceUniqueIdentifier = Environment.MachineName;
        /// <summary>
        /// An OS version string, not the device model Unity reports.
        /// </summary>
        public static readonly string deviceModel = Environment.OSVersion.VersionString;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Terrain : Behaviour
    {
        public static Terrain activeTerrain;
        public bool drawTreesAndFoliage = true;

        void Awake() => activeTerrain = this;
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) => integers[name] = value;

        /// <summary>
        /// Any name is accepted here, while Unity warns when the parameter does not exist.
        /// </summary>
        public int GetInteger(string name) => integers.GetValueOrDefault(name);
    }
}
