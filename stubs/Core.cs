// Stand-in for the Unity engine, written for this project: its object model (objects, components,
// transforms) with the lifecycle that Unity calls on the scripts. It renders nothing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        internal Object Copy() => (Object)MemberwiseClone();

        /// <summary>Clones the original's whole object tree into the running scene, fields into the tree re-pointed.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Engine.CloneTree(original as GameObject ?? ((Component)(Object)original).gameObject, map);
            Engine.Repoint(map);
            copy.transform.position = position;
            copy.transform.eulerAngles = rotation.euler;
            Engine.roots.Add(copy);
            Engine.Sync(copy);
            return (T)map[original];
        }

        /// <summary>
        /// In this stub only a GameObject is destroyed, and at once; a component passed here stays
        /// in place. Unity removes that component and destroys at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Engine.Destroy(go);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // In this stub a component passed here is ignored, whereas Unity keeps that
            // component's GameObject.
            if (target is GameObject go && !go.destroyed) go.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, prefab;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool join)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (join) Engine.roots.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            // In this stub Awake and OnEnable wait while a scene builder runs and never run on a
            // prefab. Unity runs Awake inside AddComponent for an active object.
            Engine.Sync(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Sync(this);
        }

        /// <summary>The first active object of the loaded scenes with that name.</summary>
        public static GameObject Find(string name) => Engine.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>The object and its descendants, depth first in child order, active ones only.</summary>
        public T[] GetComponentsInChildren<T>() =>
            Engine.Tree(gameObject).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { if (isEnabled == value) return; isEnabled = value; EnabledChanged(); }
        }
        internal virtual void EnabledChanged() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnableCalled, started;

        internal override void EnabledChanged() => Sync();

        /// <summary>Brings Awake, OnEnable and OnDisable in line with the object's state.</summary>
        internal void Sync()
        {
            if (!Engine.Live(gameObject)) return;
            bool live = gameObject.activeInHierarchy && !destroyed;
            if (live && !awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
                live = gameObject.activeInHierarchy && !destroyed;
            }
            if (live && enabled && !onEnableCalled)
            {
                onEnableCalled = true;
                Engine.Call(this, "OnEnable");
            }
            else if (!(live && enabled) && onEnableCalled)
            {
                onEnableCalled = false;
                Engine.Call(this, "OnDisable");
            }
            if (!live) Engine.Stop(this);
        }

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Schedule(this, methodName, time, repeatRate);
        public static void print(object message) => Engine.Say("print", message);
    }

    /// <summary>A child's world position is its parent's plus its own offset; rotation and scale move no child.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 offset;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get => parentTransform is null ? offset : parentTransform.position + offset;
            set => offset = parentTransform is null ? value : value - parentTransform.position;
        }

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                if (parentTransform is null) Engine.roots.Remove(gameObject);
                else parentTransform.children.Remove(this);
                parentTransform = value;
                if (value is null) Engine.roots.Add(gameObject);
                else value.children.Add(this);
                position = world;
            }
        }

        internal void Adopt(Transform child)
        {
            child.parentTransform = this;
            children.Add(child);
        }

        public void Translate(Vector3 translation) => position += translation;
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;
    }
}
