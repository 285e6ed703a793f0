// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject). Not Unity: a plain stand-in that runs the scripts and draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Object
    {
        string objectName;
        internal bool destroyed;

        // As in Unity, a component's name is its GameObject's.
        public string name
        {
            get { return this is Component c && !ReferenceEquals(c.gameObject, null) ? c.gameObject.name : objectName; }
            set
            {
                if (this is Component c && !ReferenceEquals(c.gameObject, null)) { c.gameObject.name = value; }
                else { objectName = value; }
            }
        }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) { return aNull && bNull; }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return $"{name} ({GetType().Name})"; }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

        /// <summary>
        /// worldPositionStays is ignored: the copy always keeps its local layout under the parent,
        /// as if false were passed, unlike Unity, where true keeps the original's world position.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return Instantiate(original, parent);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original, null);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.SetPositionAndRotation(position, rotation);
            return copy;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (IsNull(original)) { throw new ArgumentException("The Object you want to instantiate is null."); }
            GameObject source = original is GameObject go ? go : ((Component)(Object)original).gameObject;
            return (T)GameObject.CloneHierarchy(source, parent)[original];
        }

        /// <summary>
        /// Only a GameObject can be destroyed here: a component fails the cast with an
        /// InvalidCastException, unlike Unity, which also destroys a lone component or an asset.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) { EngineLoop.pendingDestroy.Add((GameObject)obj); }
        }

        /// <summary>
        /// Does nothing in this stub; Unity keeps the target alive when another scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineLoop.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
    }

    public partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool active = true;

        public Transform transform { get; private set; }
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, while in Unity a plain GameObject has a
            // Transform that is not a RectTransform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            if (inScene) { EngineLoop.scene.Add(this); }
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) { return; }
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) { EngineLoop.PropagateActivation(this, !was); }
        }

        internal void SetAsset()
        {
            foreach (var t in transform.SelfAndDescendants())
            {
                t.gameObject.isAsset = true;
                EngineLoop.scene.Remove(t.gameObject);
                foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>()) { EngineLoop.behaviours.Remove(mb); }
            }
            active = true;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = AddComponentInternal(type);
            Serialization.FillDefaults(c);
            if (c is MonoBehaviour mb && activeInHierarchy) { EngineLoop.Activate(mb); }
            return c;
        }

        internal Component AddComponentInternal(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !isAsset) { EngineLoop.behaviours.Add(mb); }
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject g, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !g.activeInHierarchy) { return; }
            found.AddRange(g.components.Where(c => !c.destroyed).OfType<T>());
            foreach (var child in g.transform.children.ToArray()) { Collect(child.gameObject, includeInactive, found); }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) { continue; }
                T c = t.gameObject.GetComponent<T>();
                if (c != null) { return c; }
            }
            return default;
        }

        public static GameObject Find(string name)
        {
            // Only an exact name is matched here, unlike Unity, where a name containing '/' is
            // followed as a path through the hierarchy.
            return EngineLoop.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public void SendMessage(string methodName)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
            {
                EngineLoop.Invoke(mb, methodName);
            }
        }

        // Returns what each original object and component became in the copy.
        internal static Dictionary<object, object> CloneHierarchy(GameObject source, Transform parent)
        {
            var map = new Dictionary<object, object>();
            var pairs = new List<(Component, Component)>();
            GameObject root = CloneObject(source, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (var (from, to) in pairs) { Serialization.CopyFields(from, to, map); }
            if (parent != null) { root.transform.SetParent(parent, false); }
            var created = root.transform.SelfAndDescendants().Select(t => t.gameObject).ToList();
            foreach (var g in created)
            {
                EngineLoop.scene.Add(g);
                EngineLoop.behaviours.AddRange(g.components.OfType<MonoBehaviour>());
            }
            if (root.activeInHierarchy) { EngineLoop.PropagateActivation(root, true); }
            return map;
        }

        static GameObject CloneObject(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(source.name, false) { tag = source.tag, active = source.active };
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.CopyLayout(source.transform);
            foreach (var c in source.components.Where(c => c != source.transform))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = g;
                g.components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = CloneObject(child.gameObject, map, pairs);
                childCopy.transform.SetParent(g.transform, false);
            }
            return g;
        }
    }

    public partial class Component : Object
    {
        GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
    }

    public partial class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) { return; }
                isEnabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.awoken)
                {
                    EngineLoop.Invoke(mb, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }

        public static void print(object message) { Debug.Log(message); }
    }

    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // No Awake or OnEnable is called here, unlike Unity, where CreateInstance calls both
            // on the new instance.
            T instance = (T)Activator.CreateInstance(typeof(T), true);
            Serialization.FillDefaults(instance);
            return instance;
        }
    }
}
