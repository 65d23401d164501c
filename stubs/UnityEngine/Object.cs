// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform). Not the engine: only what the scripts in src/ and the
// example host call, following the engine's documented rules. The scene, frame and message
// machinery behind it is in EngineHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// No == or != operator is defined, so comparing a destroyed object with null gives false here,
    /// whereas Unity's overloaded == reports a destroyed object as equal to null.
    /// </summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool Alive { get { return !destroyed; } }

        /// <summary>False for null and for destroyed objects, as the engine's objects do.</summary>
        public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && obj.Alive; }

        public static T Instantiate<T>(T original) where T : Object { return EngineHost.Instantiate(original, null, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return EngineHost.Instantiate(original, position, rotation);
        }

        public static void Destroy(Object obj) { EngineHost.Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t) { EngineHost.Destroy(obj, t); }

        public static Object[] FindObjectsOfType(Type type) { return EngineHost.FindObjectsOfType(type); }

        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Func<GameObject> prefab;
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            EngineHost.Register(this);
            foreach (Type type in components)
                if (type != typeof(RectTransform)) AddComponent(type);
        }

        /// <summary>A prefab asset: not in any scene; Instantiate runs its build afresh.</summary>
        internal GameObject(string name, Func<GameObject> build)
        {
            this.name = name;
            prefab = build;
            transform = new Transform();
            transform.gameObject = this;
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active != value) EngineHost.ChangeHierarchy(this, () => active = value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            EngineHost.ComponentAdded(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            if (transform is T) return (T)(Component)transform;
            foreach (Component component in components)
                if (component is T && !component.destroyed) return (T)component;
            return null;
        }

        public void SendMessage(string methodName) { EngineHost.Send(this, methodName, null, false, true); }

        public void SendMessage(string methodName, object value) { EngineHost.Send(this, methodName, value, true, true); }

        /// <summary>
        /// Matches the whole name exactly; Unity's Find also accepts a path with '/' to look
        /// through children.
        /// </summary>
        public static GameObject Find(string name) { return EngineHost.FindActive(go => go.name == name); }

        /// <summary>
        /// A tag that is not defined simply matches nothing and gives null here, unlike Unity,
        /// which throws for a tag missing from its tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return EngineHost.FindActive(go => go.tag == tag); }

        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineHost.FindAllActive(go => go.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal override bool Alive { get { return !destroyed && gameObject; } }

        /// <summary>Set while the build that made this component has not ended.</summary>
        internal bool pending;

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour script = this as MonoBehaviour;
                if (script != null && script.awoken && gameObject.activeInHierarchy)
                    EngineHost.Call(script, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal long resumeFrame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Positions follow the parent by translation only; rotation and scale are the object's own.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

        /// <summary>Setting it keeps the world position; null detaches.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (value == parentTransform) return;
                EngineHost.ChangeHierarchy(gameObject, () =>
                {
                    Vector3 world = position;
                    if (parentTransform != null) parentTransform.children.Remove(this);
                    parentTransform = value;
                    if (value != null) value.children.Add(this);
                    position = world;
                });
            }
        }

        public Transform GetChild(int index) { return children[index]; }
    }

    public class RectTransform : Transform { }
}
