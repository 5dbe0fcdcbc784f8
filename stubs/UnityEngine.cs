// Stand-in for the Unity engine (UnityEngine), which is not rebuilt: only the members that the
// game's scripts call, and a plain frame loop (Engine) through which the host runs their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>The first component of type T on an active object of the loaded scenes.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Objects)
                if (go.activeInHierarchy)
                    foreach (Component component in go.components)
                        if (component is T found)
                            return found;
            return null;
        }

        public static void Destroy(GameObject gameObject)
        {
            // Here the object and its children leave the scene at once, after OnDisable; Unity
            // puts off the destruction until after the current Update loop and also accepts any
            // Object, not only a GameObject.
            Engine.Destroy(gameObject);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.keepOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool alive = true, keepOnLoad;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf)
                return;
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive != activeInHierarchy)
                Engine.Switch(this, value);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
                Engine.Enable(behaviour);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position { get; set; }
        public int childCount => children.Count;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        /// <summary>Calls the named method of this script after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            StartCoroutine(CallLater(GetType().GetMethod(methodName, Engine.AnyInstance), time));
        }

        private IEnumerator CallLater(MethodInfo method, float time)
        {
            yield return new WaitForSeconds(time);
            method.Invoke(this, null);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The frame loop that the host drives, one fixed frame at a time: the pending scene load, then
    /// Start before a script's first Update, Update, and the coroutines that are due.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 32;
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static bool loading;
        private static List<Coroutine> coroutines = new List<Coroutine>();
        private static double now;
        private static int frame;

        /// <summary>Every object of the loaded scenes, in the order they were made.</summary>
        public static List<GameObject> Objects = new List<GameObject>();

        public static void Frame()
        {
            frame++;
            // Each frame counts as a fixed 1/32 second times timeScale, unlike Unity, whose
            // deltaTime is the measured length of the last frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;
            SceneManagement.SceneManager.LoadPending();
            foreach (MonoBehaviour behaviour in Running())
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            foreach (MonoBehaviour behaviour in Running())
                if (behaviour.started)
                    Send(behaviour, "Update");
            foreach (Coroutine coroutine in coroutines.ToList())
                if (!coroutine.owner.gameObject.alive)
                    coroutines.Remove(coroutine);
                else if (coroutine.frame < frame && coroutine.resumeAt <= now)
                    Step(coroutine);
        }

        /// <summary>The awake scripts of the active objects.</summary>
        internal static List<MonoBehaviour> Running()
        {
            return Objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(behaviour => behaviour.awake).ToList();
        }

        /// <summary>Sends a message to a script if it has a method of that name, as Unity does.</summary>
        internal static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, AnyInstance);
            if (method != null)
                Call(() => method.Invoke(behaviour, null));
        }

        /// <summary>Runs a script's code; an exception is logged and play goes on, as in Unity.</summary>
        internal static bool Call(Func<bool> code)
        {
            try
            {
                return code();
            }
            catch (Exception exception)
            {
                exception = (exception as TargetInvocationException)?.InnerException ?? exception;
                Debug.Log(exception.GetType().Name + ": " + exception.Message);
                return false;
            }
        }

        internal static void Call(Action code)
        {
            Call(() => { code(); return true; });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time.</summary>
        private static void Step(Coroutine coroutine)
        {
            coroutine.frame = frame;
            if (!Call(coroutine.routine.MoveNext))
                coroutines.Remove(coroutine);
            else
                coroutine.resumeAt = now + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0);
        }

        /// <summary>Awake once, then OnEnable; held back while a scene is being built.</summary>
        internal static void Enable(MonoBehaviour behaviour)
        {
            if (loading)
                return;
            if (!behaviour.awake)
            {
                behaviour.awake = true;
                Send(behaviour, "Awake");
            }
            Send(behaviour, "OnEnable");
        }

        /// <summary>Enables or disables the scripts of an object and of its active children.</summary>
        internal static void Switch(GameObject gameObject, bool active)
        {
            foreach (MonoBehaviour behaviour in Tree(gameObject).ToList())
                if (active)
                    Enable(behaviour);
                else if (behaviour.awake)
                    Send(behaviour, "OnDisable");
        }

        private static IEnumerable<MonoBehaviour> Tree(GameObject gameObject)
        {
            return gameObject.components.OfType<MonoBehaviour>().Concat(gameObject.transform.children
                .Where(child => child.gameObject.activeSelf).SelectMany(child => Tree(child.gameObject)));
        }

        internal static void Destroy(GameObject gameObject)
        {
            if (gameObject.activeInHierarchy)
                Switch(gameObject, false);
            gameObject.transform.parent = null;
            Remove(gameObject);
        }

        private static void Remove(GameObject gameObject)
        {
            gameObject.alive = false;
            Objects.Remove(gameObject);
            gameObject.transform.children.ForEach(child => Remove(child.gameObject));
        }
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Color(float r, float g, float b, float a);

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>A whole number from min to max, max excluded.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Set by the host; reachable unless it says otherwise.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url)
        {
            // The address is only logged; nothing is opened, unlike Unity.
            Debug.Log("Opening " + url);
        }

        /// <summary>Sends OnApplicationQuit to every active script.</summary>
        public static void Quit()
        {
            // Only the message is sent, to the awake scripts of active objects, and the program
            // goes on running, unlike Unity, which closes the player.
            foreach (MonoBehaviour behaviour in Engine.Running())
                Engine.Send(behaviour, "OnApplicationQuit");
        }
    }

    /// <summary>Values kept in PlayerPrefs.json in the folder that the host sets.</summary>
    public static class PlayerPrefs
    {
        public static string Folder;
        private static Dictionary<string, string> values;

        private static string StoreFile => Path.Combine(Folder, "PlayerPrefs.json");

        private static Dictionary<string, string> Values => values ??= File.Exists(StoreFile)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(StoreFile))
            : new Dictionary<string, string>();

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out string value) ? int.Parse(value) : 0;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // The file is rewritten on every set, while Unity writes prefs to disk only on Save or
            // when the application quits.
            Save();
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void Save()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(StoreFile, JsonSerializer.Serialize(Values));
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Public fields and public properties are written and private fields are skipped even with
        /// SerializeField, whereas Unity's JsonUtility writes public and SerializeField fields and
        /// no properties.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public class AudioSource : Component
    {
        public void Play()
        {
            // The sound is only logged, never played, unlike Unity.
            Debug.Log("Sound: " + name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("Sound: " + name + " plays " + clip.name);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
