// Stand-in for the Unity engine: objects, components, transforms and the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here; unlike Unity, no OnEnable or OnDisable is sent.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// The new script's Awake waits for the next RunFrame, while Unity calls it at once on an
        /// active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        // Calls the method of that name, private ones too, on every script of this object.
        public void SendMessage(string methodName, object value)
        {
            // If no script has such a method nothing happens, while Unity's default SendMessage
            // logs an error.
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                PlayerLoop.Call(behaviour, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// Any tag matches here, while Unity throws for a tag that is not defined in the project.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return PlayerLoop.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        // This object first, then its active children, depth first.
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                if (found == null && child.gameObject.activeInHierarchy)
                {
                    found = child.GetComponentInChildren<T>();
                }
            }
            return found;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Resume(new PlayerLoop.Routine { owner = this, steps = routine });
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add((this, methodName, Time.time + time));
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

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Setting the parent keeps the world position and rotation, as in the engine.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            // There is no scale here, so a parent's scale never shifts a child, unlike Unity.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    // Runs the scene's objects frame by frame; the host calls RunFrame.
    public static class PlayerLoop
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float wakeTime;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frame;

        public static void RunFrame(float seconds)
        {
            SceneManagement.SceneManager.LoadPending();
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            MonoBehaviour[] live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs once per frame with the frame's time, not at Unity's fixed
                // step.
                Send(live, "FixedUpdate");
                // Bodies only move by velocity and lose speed by drag, with no gravity, rotation
                // or collisions, all of which Unity's physics would add.
                foreach (Rigidbody body in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Rigidbody>()))
                {
                    body.transform.position += body.velocity * Time.deltaTime;
                    body.velocity *= Math.Max(0f, 1f - body.drag * Time.deltaTime);
                }
            }
            Send(live, "Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.frame < frame && routine.wakeTime <= Time.time && routines.Remove(routine))
                {
                    Resume(routine);
                }
            }
            foreach (var invoke in invokes.ToArray())
            {
                if (invoke.time <= Time.time && invokes.Remove(invoke))
                {
                    Call(invoke.owner, invoke.method);
                }
            }
            Send(live, "LateUpdate");
            Input.EndFrame();
            SceneManagement.SceneManager.LoadPending();
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds that much time.
        internal static void Resume(Routine routine)
        {
            if (routine.steps.MoveNext())
            {
                routine.frame = frame;
                routine.wakeTime = routine.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
                routines.Add(routine);
            }
        }

        internal static void Clear()
        {
            objects.Clear();
            routines.Clear();
            invokes.Clear();
        }

        static void Send(MonoBehaviour[] behaviours, string methodName)
        {
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
            {
                Call(behaviour, methodName);
            }
        }

        internal static void Call(MonoBehaviour behaviour, string methodName, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
        }
    }
}
