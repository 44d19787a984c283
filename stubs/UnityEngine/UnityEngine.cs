// A stand-in for the Unity engine, not Unity itself: only the UnityEngine members that the scripts,
// the host and the tests call, and Player, which steps frames, advances the clock and reports what
// a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The player loop: holds the scene, runs frames of 20 ms and reports each change with the clock.
    /// </summary>
    public static class Player
    {
        public static Action<string> report;
        public static bool quit;
        internal static int? pending;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static Dictionary<IEnumerator, int> routines = new Dictionary<IEnumerator, int>();
        static Action[] levels;
        static int now;

        /// <summary>
        /// Registers the builders of levels 0, 1, ..., sets the clock to 0 and loads level 0.
        /// </summary>
        public static void Start(params Action[] levelBuilders)
        {
            levels = levelBuilders;
            now = 0;
            quit = false;
            pending = null;
            Load(0);
        }

        static void Load(int level)
        {
            objects.Clear();
            routines.Clear();
            var shown = report;
            report = null; // a scene being built shows nothing yet
            levels[level]();
            report = shown;
            Report("level " + level + " loaded");
        }

        /// <summary>
        /// One frame, with the button released at tap and the key held, if given.
        /// </summary>
        public static void Frame(Vector3? tap = null, KeyCode key = KeyCode.None)
        {
            if (quit)
                return;
            Input.tapped = tap != null;
            Input.mousePosition = tap ?? Input.mousePosition;
            Input.key = key;
            var scripts = Active<MonoBehaviour>().ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (var script in scripts)
                script.Call("Update");
            foreach (var routine in routines.Where(r => r.Value <= now).Select(r => r.Key).ToList())
                Run(routine);
            if (pending is int level)
            {
                pending = null;
                Load(level);
            }
            now += 20;
        }

        /// <summary>
        /// Frames until that many seconds have passed, or the player quits.
        /// </summary>
        public static void Wait(float seconds)
        {
            for (int end = now + (int)(seconds * 1000); now < end && !quit;)
                Frame();
        }

        /// <summary>
        /// The components of type T on objects that are active, with all their parents.
        /// </summary>
        internal static IEnumerable<T> Active<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();
        }

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines[routine] = now + (int)(((WaitForSeconds)routine.Current).seconds * 1000);
            else
                routines.Remove(routine);
        }

        internal static void Report(string text)
        {
            report?.Invoke($"{now / 1000.0:0.00} {text}");
        }
    }

    public static class Application
    {
        public static void LoadLevel(int index)
        {
            Player.pending = index;
        }

        public static void Quit()
        {
            Player.quit = true;
            Player.Report("quit");
        }
    }

    public static class Input
    {
        internal static bool tapped;
        internal static KeyCode key;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonUp(int button)
        {
            return tapped && button == 0;
        }

        public static bool GetKey(KeyCode code)
        {
            return code == key;
        }
    }

    public enum KeyCode
    {
        None, Escape
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float this[int index] => index == 0 ? x : index == 1 ? y : z;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class GameObject
    {
        public string name;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();

        public static GameObject Find(string name)
        {
            return Player.objects.Find(o => o.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (value != active)
                Player.Report(name + (value ? " shown" : " hidden"));
            active = value;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        readonly Dictionary<IEnumerator, string> coroutines = new Dictionary<IEnumerator, string>();

        internal object Call(string method)
        {
            return GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        public void StartCoroutine(string methodName)
        {
            var routine = (IEnumerator)Call(methodName);
            coroutines[routine] = methodName;
            Player.Run(routine);
        }

        /// <summary>
        /// Stops each coroutine of this script that StartCoroutine started under that name.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            foreach (var routine in coroutines.Where(c => c.Value == methodName).Select(c => c.Key).ToList())
            {
                coroutines.Remove(routine);
                Player.routines.Remove(routine);
            }
        }
    }

    /// <summary>
    /// Plays no frames: it reports each animation played.
    /// </summary>
    public class Animation : Component
    {
        public void Play(string animation)
        {
            Player.Report(name + " plays " + animation);
        }

        public void Stop()
        {
        }

        public void Stop(string animation)
        {
        }
    }

    public class AudioClip
    {
        public string name;
    }

    /// <summary>
    /// Makes no sound: it reports each play, stop and volume change.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        float level = 1;

        public float volume
        {
            get { return level; }
            set
            {
                level = value;
                Player.Report("sound " + name + " volume " + value);
            }
        }

        public void Play()
        {
            Player.Report("sound " + name + " plays" + (clip == null ? "" : " " + clip.name));
        }

        public void Stop()
        {
            Player.Report("sound " + name + " stops");
        }
    }

    /// <summary>
    /// An orthographic view along +z from the camera's position, one world unit a pixel.
    /// </summary>
    public class Camera : Component
    {
        public Ray ScreenPointToRay(Vector3 position)
        {
            var eye = transform.position;
            return new Ray(new Vector3(eye.x + position.x, eye.y + position.y, eye.z), new Vector3(0, 0, 1));
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// An axis-aligned box of that size, centred on its object's position.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the nearest enabled box collider of an active object that the ray passes through.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (var box in Player.Active<BoxCollider>().Where(b => b.enabled))
            {
                float near = 0, far = nearest;
                for (int axis = 0; axis < 3; axis++)
                {
                    float from = ray.origin[axis] - box.transform.position[axis], step = ray.direction[axis], half = box.size[axis] / 2;
                    if (step == 0)
                    {
                        if (Math.Abs(from) > half)
                            far = -1;
                        continue;
                    }
                    float enter = (-half - from) / step, leave = (half - from) / step;
                    near = Math.Max(near, Math.Min(enter, leave));
                    far = Math.Min(far, Math.Max(enter, leave));
                }
                if (near <= far)
                {
                    nearest = near;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
