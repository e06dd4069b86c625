// Stand-in for the Unity engine (namespace UnityEngine): only the members that the scripts in src/
// call, plus Host, the few calls by which a host (example/, the tests) plays Unity's part. It runs
// no renderer, physics or sound; it prints what would be heard or opened.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Host.Objects.Add(this);
        }

        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is Behaviour behaviour && activeInHierarchy) behaviour.Send("OnEnable");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) HierarchyChanged(value);
        }

        void HierarchyChanged(bool active)
        {
            foreach (var behaviour in GetComponents<Behaviour>())
                if (behaviour.enabled) behaviour.Send(active ? "OnEnable" : "OnDisable");
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf) child.gameObject.HierarchyChanged(active);
        }

        /// <summary>Calls the named method on every behaviour of this object that has it.</summary>
        public void SendMessage(string methodName)
        {
            foreach (var behaviour in GetComponents<Behaviour>()) behaviour.Send(methodName);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public struct Vector3
    {
        public float x, y, z;
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        /// <summary>Adds each turn to its axis' angle, which is right for turns about one axis.</summary>
        public Vector3 eulerAngles;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
        public int childCount => children.Count;
        public IEnumerator GetEnumerator() => children.GetEnumerator();

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles.x = (eulerAngles.x + xAngle) % 360;
            eulerAngles.y = (eulerAngles.y + yAngle) % 360;
            eulerAngles.z = (eulerAngles.z + zAngle) % 360;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                if (gameObject.activeInHierarchy) Send(value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;

        /// <summary>Calls a message such as Start or Update, private or public, where the script has it.</summary>
        internal void Send(string methodName)
        {
            var method = GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Host.Step(routine);

        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Send(methodName);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Console.WriteLine("sound: " + gameObject.name + (AudioListener.pause ? " (muted)" : ""));
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>Keeps its ints in a small file in the working folder, so that the next start sees them.</summary>
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Read().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static KeyCode? keyDown;
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        internal static float time;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => Host.levelToLoad = index;
        public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);

        public static void Quit()
        {
            Console.WriteLine("quit");
            Host.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
    }

    /// <summary>
    /// Not Unity's: what a host calls to play the engine's part. It runs frames, presses keys and
    /// swaps scenes, and says what the scripts asked of it: a scene to load, or to quit.
    /// </summary>
    public static class Host
    {
        /// <summary>Every GameObject of the loaded scene, in the order they were made.</summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static int? levelToLoad;
        public static bool quit;
        static readonly List<(IEnumerator routine, float resumeAt)> routines = new List<(IEnumerator, float)>();

        /// <summary>The key is down during the next frame only.</summary>
        public static void PressKey(KeyCode key) => Input.keyDown = key;

        /// <summary>Runs a routine to its next yield, and keeps it until its wait has passed.</summary>
        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        /// <summary>Start where due, then Update, for each enabled behaviour on an active object; then the routines.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = Objects.SelectMany(o => o.GetComponents<Behaviour>()).ToArray();
            foreach (var behaviour in behaviours.Where(b => b.isActiveAndEnabled && !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.isActiveAndEnabled && b.started)) behaviour.Send("Update");
            foreach (var entry in routines.ToArray().Where(r => r.resumeAt <= Time.time))
            {
                routines.Remove(entry);
                Step(entry.routine);
            }
            Input.keyDown = null;
        }

        /// <summary>Ends the loaded scene, disabling its objects as Unity does, so that a new one can be built.</summary>
        public static void Unload(int nextLevel)
        {
            foreach (var root in Objects.Where(o => o.transform.parent == null).ToArray()) root.SetActive(false);
            Objects.Clear();
            routines.Clear();
            levelToLoad = null;
            Application.loadedLevel = nextLevel;
        }
    }
}
