// Stand-in for the game engine's player loop (UnityEngine), not the engine: the build list,
// scene loading, frames, typed input and plain box physics, driven by example/ and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static float frameTime = 0.1f;
        public static string[] scenes = new string[0];
        // Fills a newly loaded scene with its objects, as the engine's scene loader does.
        public static Action<int> fill;
        public static bool quit;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static HashSet<string> held = new HashSet<string>(), last = new HashSet<string>();
        internal static int? pending;
        internal static Scene active;

        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            Physics.touching.Clear();
            held.Clear();
            last.Clear();
            scenes = new string[0];
            fill = null;
            quit = false;
            pending = null;
            active = default;
            Time.timeScale = 1;
        }

        // Loads a scene now: the active scene's objects go and the host fills the new one.
        public static void Load(int index)
        {
            objects.ForEach(Kill);
            objects.Clear();
            Physics.touching.Clear();
            active = new Scene { buildIndex = index, name = scenes.ElementAtOrDefault(index) ?? "" };
            fill?.Invoke(index);
        }

        // Runs one frame holding these keys ("a", "escape", "mouse0", ...). Components added since the
        // last frame wake at its start, so the host sets their fields first, as the scene loader does.
        public static void Frame(params string[] keys)
        {
            last = held;
            held = new HashSet<string>(keys);
            Time.deltaTime = frameTime * Time.timeScale;
            foreach (var c in Active<Component>().Where(c => !c.awoken))
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            foreach (var c in Active<Component>().Where(c => !c.started))
            {
                c.started = true;
                Send(c, "Start");
            }
            Physics.Step();
            Active<Component>().ForEach(c => Send(c, "Update"));
            Active<Component>().ForEach(c => Send(c, "LateUpdate"));
            foreach (var o in doomed)
            {
                Kill(o);
                objects.Remove(o as GameObject);
            }
            doomed.Clear();
            if (pending != null)
            {
                int index = pending.Value;
                pending = null;
                Load(index);
            }
        }

        // Sets a field by name, private [SerializeField] ones too, as the scene loader does.
        public static T Set<T>(this T component, string field, object value) where T : Component
        {
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
            return component;
        }

        internal static List<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

        // Messages are found by name, private or public, and go to active objects only.
        internal static void Send(Component c, string message, params object[] args)
        {
            var method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && c.gameObject.activeSelf)
            {
                method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
            }
        }

        static void Kill(Object o)
        {
            o.destroyed = true;
            (o as GameObject)?.components.ForEach(c => c.destroyed = true);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        Escape
    }

    // Keys are held by name ("e", "escape", "mouse0"); Down and Up come from the change since the last frame.
    public static class Input
    {
        public static Vector3 mousePosition;

        public static bool GetKey(string name) => Engine.held.Contains(name);

        public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLower());

        public static bool GetKeyDown(KeyCode key) => KeyDown(key.ToString().ToLower());

        public static bool GetKeyUp(string name) => !GetKey(name) && Engine.last.Contains(name);

        public static bool GetMouseButtonDown(int button) => KeyDown("mouse" + button);

        public static bool GetMouseButtonUp(int button) => GetKeyUp("mouse" + button);

        public static float GetAxis(string axis) => axis == "Horizontal" ? Axis("d", "a") : Axis("w", "s");

        static bool KeyDown(string name) => GetKey(name) && !Engine.last.Contains(name);

        static float Axis(string plus, string minus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Hits the nearest box on the mask's layers.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            foreach (var c in Engine.Active<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                float near = 0, far = maxDistance;
                Vector3 center = c.transform.position;
                for (int k = 0; k < 3; k++)
                {
                    float low = center[k] - c.size[k] / 2 - origin[k], high = low + c.size[k];
                    if (direction[k] == 0)
                    {
                        far = low > 0 || high < 0 ? -1 : far;
                        continue;
                    }
                    near = Math.Max(near, Math.Min(low / direction[k], high / direction[k]));
                    far = Math.Min(far, Math.Max(low / direction[k], high / direction[k]));
                }
                if (near <= far)
                {
                    maxDistance = near;
                    hit = new RaycastHit { collider = c, point = origin + direction * near };
                }
            }
            return hit.collider != null;
        }

        // Moves the rigidbodies, then tells both objects' scripts when two boxes start or stop overlapping.
        internal static void Step()
        {
            foreach (var body in Engine.Active<Rigidbody>().Where(b => b.constraints != RigidbodyConstraints.FreezeAll))
            {
                body.transform.position += body.velocity * Time.deltaTime;
            }
            var colliders = Engine.Active<Collider>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    bool now = Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y && Math.Abs(d.z) * 2 < a.size.z + b.size.z;
                    if (now == touching.Contains((a, b)))
                    {
                        continue;
                    }
                    string message = now ? "OnTriggerEnter" : "OnTriggerExit";
                    if (now)
                    {
                        touching.Add((a, b));
                    }
                    else
                    {
                        touching.Remove((a, b));
                    }
                    a.gameObject.components.ToList().ForEach(c => Engine.Send(c, message, b));
                    b.gameObject.components.ToList().ForEach(c => Engine.Send(c, message, a));
                }
            }
        }
    }

    public static class Physics2D
    {
        // Gives a Collider2D whose box holds the point.
        public static Collider2D OverlapPoint(Vector2 point) => Engine.Active<Collider2D>().FirstOrDefault(c =>
            Math.Abs(point.x - c.transform.position.x) * 2 <= c.size.x && Math.Abs(point.y - c.transform.position.y) * 2 <= c.size.y);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string streamingAssetsPath => "StreamingAssets";

        // Stands in for closing the player's window: says so and tells the host to end.
        public static void Quit()
        {
            Console.WriteLine("(the application would close here)");
            Engine.quit = true;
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

    // A load takes effect at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;

        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(Engine.scenes, sceneName));

        public static Scene GetActiveScene() => Engine.active;
    }
}
