// A stand-in for the Unity engine: Host (the stand-in's own class, not a Unity name) plays Unity's
// part: it holds the scene, steps frames and sets the pointer. Time, Input, Debug, Gizmos and
// Application are what the scripts read of it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();

        /// <summary>
        /// The game objects in the scene, destroyed ones left out.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>
        /// Fills a serialized field by name, as Unity does from the scene before the object runs.
        /// </summary>
        public static void SetField(object target, string field, object value)
        {
            target.GetType().GetField(field, Members).SetValue(target, value);
        }

        /// <summary>
        /// Where the pointer is and whether button 0 is held, as read from the next frame on.
        /// </summary>
        public static void SetPointer(Vector3 position, bool pressed)
        {
            Input.mousePosition = position;
            Input.pressed = pressed;
        }

        /// <summary>
        /// One frame: Start before a behaviour's first Update, Update for every enabled behaviour of
        /// an active object, then the Invokes and the Destroys that have come due.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.NextFrame();
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects)
                if (gameObject.activeInHierarchy)
                    foreach (Component component in gameObject.components)
                        if (component is MonoBehaviour behaviour && behaviour.enabled)
                            running.Add(behaviour);
            foreach (MonoBehaviour behaviour in running)
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in running)
                if (!behaviour.destroyed)
                    Call(behaviour, "Update");
            foreach (var invoke in invokes.FindAll(i => i.time <= Time.time))
            {
                invokes.Remove(invoke);
                if (!invoke.behaviour.destroyed)
                    Call(invoke.behaviour, invoke.method);
            }
            foreach (var destroy in destroys.FindAll(d => d.time <= Time.time))
            {
                destroys.Remove(destroy);
                Remove(destroy.obj);
            }
        }

        /// <summary>
        /// Empties the scene and starts time and the pointer afresh.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject gameObject in objects.ToArray())
                Remove(gameObject);
            invokes.Clear();
            destroys.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            SetPointer(Vector3.zero, false);
            Input.NextFrame();
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour behaviour)
                Call(behaviour, "Awake");
        }

        internal static void Invoke(MonoBehaviour behaviour, string method, float time)
        {
            invokes.Add((behaviour, method, Time.time + time));
        }

        internal static void CancelInvoke(MonoBehaviour behaviour, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.behaviour, behaviour) && i.method == method);
        }

        internal static void Destroy(Object obj, float t)
        {
            destroys.Add((obj, Time.time + t));
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, Members, Type.EmptyTypes)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        private static void Remove(Object obj)
        {
            if (obj.destroyed)
                return;
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                objects.Remove(gameObject);
                gameObject.transform.parent = null;
                foreach (Component component in gameObject.components)
                    component.destroyed = true;
                for (int i = gameObject.transform.childCount - 1; i >= 0; i--)
                    Remove(gameObject.transform.GetChild(i).gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static bool pressed;
        private static bool _wasPressed, _down, _up;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && _down;

        public static bool GetMouseButtonUp(int button) => button == 0 && _up;

        internal static void NextFrame()
        {
            _down = pressed && !_wasPressed;
            _up = !pressed && _wasPressed;
            _wasPressed = pressed;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        /// <summary>
        /// Draws only in Unity's scene view; nothing is kept.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    /// <summary>
    /// Draws only in Unity's scene view; nothing is kept.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { set { } }

        public static void DrawWireSphere(Vector3 center, float radius) { }

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class Application
    {
        public static bool isPlaying => true;
    }
}
