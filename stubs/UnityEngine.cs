// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members that the
// game scripts and the example call. Scenes, frames and coroutines are run by Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>The components of that type on the scene's active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Added(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (activeInHierarchy)
            {
                // Components of an object that was inactive until now wake on activation.
                foreach (MonoBehaviour behaviour in transform.GetComponentsInChildren<MonoBehaviour>())
                {
                    Engine.Added(behaviour);
                }
            }
        }

        /// <summary>The first active object of the scene with that name, or null.</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>Active components of this object, then of its children depth first, in order.</summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform node, List<T> found) where T : class
        {
            if (!node.gameObject.activeInHierarchy)
            {
                return;
            }
            found.AddRange(node.gameObject.components.OfType<T>());
            foreach (Transform child in node.children)
            {
                Collect(child, found);
            }
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>World position; a parent does not move its children.</summary>
        public Vector3 position;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutine.Step();
            if (!coroutine.finished)
            {
                Engine.coroutines.Add(coroutine);
            }
            return coroutine;
        }

        internal void Call(string method)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (info == null)
            {
                return;
            }
            try
            {
                info.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
        }
    }

    public class Coroutine
    {
        readonly IEnumerator routine;
        internal bool finished;
        object waitingFor;
        double resumeAt;
        int resumeFrame;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        internal bool Ready
        {
            get
            {
                if (waitingFor is AsyncOperation operation)
                {
                    return operation.isDone;
                }
                return Engine.frame >= resumeFrame && Engine.time >= resumeAt - 1e-6;
            }
        }

        internal void Step()
        {
            try
            {
                finished = !routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                finished = true;
            }
            if (finished)
            {
                return;
            }
            waitingFor = routine.Current;
            resumeFrame = Engine.frame + 1;
            resumeAt = waitingFor is WaitForSeconds wait ? Engine.time + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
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

        /// <summary>Equal within 1e-5 of each other, as Unity compares them.</summary>
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return dx * dx + dy * dy + dz * dz < 1e-10f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 v && this == v;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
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
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float PingPong(float t, float length)
        {
            // For a negative t the remainder, and so the result, is negative here, unlike Unity,
            // which first wraps t into the range 0 to 2 × length.
            float phase = t % (2 * length);
            return phase <= length ? phase : 2 * length - phase;
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameSeconds; } }
        public static float time { get { return (float)Engine.time; } }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>An int from min to max, max excluded.</summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Written to standard error, where Unity writes to its console and log.
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    /// <summary>The device: Quit ends the host's loop, OpenURL prints the address.</summary>
    public static class Application
    {
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static AsyncOperation LoadLevelAsync(string sceneName)
        {
            return Engine.RequestLoad(sceneName);
        }
    }

    /// <summary>Keys kept in memory, read from PLAYERPREFS_FILE at first use and written there on Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(Path.GetTempPath(), "playerprefs.json"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out string value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            // A value stored by SetString is parsed as a number here and throws if it isn't one,
            // whereas Unity keeps floats and strings apart and returns the default.
            return Values.TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void Save()
        {
            // Unity also writes the keys when the application quits; here nothing reaches the file
            // unless Save is called.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    /// <summary>Blank placeholder art carrying its name.</summary>
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>There is no sound device: the clip set is all that is kept.</summary>
        public void Play()
        {
        }
    }

    public static class AudioListener
    {
        /// <summary>
        /// Starts at 0 in this stub, while Unity's starts at 1.
        /// </summary>
        public static float volume;
    }

    public static class Resources
    {
        /// <summary>Missing art: a blank placeholder named after the asset.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            // Never null here, whereas Unity returns null for a path with no asset.
            return new T { name = Path.GetFileName(path) };
        }
    }
}
