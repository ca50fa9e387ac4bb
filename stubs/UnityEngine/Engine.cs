// A plain stand-in for the Unity engine, not Unity's code: the frame loop, time, input and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        internal static double time;
        internal static int frame;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // Runs frames of 0.02 s until that many seconds have passed, at least one frame
        public static void Run(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / 0.02f)); i > 0; i--)
            {
                frame++;
                // Every frame advances a fixed 0.02 s times timeScale, where Unity's deltaTime is
                // the measured length of the last frame.
                time += Time.deltaTime;
                foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
                Send("FixedUpdate");
                Triggers();
                Collider2D clicked = Input.GetMouseButtonDown(0) ? Physics2D.Raycast(Input.mousePosition, Vector2.zero).collider : null;
                if (clicked != null)
                {
                    Send(clicked.gameObject, "OnMouseDown");
                }
                Send("Update");
                foreach (Coroutine coroutine in coroutines.ToArray())
                {
                    if (!Alive(coroutine.owner))
                    {
                        coroutines.Remove(coroutine);
                    }
                    else if (coroutines.Contains(coroutine) && coroutine.Due())
                    {
                        coroutine.Step();
                    }
                }
                Input.EndFrame();
            }
        }

        static bool Alive(MonoBehaviour behaviour) => behaviour.enabledNow && !behaviour.Dead && behaviour.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Behaviours() =>
            objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(Alive).ToList();

        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
            {
                if (Alive(behaviour))
                {
                    behaviour.Send(message);
                }
            }
        }

        static void Send(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
            {
                if (Alive(behaviour))
                {
                    behaviour.Send(message, args);
                }
            }
        }

        // OnTriggerEnter2D and OnTriggerExit2D to both colliders when they begin or stop overlapping
        static void Triggers()
        {
            List<Collider2D> colliders = Physics2D.Active().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Any two overlapping colliders raise trigger messages here, with no check for
                    // isTrigger or a Rigidbody2D, which Unity requires before sending
                    // OnTriggerEnter2D.
                    if (colliders[i].Overlaps(colliders[j].transform.position, colliders[j].Size))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Except(touching).ToList())
            {
                Send(a.gameObject, "OnTriggerEnter2D", b);
                Send(b.gameObject, "OnTriggerEnter2D", a);
            }
            foreach ((Collider2D a, Collider2D b) in touching.Except(now).ToList())
            {
                Send(a.gameObject, "OnTriggerExit2D", b);
                Send(b.gameObject, "OnTriggerExit2D", a);
            }
            touching = now;
        }

        // Awake once when a behaviour's object is first active, OnEnable each time it becomes active;
        // a behaviour whose object goes inactive loses its coroutines
        internal static void Wake()
        {
            if (building)
            {
                return;
            }
            foreach (GameObject gameObject in objects.ToList())
            {
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!gameObject.activeInHierarchy)
                    {
                        behaviour.enabledNow = false;
                        coroutines.RemoveAll(c => ReferenceEquals(c.owner, behaviour));
                    }
                    else if (!behaviour.enabledNow)
                    {
                        behaviour.enabledNow = true;
                        if (!behaviour.awoken)
                        {
                            behaviour.awoken = true;
                            behaviour.Send("Awake");
                        }
                        if (Alive(behaviour))
                        {
                            behaviour.Send("OnEnable");
                        }
                    }
                }
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime => 0.02f * timeScale;
        public static float fixedDeltaTime => 0.02f;
    }

    /// <summary>
    /// Only E exists here, unlike Unity's full KeyCode set.
    /// </summary>
    public enum KeyCode { E }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool clicked;

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// The axis returns the set value at once, while Unity smooths keyboard axes such as
        /// Horizontal toward their target over several frames.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && clicked;

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        // A key press or a click lasts for the next frame only
        public static void PressKey(KeyCode key) => keys.Add(key);

        public static void Click(Vector3 position)
        {
            mousePosition = position;
            clicked = true;
        }

        internal static void EndFrame()
        {
            keys.Clear();
            clicked = false;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static string persistentDataPath =>
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "CyberSecurityGame")).FullName;

        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class JsonUtility
    {
        /// <summary>
        /// With IncludeFields, System.Text.Json writes public fields and public properties. Unity's
        /// JsonUtility writes public and serialized fields but no properties.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }
}
