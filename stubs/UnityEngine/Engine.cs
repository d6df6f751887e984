// A stand-in for the Unity engine, not the engine: the frame loop that the host runs, time, input, scenes and
// the small services the scripts call (no rendering, no sound, no UI drawing).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> destroying = new List<GameObject>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // One frame in Unity's order; the host sets Input before it.
        public static void Frame()
        {
            Time.frameCount++;
            // Time advances by a fixed 0.02 s per frame here, while Unity's deltaTime is the
            // measured frame time.
            Time.time += Time.deltaTime;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            // Awake and Start are both sent at the next Frame, and Start is sent even to disabled
            // scripts. Unity sends Awake as soon as an active object is created or loaded, and
            // calls Start only on enabled scripts.
            foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            // FixedUpdate is sent exactly once per frame here, while Unity sends it as many times
            // as fixed steps fit in the elapsed time.
            Each(behaviours, "FixedUpdate");
            Triggers();
            Each(behaviours, "Update");
            destroying.ForEach(g => g.Remove());
            destroying.Clear();
            SceneManager.Load();
            Input.buttonsDown.Clear();
            Input.axes.Clear();
        }

        static void Each(MonoBehaviour[] behaviours, string message)
        {
            foreach (MonoBehaviour b in behaviours)
                if (b.enabled && b.gameObject.activeInHierarchy)
                    Send(b, message);
        }

        // Pairs of colliders that begin or stop overlapping tell the scripts of both objects.
        static void Triggers()
        {
            // Any two enabled colliders that overlap raise trigger messages here; Unity also needs
            // a Rigidbody and a trigger collider.
            Collider[] colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
            Vector3[] centres = colliders.Select(c => c.transform.position).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                    if (Physics.Overlap(centres[i], colliders[i].size, centres[j], colliders[j].size))
                        now.Add((colliders[i], colliders[j]));
            foreach ((Collider a, Collider b) in now.Except(touching))
                Touch(a, b, "OnTriggerEnter");
            foreach ((Collider a, Collider b) in touching.Except(now))
                if (a && b)
                    Touch(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Touch(Collider a, Collider b, string message)
        {
            foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Send(m, message, b);
            foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Send(m, message, a);
        }

        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            (Type, string) key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Time
    {
        public static int frameCount;
        public static float time, deltaTime = 0.02f, fixedDeltaTime = 0.02f;
    }

    // Fed by the host for one frame.
    public static class Input
    {
        public static HashSet<string> buttonsDown = new HashSet<string>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }

    public class MeshRenderer : Component
    {
        Material instance;
        public Material material => instance ??= new Material();
    }

    public class Material
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static event Action<string> sceneLoaded;
        static string loading;

        public static void LoadScene(string sceneName) => loading = sceneName;

        // At the end of the frame: the scene's objects go and the scene registered under the name is built.
        internal static void Load()
        {
            if (loading == null) return;
            string sceneName = loading;
            loading = null;
            GameObject.all.ToList().ForEach(g => g.Remove());
            // An unregistered name still clears every object and raises sceneLoaded, while Unity
            // logs an error and keeps the current scene.
            if (scenes.TryGetValue(sceneName, out Action build)) build();
            sceneLoaded?.Invoke(sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
        public void SetText(string sourceText) => text = sourceText;
    }
}
