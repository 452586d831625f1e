// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Base of every engine object; compares equal to null once destroyed.</summary>
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        public int GetInstanceID() => id;

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => World.Destroy(obj, 0f);
        public static void DestroyImmediate(Object obj) => World.DestroyNow(obj);

        /// <summary>
        /// This stub marks the GameObject of any object it is given, root or not, while Unity keeps
        /// only root GameObjects alive across loads and warns for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)World.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)World.Clone(original, null, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => World.Clone(original, null, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => World.FindObjects(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => World.FindObjects(typeof(T)).Cast<T>().ToArray();
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    /// <summary>An object in the scene: a name, a tag, a layer, a transform and components.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformField;
        internal bool activeSelfField = true;
        internal bool isAsset;
        internal bool dontDestroy;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            World.Register(this);
            bool rect = components.Contains(typeof(RectTransform));
            transformField = rect ? new RectTransform() : new Transform();
            Attach(transformField);
            foreach (Type t in components)
            {
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
            }
        }

        public Transform transform => transformField;
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && (transformField.parentField == null || transformField.parentField.gameObject.activeInHierarchy);

        internal void Attach(Component c)
        {
            c.gameObjectField = this;
            components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            bool now = activeInHierarchy;
            if (!was && now) World.Activate(this, true);
            else if (was && !now) World.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            }
            if (type == typeof(RectTransform))
            {
                if (transformField is RectTransform) return transformField;
                var rt = new RectTransform();
                rt.CopyFrom(transformField);
                components[components.IndexOf(transformField)] = rt;
                rt.gameObjectField = this;
                transformField.destroyed = true;
                transformField = rt;
                return rt;
            }
            var c = (Component)World.Create(type);
            Attach(c);
            World.Added(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
            foreach (Transform child in go.transformField.children.ToArray()) Collect(child.gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transformField; t != null; t = t.parentField)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>
        /// A plain string comparison in this stub, so a tag that is not defined simply gives false,
        /// while Unity reports an error for an undefined tag.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                // This stub skips disabled behaviours and does not check whether the object is
                // active, while Unity delivers the message to disabled scripts too but not to
                // inactive objects.
                if (c is Behaviour b && !b.enabled) continue;
                received |= World.Send(c, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            return World.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && (name.Contains('/') ? World.PathOf(g).EndsWith(name.TrimStart('/')) : g.name == name));
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws for an
        /// undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => World.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    /// <summary>A part of a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject gameObjectField;
        internal bool awoken, started, onEnabled;

        public GameObject gameObject => gameObjectField;
        public Transform transform => gameObjectField?.transform;
        public override string name { get => gameObjectField?.name; set => gameObjectField.name = value; }
        public string tag { get => gameObjectField.tag; set => gameObjectField.tag = value; }

        public T GetComponent<T>() => gameObjectField.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObjectField.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObjectField.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObjectField.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObjectField.GetComponentInParent<T>();
        public bool CompareTag(string tag) => gameObjectField.CompareTag(tag);
        public void SendMessage(string methodName, SendMessageOptions options) => gameObjectField.SendMessage(methodName, null, options);
    }

    /// <summary>A component that can be switched on and off.</summary>
    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                World.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => enabledField && gameObjectField != null && gameObjectField.activeInHierarchy;
    }

    /// <summary>A game script: messages, coroutines and invokes.</summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);

        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, c => c.routine == routine);
        public void StopAllCoroutines() => Coroutines.Stop(this, c => true);

        public void Invoke(string methodName, float time) => Coroutines.Invoke(this, methodName, time);
    }

    /// <summary>A data asset.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)World.Create(typeof(T));
            World.Send(so, "Awake", null);
            World.Send(so, "OnEnable", null);
            return so;
        }
    }
}
