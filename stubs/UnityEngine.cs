// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement and the
// imported UnityEngine.Advertisements): only the members the game's scripts, iTween and the example
// call. Objects and components get Awake when their object is first active, OnEnable/OnDisable on
// SetActive, Start before their first Update; coroutines, Invoke and frames run on simulated time,
// one frame for each EngineHost.RunFrame call the host makes. PlayerPrefs are kept in a file beside
// the running program. Nothing is drawn and no sound is heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool isDestroyed;

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.isDestroyed;
        }

        // Scenes are never unloaded here, so every object already survives a scene load.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static void Destroy(Object obj)
        {
            // A destroyed object's scripts stop with it.
            obj.isDestroyed = true;
            if (obj is Component component)
                component.gameObject.components.Remove(component);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // Every object of a menu scene is a UI object, so each carries a RectTransform.
            transform = new RectTransform { gameObject = this, name = name };
            components.Add(transform);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                EngineHost.behaviours.Add(behaviour);
                if (activeSelf)
                    behaviour.Enable();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (value)
                    behaviour.Enable();
                else
                    behaviour.Call("OnDisable");
            }
        }

        // Messages reach no inactive object.
        public void SendMessage(string methodName, object value)
        {
            if (activeSelf)
                components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(methodName, value));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        bool isAwake;
        internal bool isStarted;

        internal void Enable()
        {
            if (!isAwake)
            {
                isAwake = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        // Calls a method of the script by name, private ones too, as the engine's messages do.
        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(this, args);
        }

        // Runs the routine to its first yield at once; the frames resume it.
        public void StartCoroutine(IEnumerator routine)
        {
            EngineHost.Routine running = new EngineHost.Routine { owner = this, body = routine };
            if (running.Step())
                EngineHost.routines.Add(running);
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add((this, methodName, Time.time + time));
        }
    }

    /// <summary>
    /// Not part of Unity: the host's handle on this stand-in, doing the engine's player loop.
    /// </summary>
    public static class EngineHost
    {
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(MonoBehaviour owner, string methodName, float time)> invokes = new List<(MonoBehaviour, string, float)>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wakeTime;

            public bool Step()
            {
                if (!body.MoveNext())
                    return false;
                WaitForSeconds wait = body.Current as WaitForSeconds;
                wakeTime = Time.time + (wait == null ? 0 : wait.seconds);
                return true;
            }
        }

        static bool IsRunning(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.gameObject && behaviour.gameObject.activeSelf;
        }

        /// <summary>
        /// One frame: Start for new scripts, Update, due coroutines, due Invokes. What is added
        /// during the frame joins from the next one; a deactivated object's coroutines stop.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            behaviours.RemoveAll(b => !b);
            List<MonoBehaviour> running = behaviours.Where(IsRunning).ToList();
            List<Routine> waiting = routines.ToList();

            foreach (MonoBehaviour behaviour in running.Where(b => !b.isStarted))
            {
                behaviour.isStarted = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in running.Where(IsRunning))
                behaviour.Call("Update");

            foreach (Routine routine in waiting)
            {
                if (!IsRunning(routine.owner))
                    routines.Remove(routine);
                else if (routine.wakeTime <= Time.time && !routine.Step())
                    routines.Remove(routine);
            }

            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.owner)
                    invoke.owner.Call(invoke.methodName);
            }
            Input.EndFrame();
        }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--)
                RunFrame(deltaTime);
        }

        /// <summary>
        /// An empty world: no objects, no saved PlayerPrefs, time at zero.
        /// </summary>
        public static void Reset()
        {
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
            Time.time = 0;
            Input.isMouseHeld = false;
            Input.EndFrame();
            AudioListener.volume = 1;
            SceneManagement.SceneManager.loadedScene = null;
            PlayerPrefs.DeleteAll();
        }
    }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles;
        public Vector3 localScale = Vector3.one;

        // Adds the angles: enough for a spin about one axis.
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            eulerAngles = eulerAngles + eulers;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public enum Space { World, Self }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }

        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        public static float Atan2(float y, float x)
        {
            return (float)Math.Atan2(y, x);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        // Set by the host, as the device sets it.
        public static int height = 960;
    }

    public static class Input
    {
        public static bool multiTouchEnabled = true;
        // Set by the host: where the pointer is and whether it is held down.
        public static Vector3 mousePosition;
        public static bool isMouseHeld;
        static bool wasMouseHeld;

        public static bool GetMouseButtonDown(int button)
        {
            return isMouseHeld && !wasMouseHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !isMouseHeld && wasMouseHeld;
        }

        internal static void EndFrame()
        {
            wasMouseHeld = isMouseHeld;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        // One "key<TAB>value" line each; int keys carry the prefix "i", string keys "s".
        static Dictionary<string, string> Load()
        {
            Dictionary<string, string> prefs = new Dictionary<string, string>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                    prefs[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
            }
            return prefs;
        }

        static void Save(string key, string value)
        {
            Dictionary<string, string> prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            return Load().TryGetValue("i" + key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Save("i" + key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Load().TryGetValue("s" + key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Save("s" + key, value);
        }

        public static void DeleteAll()
        {
            File.Delete(path);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;
        // Not part of Unity: each clip PlayOneShot played, with the volume it played at.
        public List<(AudioClip clip, float volume)> oneShots = new List<(AudioClip, float)>();

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            oneShots.Add((clip, volume));
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Not part of Unity: the scene last asked for; no scene is loaded here.
        public static string loadedScene;

        public static void LoadScene(string sceneName)
        {
            loadedScene = sceneName;
        }
    }
}

namespace UnityEngine.Advertisements
{
}
