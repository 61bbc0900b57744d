// Stand-in for the Unity engine, which cannot run here: only the members that src/ and example/ call,
// behaving as Unity does, and Player, a small frame loop in place of the Unity player's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, an object of a scene that was dropped compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Player.Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Player.Method(this, methodName).Invoke(this, null));
        public void StartCoroutine(IEnumerator routine) => Player.Resume(routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.Objects.Add(this);
        }

        /// <summary>
        /// Unlike Unity, activating or deactivating an object here calls no OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake on a new component of an active object at once; this stub calls
            // none, so only Start runs, on the next frame.
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Unity's SendMessage logs an error when no behaviour has the method; this stub does
        /// nothing then.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Player.Call(behaviour, methodName, value);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public class Sprite : Object { }
    public class Collider2D : Component { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForFixedUpdate { }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process, unlike Unity, which saves PlayerPrefs to
        /// disk between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out var value) && value is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var value) && value is float f ? f : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// Unity's float Range can return max; NextDouble is below 1, so here max is never reached.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>Reads the art of src/Resources, copied beside the program; a sprite is named after its file.</summary>
    public static class Resources
    {
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object, new() =>
            Files<T>(Path.GetDirectoryName(Path.Combine(root, path)), Path.GetFileName(path) + ".*").FirstOrDefault();
        public static T[] LoadAll<T>(string path) where T : Object, new() => Files<T>(Path.Combine(root, path), "*");

        static T[] Files<T>(string folder, string pattern) where T : Object, new() => !Directory.Exists(folder) ? new T[0] :
            Directory.GetFiles(folder, pattern).Order().Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Quit and OpenURL are recorded, not carried out.</summary>
    public static class Application
    {
        public static bool QuitCalled;
        public static string OpenedURL;

        public static void Quit() => QuitCalled = true;
        public static void OpenURL(string url) => Console.WriteLine("Opening " + (OpenedURL = url));
    }

    /// <summary>
    /// Not Unity API: the scenes by build index, the current scene's objects and the frame loop. A frame
    /// is 0.02 s: Start once on each active behaviour, then Update, then the coroutines whose wait is over.
    /// As in Unity, what a script throws is logged and the game goes on.
    /// </summary>
    public static class Player
    {
        const float FrameTime = 0.02f;
        public static Action[] Scenes;
        public static int Scene, Frame;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<(IEnumerator routine, int frame)> waiting = new List<(IEnumerator, int)>();

        /// <summary>
        /// Unity's LoadScene finishes loading on the next frame; this stub swaps the scene at once,
        /// calling OnDestroy and building the new objects inside the call.
        /// </summary>
        internal static void Load(int index)
        {
            foreach (var o in Objects)
            {
                o.destroyed = true;
                o.components.ForEach(c => { c.destroyed = true; Call(c, "OnDestroy"); });
            }
            Objects.Clear();
            waiting.Clear();
            Scene = index;
            Scenes[index]();
        }

        public static void RunFrame()
        {
            var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var behaviour in behaviours.Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours)
            {
                Call(behaviour, "Update");
            }
            var due = waiting.Where(w => w.frame <= Frame).ToList();
            waiting.RemoveAll(due.Contains);
            due.ForEach(w => Resume(w.routine));
            Frame++;
        }

        internal static void Resume(IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                {
                    int frames = routine.Current is WaitForSeconds wait ? (int)Math.Round(wait.seconds / FrameTime) : 1;
                    waiting.Add((routine, Frame + frames));
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message);
            }
        }

        internal static MethodInfo Method(object target, string name) =>
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        internal static void Call(object target, string name, object value = null)
        {
            var method = Method(target, name);
            try
            {
                method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Drops the current scene's objects and builds the scene with that build index.</summary>
        public static void LoadScene(int sceneBuildIndex) => Player.Load(sceneBuildIndex);
    }
}
