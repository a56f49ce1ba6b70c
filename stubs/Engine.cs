// Stand-in for the Unity engine: time, input, cursor, application, and the components the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        None, E, F, Q, Escape, LeftControl, RightControl, Mouse0
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        // Only in the frame in which the key went down.
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);

        /// <summary>
        /// An axis that was never set reads 0 here; Unity throws ArgumentException for an axis that
        /// is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        // For the host: the player presses or releases a key or mouse button, or moves an axis.
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key))
            {
                down.Add(key);
            }
            else if (!pressed)
            {
                held.Remove(key);
            }
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            down.Clear();
        }
    }

    public enum CursorLockMode
    {
        None, Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// This only raises quitting and the program keeps running, where a Unity player would
        /// close.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class Camera : Behaviour
    {
        // The camera of the first active object tagged MainCamera.
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Animator : Behaviour
    {
        readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();

        public void SetFloat(string name, float value) => parameters[name] = value;

        public void SetBool(string name, bool value) => parameters[name] = value;

        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) ? (float)value : 0f;

        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;

        public override string ToString() => string.Join(" ", parameters.Select(p => $"{p.Key}={p.Value}"));
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        // The number of keys.
        public int length => keys.Length;

        public Keyframe this[int index] => keys[index];

        // Linear between keys; the end values hold outside them.
        public float Evaluate(float time)
        {
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            // Unity would instead interpolate smoothly using each key's tangents.
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true from then on, while in Unity it turns false when the clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float drag;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    public class Collision
    {
        readonly ContactPoint contact;

        // For the host: the ball touching a collider, with the contact's normal and the collider's
        // velocity less the ball's from before the contact.
        public Collision(Collider collider, Vector3 normal, Vector3 relativeVelocity)
        {
            this.collider = collider;
            contact.normal = normal;
            this.relativeVelocity = relativeVelocity;
        }

        public Collider collider { get; }

        public Vector3 relativeVelocity { get; }

        public ContactPoint GetContact(int index) => contact;
    }

    public static class Physics
    {
        // No solid contact is simulated, so there is none to leave out.
        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
        }
    }
}
