// Stand-in for the Unity engine: the one static world of objects, its messages, life cycle and copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Holds every scene object and sends the engine's messages to their components.</summary>
    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> pending = new List<GameObject>();
        static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static int building;

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (building > 0) pending.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed && !IsAsset(g));

        internal static bool IsAsset(GameObject go) => go.transform == null ? go.isAsset : go.transform.root.gameObject.isAsset;

        static bool Live(GameObject go) => building == 0 && !go.destroyed && !IsAsset(go);

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (type == typeof(GameObject)) return SceneObjects().Where(g => g.activeInHierarchy).ToList();
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .Where(c => !c.destroyed && type.IsInstanceOfType(c)).Cast<Object>().ToList();
        }

        internal static string PathOf(GameObject g) => g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;

        internal static object Create(Type type) => Activator.CreateInstance(type, true).Also(FillSerializable);

        static object Also(this object o, Action<object> a) { a(o); return o; }

        /// <summary>Plain serializable fields are never null after Unity deserialises a component.</summary>
        static void FillSerializable(object o)
        {
            for (Type t = o.GetType(); t != null && t.Assembly != typeof(World).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(o) != null || !Serialized(f)) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(o, "");
                    else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
                    else if (!typeof(Object).IsAssignableFrom(ft) && ft.IsClass && !ft.IsAbstract && (ft.IsSerializable || typeof(Events.UnityEventBase).IsAssignableFrom(ft)) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        f.SetValue(o, Create(ft));
                    }
                }
            }
        }

        internal static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
            found = Array.Empty<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                MethodInfo[] m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod).ToArray();
                if (m.Length > 0) { found = m; break; }
            }
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Calls the named method of the most-derived class; an IEnumerator result runs as a coroutine.</summary>
        internal static bool Send(object target, string name, object arg)
        {
            MethodInfo[] ms = Methods(target.GetType(), name);
            if (ms.Length == 0) return false;
            object result = Call(target, ms, name, arg);
            if (result is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            return true;
        }

        internal static object Call(object target, string name, object arg) => Call(target, Methods(target.GetType(), name), name, arg);

        static object Call(object target, MethodInfo[] ms, string name, object arg)
        {
            MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && (arg == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
                ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null)
            {
                if (ms.Length > 0) Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name);
                return null;
            }
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
                return null;
            }
        }

        // ---- life cycle ----

        internal static void Added(Component c)
        {
            GameObject go = c.gameObject;
            if (Live(go) && go.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake", null);
            }
            if (!c.onEnabled && !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabledField))
            {
                c.onEnabled = true;
                Send(c, "OnEnable", null);
            }
        }

        static void Sleep(Component c)
        {
            if (!c.onEnabled) return;
            c.onEnabled = false;
            Send(c, "OnDisable", null);
        }

        internal static void Activate(GameObject go, bool recurse)
        {
            if (!Live(go)) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Wake(c);
            }
            if (!recurse) return;
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject, true);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            if (!Live(go)) return;
            foreach (Component c in go.components.ToArray())
            {
                Sleep(c);
                if (c is MonoBehaviour mb) Coroutines.Stop(mb, x => true);
            }
            foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!Live(b.gameObject) || !b.gameObject.activeInHierarchy) return;
            if (b.enabledField) Wake(b);
            else Sleep(b);
        }

        internal static void Reparented(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Activate(go, true);
            else if (wasActive && !now) Deactivate(go);
        }

        /// <summary>Runs a builder with messages held back, then wakes what it made, as a scene load does.</summary>
        internal static void Build(Action builder)
        {
            building++;
            int from = pending.Count;
            try
            {
                builder();
            }
            finally
            {
                building--;
            }
            if (building > 0) return;
            List<GameObject> made = pending.ToList();
            pending.Clear();
            foreach (GameObject go in made)
            {
                if (go.activeInHierarchy) Activate(go, false);
            }
        }

        // ---- destruction ----

        internal static void Destroy(Object obj, float delay)
        {
            if (Object.IsNull(obj)) return;
            destroyQueue.Add((obj, Time.time + delay));
        }

        internal static void FlushDestroyed()
        {
            foreach (var d in destroyQueue.ToArray())
            {
                if (d.time > Time.time) continue;
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) Finish(c);
                go.transform.parentField?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform here destroys its whole GameObject, unlike Unity, which
                // refuses to destroy a Transform and logs an error.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (Live(c.gameObject)) Sleep(c);
                Finish(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void Finish(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Coroutines.Stop(mb, x => true);
                Coroutines.CancelInvoke(mb);
            }
            if (c.awoken && Live(c.gameObject)) Send(c, "OnDestroy", null);
            c.destroyed = true;
        }

        /// <summary>Destroys every object of the scene not kept with DontDestroyOnLoad.</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.dontDestroy).ToList()) DestroyNow(go);
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects.ToList())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            pending.Clear();
            destroyQueue.Clear();
            building = 0;
        }

        // ---- frames ----

        /// <summary>Sends a message to every running component of the scene.</summary>
        internal static void Broadcast(string name, Func<Component, bool> when = null)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy || IsAsset(go)) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.onEnabled || c.destroyed || !go.activeInHierarchy) continue;
                    if (when != null && !when(c)) continue;
                    Send(c, name, null);
                }
            }
        }

        internal static void StartPending()
        {
            Broadcast("Start", c =>
            {
                if (c.started) return false;
                c.started = true;
                return true;
            });
        }

        // ---- copies ----

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, new Dictionary<object, object>());
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject result = null;
            Build(() =>
            {
                result = CloneObject(source, map);
                result.name = source.name + "(Clone)";
                foreach (var pair in map.ToArray())
                {
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
                }
                if (parent != null) result.transform.SetParent(parent, false);
                if (position.HasValue) result.transform.position = position.Value;
                if (rotation.HasValue) result.transform.rotation = rotation.Value;
            });
            return original is GameObject ? result : (Object)map[original];
        }

        static GameObject CloneObject(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.tag = src.tag;
            go.layer = src.layer;
            go.activeSelfField = src.activeSelfField;
            map[src] = go;
            map[src.transform] = go.transform;
            CopyFields(src.transform, go.transform, map, typeof(Transform));
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)copy).enabledField = b.enabledField;
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneObject(child.gameObject, map);
                cc.transform.parentField = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(ScriptableObject) };

        /// <summary>Copies the serialized fields (every field of an engine type), pointing references into the copy.</summary>
        static void CopyFields(object src, object dst, Dictionary<object, object> map, Type stopAt = null)
        {
            for (Type t = src.GetType(); t != null && t != stopAt && !engineBases.Contains(t); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(World).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (engine ? f.IsInitOnly && f.FieldType.IsValueType : !Serialized(f)) continue;
                    object value = CopyValue(f.GetValue(src), map);
                    if (f.IsInitOnly) continue;
                    f.SetValue(dst, value);
                }
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out object done)) return done;
            if (v is Delegate d)
            {
                Delegate[] parts = d.GetInvocationList().Select(x => x.Target is Object t && map.TryGetValue(t, out object nt) ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x).ToArray();
                return Delegate.Combine(parts);
            }
            if (v is Array a)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                map[v] = nl;
                foreach (object x in list) nl.Add(CopyValue(x, map));
                return nl;
            }
            // Dictionaries are copied with their contents here. Unity does not serialize
            // dictionaries, so a Unity copy keeps only what the new object's own field initializer
            // gives.
            if (v is IDictionary dict)
            {
                var nd = (IDictionary)Activator.CreateInstance(v.GetType());
                map[v] = nd;
                foreach (DictionaryEntry e in dict) nd[e.Key] = CopyValue(e.Value, map);
                return nd;
            }
            if (v.GetType().IsSerializable || v.GetType().Assembly == typeof(World).Assembly)
            {
                // Every field of the object is copied here, [NonSerialized] ones included. The map
                // also makes an instance reached through two fields stay one shared instance in
                // the copy. Unity's serializer skips [NonSerialized] fields, and it gives each
                // field its own copy of a plain serializable class.
                object n = RuntimeHelpers.GetUninitializedObject(v.GetType());
                map[v] = n;
                for (Type t = v.GetType(); t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(n, CopyValue(f.GetValue(v), map));
                    }
                }
                return n;
            }
            return v;
        }
    }
}
