// Stand-in for the Unity engine (UnityEngine), a host that is not rebuilt here: the members the game's
// scripts call, plus PlayerLoop, through which a host lays out a scene and runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>Components of active objects only, in an array of the type asked.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (GameObject gameObject in PlayerLoop.scene)
            {
                if (gameObject.activeSelf)
                {
                    found.AddRange(gameObject.components.FindAll(type.IsInstanceOfType));
                }
            }
            System.Array result = System.Array.CreateInstance(type, found.Count);
            ((ICollection)found).CopyTo(result, 0);
            return (Object[])result;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string name;

        public bool activeSelf { get; private set; } = true;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.scene.Add(this);
        }

        /// <summary>
        /// Only the flag changes here. Unlike Unity, activating an object never runs Awake for
        /// components added while it was inactive, and no OnEnable or OnDisable is sent.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>Awake runs at once when the object is active.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf)
            {
                PlayerLoop.Send(component, "Awake");
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(component => component is T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public AudioSource audio => gameObject.GetComponent<AudioSource>();
    }

    /// <summary>No parenting, so the local position is the position.</summary>
    public sealed class Transform : Component
    {
        public Vector3 position;

        public Vector3 localPosition { get => position; set => position = value; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>Runs the routine at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutine.Step();
            // Coroutines live in one shared list, apart from their behaviour. Unlike Unity,
            // deactivating the object does not stop them; only UnloadScene drops them.
            PlayerLoop.coroutines.Add(coroutine);
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, PlayerLoop.Any, null, Type.EmptyTypes, null);
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }
    }

    public sealed class Coroutine
    {
        private readonly IEnumerator routine;

        private object waitingFor;

        private float resumeAt;

        private int steppedInFrame;

        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        /// <summary>Never twice in a frame; a yielded coroutine once it has ended, else once its time has come
        /// (at once for null).</summary>
        internal bool Due => !done && steppedInFrame < PlayerLoop.frame
            && (waitingFor is Coroutine inner ? inner.done : Time.time >= resumeAt);

        internal void Step()
        {
            steppedInFrame = PlayerLoop.frame;
            done = true;
            PlayerLoop.Guard(() => done = !routine.MoveNext());
            waitingFor = done ? null : routine.Current;
            resumeAt = waitingFor is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>The engine's part that a host calls: one frame at a time, and the unloading of a scene.</summary>
    public static class PlayerLoop
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> scene = new List<GameObject>();

        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal static int frame;

        /// <summary>Start for behaviours not yet started, Update on active behaviours, then due coroutines.</summary>
        public static void RunFrame()
        {
            frame++;
            // Time moves by exactly one fixed step per frame, so frame 60 is at time 1.
            Time.time = frame * Time.deltaTime;
            MonoBehaviour[] behaviours = (MonoBehaviour[])Object.FindObjectsOfType(typeof(MonoBehaviour));
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.Due)
                {
                    coroutine.Step();
                }
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
        }

        /// <summary>Drops every object and its coroutines, as loading the next scene does.</summary>
        public static void UnloadScene()
        {
            scene.Clear();
            coroutines.Clear();
            Gizmos.drawings.Clear();
        }

        internal static void Send(Component component, string message)
        {
            MethodInfo method = component.GetType().GetMethod(message, Any, null, Type.EmptyTypes, null);
            if (method != null)
            {
                Guard(() => method.Invoke(component, null));
            }
        }

        /// <summary>As the engine does, an exception is printed and the loop goes on.</summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e is TargetInvocationException ? e.InnerException : e);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        /// <summary>
        /// This is fixed at 1/60 s, unlike Unity, where it is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;

        public Vector2 position;

        public Vector2 deltaPosition;

        public float deltaTime;
    }

    /// <summary>The device's part: the host sets the touches for the frames to come.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;
    }

    public static class Screen
    {
        /// <summary>
        /// This is a fixed 960, unlike Unity, which reports the real screen height.
        /// </summary>
        public static int height = 960;
    }

    /// <summary>Kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static bool HasKey(string key)
        {
            return ints.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }

        public static float Max(float a, float b)
        {
            return a > b ? a : b;
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0, 1);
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
        public float x;

        public float y;

        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt(Dot(a - b, a - b));
        }

        public override string ToString()
        {
            return $"({x:F1}, {y:F1}, {z:F1})";
        }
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

        public static Color red => new Color(1, 0, 0, 1);

        public static Color green => new Color(0, 1, 0, 1);
    }

    public struct Ray
    {
        public Vector3 origin;

        public Vector3 direction;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioSource : Component
    {
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public class Camera : Component
    {
        /// <summary>The scene's first camera.</summary>
        public static Camera main => (Camera)FindObjectOfType(typeof(Camera));

        /// <summary>Straight ahead from the screen point; there is no projection to apply.</summary>
        public Ray ScreenPointToRay(Vector2 position)
        {
            return new Ray { origin = new Vector3(position.x, position.y, transform.position.z), direction = new Vector3(0, 0, 1) };
        }
    }

    /// <summary>There is no scene view: each drawing is recorded for the host to read.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static readonly List<(string icon, Vector3 from, Vector3 to, Color color)> drawings =
            new List<(string icon, Vector3 from, Vector3 to, Color color)>();

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            drawings.Add((null, from, to, color));
        }

        public static void DrawIcon(Vector3 center, string name)
        {
            drawings.Add((name, center, center, color));
        }
    }

    public static class Physics
    {
        /// <summary>True when the segment passes through a SphereCollider of an active object.</summary>
        public static bool Linecast(Vector3 start, Vector3 end)
        {
            Vector3 segment = end - start;
            float lengthSquared = Vector3.Dot(segment, segment);
            foreach (SphereCollider sphere in Object.FindObjectsOfType(typeof(SphereCollider)))
            {
                Vector3 centre = sphere.transform.position;
                float t = lengthSquared == 0 ? 0 : Mathf.Clamp(Vector3.Dot(centre - start, segment) / lengthSquared, 0, 1);
                if (Vector3.Distance(start + segment * t, centre) <= sphere.radius)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenuAttribute : Attribute
    {
        public ContextMenuAttribute(string itemName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
