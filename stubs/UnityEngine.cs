// A plain stand-in for the Unity engine: not the engine, only the members that src/, example/ and
// the tests call, and the engine's mechanics that the scripts rest on: the objects of the loaded
// level, Start before a script's first Update, Update each frame, and a level load carried out at
// the end of the frame with fresh objects.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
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

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public class Transform
    {
        public Vector3 position { get; set; }
    }

    public class Renderer
    {
        public bool enabled = true;
    }

    public class Component
    {
        public Transform transform { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject
    {
        public string name;

        public Transform transform = new Transform();

        /// <summary>
        /// Null unless the level gives the object one.
        /// </summary>
        public Renderer renderer;

        public GameObject(string name)
        {
            this.name = name;
            Application.objects.Add(this);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T script = new T();
            script.transform = transform;
            Application.scripts.Add(script);
            return script;
        }

        public static GameObject Find(string name)
        {
            return Application.objects.Find(o => o.name == name);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// There is no input device here: every axis reads 0.
    /// </summary>
    public static class Input
    {
        public static float GetAxis(string axisName)
        {
            return 0;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Seconds since the run started, read at the start of the frame.
        /// </summary>
        public static float time { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// What each level holds: the host registers a builder that creates its objects.
        /// </summary>
        public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();

        internal static List<GameObject> objects = new List<GameObject>();

        internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();

        private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        private static string pendingLevel;

        public static void LoadLevel(string name)
        {
            pendingLevel = name;
        }

        /// <summary>
        /// Loads the level, then runs frames until one ends with no level load pending and
        /// running() false.
        /// </summary>
        public static void Run(string level, Func<bool> running)
        {
            Stopwatch clock = Stopwatch.StartNew();
            pendingLevel = level;
            while (pendingLevel != null)
            {
                objects = new List<GameObject>();
                scripts = new List<MonoBehaviour>();
                started.Clear();
                string name = pendingLevel;
                pendingLevel = null;
                levels[name]();
                do
                {
                    Time.time = (float)clock.Elapsed.TotalSeconds;
                    foreach (MonoBehaviour script in scripts.ToArray())
                        if (started.Add(script)) Send(script, "Start");
                    foreach (MonoBehaviour script in scripts.ToArray()) Send(script, "Update");
                } while (pendingLevel == null && running());
            }
        }

        private static void Send(MonoBehaviour script, string message)
        {
            MethodInfo method = script.GetType().GetMethod(message, Type.EmptyTypes);
            if (method != null) method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
