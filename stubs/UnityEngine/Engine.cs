// Stand-in for the Unity player's loop and the engine services the scripts call. The host drives
// it: Open a scene, add its objects, Boot, then Frame on a clock that it advances.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Component> components = new List<Component>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();

        /// <summary>Seconds of engine time since the run began.</summary>
        internal static float time { get; private set; }

        /// <summary>Drops the scene that was open, its objects and coroutines, and opens an empty one.</summary>
        public static void Open(string scene)
        {
            components.Clear();
            routines.Clear();
            SceneManager.active = scene;
            SceneManager.requested = null;
        }

        /// <summary>Awake on every component of the scene, then Start (run as a coroutine where it yields).</summary>
        public static void Boot()
        {
            MonoBehaviour[] scene = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour b in scene) Send(b, "Awake");
            foreach (MonoBehaviour b in scene)
            {
                if (Send(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
            }
        }

        /// <summary>One frame: the clock moves on, Update on each active component, then the coroutines that may go on.</summary>
        public static void Frame(float deltaTime)
        {
            time += deltaTime;
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (b.enabled && b.gameObject.activeSelf) Send(b, "Update");
            }
            foreach (Coroutine routine in routines.ToArray())
            {
                if (routine.Ready()) routine.Step();
            }
            routines.RemoveAll(r => r.done);
        }

        internal static Coroutine Run(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        /// <summary>The method of that name without parameters, whatever its visibility, most derived first.</summary>
        internal static MethodInfo Method(Type type, string name)
        {
            const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (; type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, any, null, Type.EmptyTypes, null);
                if (method != null) return method;
            }
            return null;
        }

        private static object Send(MonoBehaviour target, string message) => Method(target.GetType(), message)?.Invoke(target, null);
    }

    /// <summary>A running routine; it waits on what it yields last.</summary>
    public sealed class Coroutine
    {
        private readonly IEnumerator routine;
        private object waitingOn;
        private float until;
        internal bool done;

        internal Coroutine(IEnumerator routine) => this.routine = routine;

        internal bool Ready()
        {
            switch (waitingOn)
            {
                case WaitForSeconds _: return Engine.time >= until;
                case Coroutine other: return other.done;
                case WWW www: return www.isDone;
                default: return !done;
            }
        }

        internal void Step()
        {
            done = !routine.MoveNext();
            waitingOn = done ? null : routine.Current;
            if (waitingOn is WaitForSeconds wait) until = Engine.time + wait.seconds;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>A real HTTP GET. The stand-in ends the request before the constructor returns, so a
    /// coroutine that yields on it goes on at the next frame.</summary>
    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public WWW(string url)
        {
            try
            {
                text = client.GetStringAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            isDone = true;
        }

        public bool isDone { get; }
        public string error { get; }
        public string text { get; } = "";

        public void Dispose()
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void SetInt(string key, int value) => values[key] = value;
    }

    /// <summary>Loads text assets from the Resources folder shipped beside the game's assembly.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } as T : null;
        }
    }

    public enum AndroidActivityIndicatorStyle
    {
        Small
    }

    /// <summary>Stands for the device's busy spinner, which this host has none of: it does nothing.</summary>
    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
        {
        }

        public static void StartActivityIndicator()
        {
        }

        public static void StopActivityIndicator()
        {
        }
    }
}
