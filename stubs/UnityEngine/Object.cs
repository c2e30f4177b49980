// Stand-in for the Unity engine (UnityEngine.dll): objects, components and the scene graph. Only the
// members that the game's scripts and the example host call; the frame loop lives in World.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object is false and compares equal to null.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return World.Instantiate(original); }
        public static void Destroy(Object obj) { World.Destroy(obj); }
        public static void DestroyObject(Object obj) { World.Destroy(obj); }
        public static void DontDestroyOnLoad(Object target) { World.Keep(target); }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

        /// <summary>The engine's own Awake for built-in components (AudioSource plays on awake).</summary>
        internal virtual void EngineAwake() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so turning it off or on calls no OnDisable or OnEnable,
        /// unlike Unity, where enabled is a property that runs those callbacks.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { World.StopCoroutines(this); }
        /// <summary>
        /// Writes to the console, where Unity sends the message to its log.
        /// </summary>
        public static void print(object message) { Console.WriteLine(message); }
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // The world position is the parent's position plus the local offset, ignoring the
            // parent's rotation and scale, unlike Unity, which applies both.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>Setting the parent keeps the world position, as Unity does.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        public void Rotate(Vector3 euler)
        {
            // Adds each angle and wraps it with %, so a sum below zero stays negative and turns
            // about several axes simply add, unlike Unity, which composes the rotation and reports
            // angles from 0 to 360.
            eulerAngles = new Vector3((eulerAngles.x + euler.x) % 360, (eulerAngles.y + euler.y) % 360, (eulerAngles.z + euler.z) % 360);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Action<GameObject> prefab;
        internal bool kept;
        bool active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, null) { }

        internal GameObject(string name, Action<GameObject> prefab)
        {
            this.name = name;
            this.prefab = prefab;
            transform = new Transform { go = this };
            components.Add(transform);
            if (prefab == null) World.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) World.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { go = this };
            components.Add(c);
            World.Added(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>This object, then its active children depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            if (activeInHierarchy)
            {
                T own = GetComponent<T>();
                if (own != null) return own;
            }
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null) { World.Send(this, methodName, value, true); }

        public static GameObject Find(string name) { return World.Live().FirstOrDefault(g => g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return World.Live().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return World.Live().Where(g => g.tag == tag).ToArray(); }
    }
}
