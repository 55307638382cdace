// Stand-in for the Unity engine (UnityEngine with its .Events, .UI, .SceneManagement, .EventSystems
// and .Audio namespaces). Not Unity: only the members that the game's scripts call, doing their work
// in plain C#, and Engine, the host's side (the scene builder, frames, keys), which Unity keeps to
// itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Only these three keys exist here, so other key names fail to parse in Program; Unity's
    /// KeyCode has every key.
    /// </summary>
    public enum KeyCode { Return, Space, Escape }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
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
            transform = new Transform { gameObject = this };
            Engine.roots.Add(transform);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        // Hiding an object stops the sounds in it, as in Unity.
        public void SetActive(bool value)
        {
            active = value;
            if (!value)
                foreach (var source in Engine.Tree(transform).SelectMany(o => o.components).OfType<AudioSource>()) source.Stop();
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        // "/A/B" is a path from a root; "A" or "A/B" starts at any object of that name, inactive ones too.
        public static GameObject Find(string path)
        {
            var names = path.Split('/');
            var found = path.StartsWith("/") ? Engine.roots.Where(t => t.gameObject.name == names[1])
                                             : Engine.All().Select(o => o.transform).Where(t => t.gameObject.name == names[0]);
            foreach (var name in names.Skip(path.StartsWith("/") ? 2 : 1))
                found = found.SelectMany(t => t.children).Where(t => t.gameObject.name == name);
            return found.FirstOrDefault()?.gameObject;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            (parent == null ? Engine.roots : parent.children).Remove(this);
            parent = newParent;
            (parent == null ? Engine.roots : parent.children).Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal int frame;
        internal double until;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(string methodName)
        {
            var coroutine = new Coroutine { routine = (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null) };
            Engine.Step(coroutine);
            return coroutine;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Only the bare state name matches here; Unity's IsName also accepts the name prefixed with
    /// its layer, such as "Base Layer.border".
    /// </summary>
    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => name == state;
    }

    public class Animator : Behaviour
    {
        // Set by the scene: the state that follows a state when its clip ends, taken on the next frame.
        public readonly Dictionary<string, string> next = new Dictionary<string, string>();
        string current = "";
        int frame;

        public string state
        {
            get
            {
                if (Time.frameCount > frame && next.TryGetValue(current, out var following))
                    Play(following);
                return current;
            }
        }

        public void Play(string stateName) { current = stateName; frame = Time.frameCount; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        /// <summary>
        /// The delay is ignored here; Unity's Play(ulong) starts the sound after that many samples.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void Stop() => isPlaying = false;
    }

    public static class Time
    {
        internal static double now;   // kept in double, so that a long run keeps its frames 0.02 s apart
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Input
    {
        internal static KeyCode[] down = { }, held = { };
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Any button name other than Submit gives false here, where Unity throws an
        /// ArgumentException for a button that is not set up in the Input Manager.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Submit" && down.Any(IsSubmit);
        public static bool GetButton(string buttonName) => buttonName == "Submit" && held.Any(IsSubmit);
        static bool IsSubmit(KeyCode key) => key == KeyCode.Return || key == KeyCode.Space;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
    }

    public static class Mathf
    {
        public static float Log10(float f) => (float)Math.Log10(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// This only raises quitting, and nothing stops afterwards; a Unity player build also
        /// closes the application.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    // The host's side of the engine: it builds each scene through Builder and runs the frames.
    public static class Engine
    {
        public const float frameTime = 0.02f;
        public static Action<string> Builder;
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static string pending;
        internal static string scene;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void LoadScene(string name)
        {
            pending = null;
            roots.Clear();
            coroutines.Clear();
            scene = name;
            Builder(name);
            StartNew();
        }

        public static IEnumerable<GameObject> All() => roots.SelectMany(Tree);
        internal static IEnumerable<GameObject> Tree(Transform t) => new[] { t.gameObject }.Concat(t.children.SelectMany(Tree));

        // Runs frames for that many seconds (one frame at least), the keys held throughout and down on the first.
        public static void Run(float seconds, params KeyCode[] keys)
        {
            for (int f = 0; f == 0 || f < Math.Round(seconds / frameTime); f++)
            {
                Input.down = f == 0 ? keys : new KeyCode[0];
                Input.held = keys;
                Frame();
            }
            Input.down = Input.held = new KeyCode[0];
        }

        static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.now += Time.deltaTime;
            StartNew();
            var live = All().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            // FixedUpdate runs once per frame here, before Update, and not at all while timeScale
            // is 0; Unity runs it on its own fixed timestep, zero or more times a frame.
            if (Time.timeScale > 0)
                foreach (var b in live) Call(b, "FixedUpdate");
            foreach (var b in live) Call(b, "Update");
            foreach (var c in coroutines.ToList())
                if (c.frame < Time.frameCount && Time.now + 1e-6 >= c.until) Step(c);
            StartNew();
            if (pending != null) LoadScene(pending);
        }

        static void StartNew()
        {
            foreach (var b in All().Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        static void Call(MonoBehaviour b, string name)
        {
            var method = Method(b.GetType(), name);
            if (method == null || !b.started || !b.gameObject.activeInHierarchy) return;
            try { method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return method;
        }

        internal static void Step(Coroutine c)
        {
            coroutines.Remove(c);
            try
            {
                if (!c.routine.MoveNext()) return;
            }
            catch (Exception e) { Debug.LogException(e); return; }
            c.frame = Time.frameCount;
            c.until = c.routine.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
            coroutines.Add(c);
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) => listeners.Add(call);
        public void Invoke(T arg)
        {
            foreach (var call in listeners)
                try { call(arg); } catch (Exception e) { Debug.LogException(e); }
        }
    }

    public class UnityEvent : UnityEvent<bool>
    {
        public void AddListener(Action call) => AddListener(_ => call());
        public void Invoke() => Invoke(true);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public readonly UnityEvent onClick = new UnityEvent();
        // A click, as the event system gives it: nothing on a hidden or locked button.
        public void Click()
        {
            if (gameObject.activeInHierarchy && interactable) onClick.Invoke();
        }
    }

    public class Image : Behaviour { }

    public class Slider : Selectable
    {
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float current = 1f;
        /// <summary>
        /// The setter neither clamps nor compares, so every set, even to the same value, calls the
        /// listeners; Unity's Slider clamps to its range and calls them only when the value
        /// changes.
        /// </summary>
        public float value { get => current; set { current = value; onValueChanged.Invoke(value); } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.scene };
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public bool pointerOverUI;   // set by the host
        public bool IsPointerOverGameObject() => pointerOverUI;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        /// <summary>
        /// Any name is stored, and SetFloat gives true; in Unity both calls give false for a name
        /// the mixer does not expose. Here GetFloat gives false until the name is first set, while
        /// Unity reads an exposed parameter from the start.
        /// </summary>
        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
