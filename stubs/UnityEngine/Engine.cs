// A plain stand-in for the Unity engine, not the engine itself: the frame loop that the host and the
// tests drive (Engine.Frame), messages found by name, coroutines, time, input and the player settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>One frame of the given length: Start, Update, coroutines, 2D physics, then the
        /// scene loads asked for during the frame.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.NextFrame();
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour b in behaviours)
                if (!b.started && Running(b)) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in behaviours)
                if (Running(b)) Send(b, "Update");
            StopInactiveCoroutines();
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && Time.time >= r.resumeAt) Step(r);
            // Unity steps 2D physics at fixed intervals before Update; here it runs once per
            // frame, after Update and the coroutines, over the frame's whole length.
            Physics2D.Simulate(deltaTime);
            SceneManager.LoadPending();
        }

        /// <summary>Removes every object and all engine state, for a fresh start.</summary>
        public static void Reset()
        {
            Destroy(g => true, true);
            routines.Clear();
            Physics2D.contacts.Clear();
            Input.Reset();
            SceneManager.Reset();
            Time.time = Time.deltaTime = 0f;
        }

        static bool Running(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        internal static void Destroy(Func<GameObject, bool> sceneMatch, bool evenKept = false)
        {
            foreach (GameObject g in GameObject.all.Where(g => { GameObject root = g.transform.Root.gameObject; return (evenKept || !root.keep) && sceneMatch(root); }).ToList())
            {
                g.destroyed = true;
                GameObject.all.Remove(g);
            }
            StopInactiveCoroutines();
        }

        internal static void Wake(GameObject obj)
        {
            foreach (MonoBehaviour b in obj.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (Transform child in obj.transform.children.ToList())
                if (child.gameObject.activeSelf) Wake(child.gameObject);
        }

        /// <summary>Calls the named message, private or protected, declared on the class or a base class.</summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            if (target.Dead) return;
            (Type, string) key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[key] = method;
            }
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext()) { routines.Remove(routine); return; }
            routine.resumeAt = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        internal static void StopInactiveCoroutines() => routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>
        /// This value is read-only here, whereas Unity lets the game set fixedDeltaTime; Unity's
        /// default is also 0.02.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode { Space, Z }

    /// <summary>A pressed or released key reads as down or up for the one frame after the host
    /// presses or releases it.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        public static void PressKey(KeyCode key) => pressed.Add(key);
        public static void ReleaseKey(KeyCode key) => released.Add(key);
        public static void SetAxisRaw(string axisName, float value) => axes[axisName] = value;

        internal static void NextFrame()
        {
            down.Clear(); down.UnionWith(pressed); pressed.Clear();
            up.Clear(); up.UnionWith(released); released.Clear();
        }

        internal static void Reset()
        {
            NextFrame(); NextFrame();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed here, whereas Unity reports the real screen or window size.
        /// </summary>
        public static int width => 960;
        public static int height => 540;
    }

    /// <summary>An orthographic camera; the first active one is the main camera.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// Any active camera counts here, tagged or not and even when disabled; Unity's Camera.main
        /// is the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unit, centre.y + (position.y - Screen.height / 2f) * unit, centre.z + position.z);
        }
    }

    public struct LayerMask
    {
        // The engine's built-in layers, then the user layer that the game's project settings declare.
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Player" };

        public static int NameToLayer(string layerName) => layerName == null ? -1 : Array.IndexOf(layers, layerName);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
