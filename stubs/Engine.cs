// A stand-in for the Unity engine, not the engine: the objects, messages, frames and coroutines
// that the game's scripts rely on, and nothing that renders, sounds or simulates physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Takes a GameObject and its children out of the hierarchy and out of the frames.
        /// </summary>
        public static void Destroy(GameObject g)
        {
            // Takes effect at once in this stub, unlike Unity, which destroys after the current
            // frame's update loop. It also takes only a GameObject, where Unity's Destroy takes
            // any Object.
            g.transform.parent = null;
            GameObject.roots.Remove(g);
            foreach (var o in g.Subtree())
            {
                o.destroyed = true;
                o.components.ForEach(x => x.destroyed = true);
            }
        }

        /// <summary>
        /// Copies the original's object with each of its components, points the copy's fields that
        /// referenced the original's object or components at the copy's, then parents and wakes it.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Component
        {
            GameObject from = original.gameObject;
            var copy = new GameObject(from.name) { tag = from.tag, activeSelf = from.activeSelf };
            copy.transform.position = from.transform.position;
            copy.transform.localScale = from.transform.localScale;
            var map = new Dictionary<object, object> { [from] = copy, [from.transform] = copy.transform };
            foreach (var c in from.components)
            {
                // A shallow copy of every field, private and unserialized ones too, of this object
                // alone. Unity instead copies only serialized fields and clones the children as
                // well.
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                    b.coroutines = new();
                }
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (var clone in copy.components)
                for (var t = clone.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(clone) is object v && map.TryGetValue(v, out var mine))
                            f.SetValue(clone, mine);
            copy.transform.parent = parent;
            copy.Wake();
            return (T)map[original];
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new();
        internal readonly List<Component> components = new();
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            roots.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<GameObject> Subtree() => transform.children.ToArray().SelectMany(t => t.gameObject.Subtree()).Prepend(this);

        /// <summary>
        /// Runs Awake once for each component that is now active in the hierarchy, parents first.
        /// </summary>
        internal void Wake()
        {
            foreach (var o in Subtree().ToArray())
                if (o.activeInHierarchy)
                    foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
                        if (!b.awoken)
                        {
                            b.awoken = true;
                            b.Send("Awake", null);
                        }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A method that no component has is skipped silently, unlike Unity, whose default options
        /// log an error when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
                b.Send(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponentInChildren<T>() =>
            gameObject.Subtree().Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new();
        private Transform parentTransform;
        public Vector3 position;
        public Vector3 localScale = new(1, 1, 1);

        /// <summary>
        /// The children are kept in the order they were parented.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (parentTransform == null)
                    GameObject.roots.Remove(gameObject);
                else
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value == null)
                    GameObject.roots.Add(gameObject);
                else
                    value.children.Add(this);
            }
        }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> routines = new();

        /// <summary>
        /// Runs to the next yield. A yielded IEnumerator runs to its end before the outer one goes
        /// on. Returns false once the routine is over.
        /// </summary>
        internal bool Step()
        {
            while (routines.Count > 0)
            {
                var top = routines.Peek();
                // Any other yielded value waits exactly one frame here, unlike Unity, where yield
                // instructions such as WaitForSeconds wait by their own timing.
                if (!top.MoveNext())
                    routines.Pop();
                else if (top.Current is IEnumerator inner)
                    routines.Push(inner);
                else
                    return true;
            }
            return false;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new();

        /// <summary>
        /// Calls a message method by name, private ones too, as the engine does.
        /// </summary>
        internal void Send(string methodName, object value)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine();
            c.routines.Push(routine);
            if (c.Step())
                coroutines.Add(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine) => coroutines.Remove(routine);

        internal void StepCoroutines()
        {
            foreach (var c in coroutines.ToArray())
                if (!c.Step())
                    coroutines.Remove(c);
        }
    }

    public class ScriptableObject : Object
    {
    }

    /// <summary>
    /// The host's side of the engine: each call plays one frame.
    /// </summary>
    public static class Engine
    {
        public static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.unscaledTime += seconds;
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start", null);
            }
            // FixedUpdate runs once per frame with the frame's delta. Unity's fixed timestep may
            // instead run it several times or not at all in a frame. Bodies then move by velocity
            // alone, with no collisions.
            Send("FixedUpdate");
            foreach (var r in Live<Rigidbody2D>())
                r.transform.position += new Vector3(r.velocity.x, r.velocity.y, 0) * Time.deltaTime;
            Send("Update");
            foreach (var b in Live<MonoBehaviour>())
                b.StepCoroutines();
            Send("LateUpdate");
        }

        static void Send(string methodName)
        {
            foreach (var b in Live<MonoBehaviour>())
                b.Send(methodName, null);
        }

        static List<T> Live<T>() =>
            GameObject.roots.ToArray().SelectMany(r => r.Subtree()).Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();
    }
}
