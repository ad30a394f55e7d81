// Stand-in for Unity's object model: Object (a destroyed object equals null), GameObject, Component,
// Behaviour, MonoBehaviour and its messages (found by name as Unity does, private too), activation,
// Instantiate (a deep copy of a hierarchy, its references remapped) and Destroy / DestroyImmediate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Objects count as null once destroyed, through the overloaded operators. A GameObject
    /// registers in a global list, owns its components and Transform tree, and routes activation,
    /// adding and destruction through Messages. Messages finds lifecycle methods by reflection and
    /// caches them per type. Cloning raises Engine.s_loading, so the Awake and OnEnable of copied
    /// MonoBehaviours wait until their fields are remapped; Engine.WakePending then sends them.
    /// </summary>
    public class Object
    {
        internal bool m_destroyed;
        string m_name = "";
        public string name { get { return m_name; } set { m_name = value ?? ""; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && m_destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Unity's ToString puts the full type name, with its namespace, in the parentheses, such
        /// as UnityEngine.GameObject; this stub gives only the short name.
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T r = Instantiate(original, null);
            Transform t = r is GameObject ? ((GameObject)(Object)r).transform : ((Component)(Object)r).transform;
            t.position = position; t.rotation = rotation;
            return r;
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject) return (T)(Object)Cloner.Clone((GameObject)(Object)original, parent);
            if (original is Component)
            {
                Component c = (Component)(Object)original;
                GameObject go = Cloner.Clone(c.gameObject, parent);
                return (T)(Object)go.GetComponent(c.GetType());
            }
            // A plain Object is copied member by member, so its reference fields are shared with
            // the original; Unity copies it through serialization.
            Object copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return (T)copy;
        }

        public static void Destroy(Object o) { if (!IsNull(o)) Engine.s_destroyQueue.Add(o); }
        public static void DestroyImmediate(Object o) { if (!IsNull(o)) o.DestroyNow(); }
        internal virtual void DestroyNow() { m_destroyed = true; }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
            if (go != null) go.transform.root.gameObject.m_dontDestroy = true;
        }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.s_all.Where(g => !g.m_destroyed && !g.m_isAsset && g.activeInHierarchy)
                .SelectMany(g => g.m_components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_all = new List<GameObject>();
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true, m_dontDestroy, m_isAsset;
        Transform m_transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string _name) : this(_name, false) { }
        internal GameObject(string _name, bool _asset)
        {
            name = _name;
            m_isAsset = _asset || Engine.s_buildingAsset > 0;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_transform.name = _name;
            m_components.Add(m_transform);
            s_all.Add(this);
        }
        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get { for (Transform t = m_transform; t != null; t = t.m_parent) if (!t.m_gameObject.m_activeSelf) return false; return !m_destroyed; }
        }
        /// <summary>
        /// Any int is stored; Unity accepts only layers 0 to 31 and reports an error for others.
        /// </summary>
        public int layer { get; set; }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool parentActive = m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy;
            if (!value && parentActive && !m_isAsset) Messages.Deactivate(this);
            m_activeSelf = value;
            if (value && parentActive && !m_isAsset) Messages.Activate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            c.m_gameObject = this;
            // The component's name is a snapshot taken here, so renaming the GameObject later
            // leaves it stale; in Unity a component's name is read and written through its
            // GameObject.
            c.name = name;
            m_components.Add(c);
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_type != null && GetComponent(rc.m_type) == null) AddComponent(rc.m_type);
            if (!m_isAsset) Messages.Added(c);
            return c;
        }
        public Component GetComponent(Type t) { return m_components.FirstOrDefault(c => !c.m_destroyed && t.IsInstanceOfType(c)); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { return m_components.Where(c => !c.m_destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(m_transform, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool inactive, List<T> list)
        {
            if (!inactive && !t.m_gameObject.m_activeSelf) return;
            list.AddRange(t.m_gameObject.GetComponents<T>());
            foreach (Transform c in t.m_children.ToArray()) Collect(c, inactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; t != null; t = t.m_parent) { T c = t.m_gameObject.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
        /// <summary>
        /// Matches the whole name only; Unity's Find also takes a path with slashes and walks the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string _name)
        {
            return s_all.FirstOrDefault(g => !g.m_destroyed && !g.m_isAsset && g.name == _name && g.activeInHierarchy);
        }

        internal override void DestroyNow()
        {
            if (m_destroyed) return;
            if (activeInHierarchy && !m_isAsset) Messages.Deactivate(this);
            foreach (Transform c in m_transform.m_children.ToArray()) c.m_gameObject.DestroyNow();
            foreach (Component c in m_components.ToArray()) c.DestroyComponent();
            if (m_transform.m_parent != null) m_transform.m_parent.m_children.Remove(m_transform);
            m_destroyed = true;
            s_all.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(Type t) { return m_gameObject.GetComponent(t); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
        internal override void DestroyNow()
        {
            if (m_destroyed) return;
            // Destroying a Transform here destroys its whole GameObject; Unity refuses and logs an
            // error instead.
            if (this is Transform) { m_gameObject.DestroyNow(); return; }
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null && mb.m_enableSent) { mb.m_enableSent = false; Messages.Call(this, "OnDisable"); }
            DestroyComponent();
        }
        internal void DestroyComponent()
        {
            if (m_destroyed) return;
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null) { mb.StopAllCoroutines(); if (mb.m_awoken) Messages.Call(this, "OnDestroy"); }
            m_destroyed = true;
            Messages.s_live.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb == null || !mb.m_awoken || !m_gameObject.activeInHierarchy || mb.m_enableSent == value) return;
                mb.m_enableSent = value;
                Messages.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return m_enabled && m_gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started, m_enableSent;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            m_coroutines.Add(co);
            co.Step();
            return co;
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine co in m_coroutines) co.m_done = true;
            m_coroutines.Clear();
        }
    }

    // Finds and sends Unity's messages by name, and keeps the order of Awake, OnEnable, Start, Update.
    internal static class Messages
    {
        internal static readonly List<Component> s_live = new List<Component>();
        static readonly Dictionary<string, MethodInfo> s_cache = new Dictionary<string, MethodInfo>();

        internal static MethodInfo Find(Type t, string msg)
        {
            string key = t.FullName + ":" + msg;
            MethodInfo mi;
            if (s_cache.TryGetValue(key, out mi)) return mi;
            for (Type b = t; b != null && b != typeof(MonoBehaviour) && mi == null; b = b.BaseType)
                mi = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == msg && m.GetParameters().Length == 0);
            s_cache[key] = mi;
            return mi;
        }

        internal static bool Call(Component c, string msg)
        {
            if (!(c is MonoBehaviour) || c.m_destroyed) return false;
            MethodInfo mi = Find(c.GetType(), msg);
            if (mi == null) return false;
            try
            {
                object r = mi.Invoke(c, null);
                if (r is IEnumerator && c.m_gameObject.activeInHierarchy) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            s_live.Add(c);
            if (Engine.s_loading > 0) { Engine.s_pendingAwake.Add((MonoBehaviour)c); return; }
            if (c.m_gameObject.activeInHierarchy) Wake((MonoBehaviour)c);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.m_destroyed) return;
            if (!mb.m_awoken) { mb.m_awoken = true; Call(mb, "Awake"); }
            if (mb.m_enabled && !mb.m_destroyed && !mb.m_enableSent && mb.m_gameObject.activeInHierarchy) { mb.m_enableSent = true; Call(mb, "OnEnable"); }
        }

        static void Walk(Transform t, Action<MonoBehaviour> a)
        {
            if (!t.m_gameObject.m_activeSelf) return;
            foreach (Component c in t.m_gameObject.m_components.ToArray()) if (c is MonoBehaviour && !c.m_destroyed) a((MonoBehaviour)c);
            foreach (Transform ch in t.m_children.ToArray()) Walk(ch, a);
        }

        // the object has just become active in the hierarchy
        internal static void Activate(GameObject go)
        {
            if (Engine.s_loading > 0) return;
            Walk(go.transform, mb => { if (mb.m_gameObject.activeInHierarchy) Wake(mb); });
        }

        // the object is about to become inactive in the hierarchy
        internal static void Deactivate(GameObject go)
        {
            Walk(go.transform, mb =>
            {
                mb.StopAllCoroutines();
                if (mb.m_enableSent) { mb.m_enableSent = false; Call(mb, "OnDisable"); }
            });
        }
    }

    // Deep copy of a hierarchy, as Unity's Instantiate: references inside the copied hierarchy point at the copies.
    internal static class Cloner
    {
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Engine.s_loading++;
            GameObject copy;
            try
            {
                copy = CopyTree(original, parent, map);
                copy.name = original.name + "(Clone)";
                copy.transform.name = copy.name;
                foreach (KeyValuePair<Object, Object> kv in map.ToList())
                    if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
            }
            finally { Engine.s_loading--; }
            Engine.WakePending();
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false);
            go.m_activeSelf = src.m_activeSelf;
            map[src] = go; map[src.transform] = go.transform;
            Transform t = go.transform, s = src.transform;
            if (parent != null) t.SetParent(parent, false);
            t.m_localPosition = s.m_localPosition; t.m_localRotation = s.m_localRotation; t.m_localScale = s.m_localScale;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_gameObject = go; n.name = go.name;
                if (c is Behaviour) ((Behaviour)n).m_enabled = ((Behaviour)c).m_enabled;
                go.m_components.Add(n);
                map[c] = n;
            }
            foreach (Transform ch in s.m_children.ToArray()) CopyTree(ch.m_gameObject, t, map);
            foreach (Component n in go.m_components) if (n is MonoBehaviour) Messages.Added(n);
            return go;
        }

        static readonly HashSet<string> s_skip = new HashSet<string> { "m_gameObject", "m_destroyed", "m_awoken", "m_started", "m_enableSent", "m_coroutines", "m_enabled" };

        // Unity copies what it serializes: for the game's types, public or [SerializeField] fields of serializable types;
        // the engine's own components keep all of their state.
        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engine = f.DeclaringType.Assembly == typeof(Object).Assembly;
                    if (engine && (f.IsInitOnly || s_skip.Contains(f.Name))) continue;
                    if (!engine && !Serialized(f)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
                }
        }

        internal static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) return false;
            Type t = f.FieldType;
            if (t.IsArray) t = t.GetElementType();
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) t = t.GetGenericArguments()[0];
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Assembly == typeof(Object).Assembly) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy; Unity's serializer gives a null field of a
            // [Serializable] class a new instance.
            if (v == null || depth > 8) return v;
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
            if (t.IsArray)
            {
                Array a = (Array)v, r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v, r = (IList)Activator.CreateInstance(t);
                foreach (object e in l) r.Add(CopyValue(e, map, depth + 1));
                return r;
            }
            if (t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false))
            {
                if (!t.IsDefined(typeof(SerializableAttribute), false)) return v;
                object r = t.IsValueType ? v : Activator.CreateInstance(t, true);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(r, CopyValue(f.GetValue(v), map, depth + 1));
                return r;
            }
            return v;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_type;
        /// <summary>
        /// Takes one required type only; Unity also has constructors for two and three types.
        /// </summary>
        public RequireComponent(Type t) { m_type = t; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// The header text here, and the range bounds below, are dropped; Unity keeps them in public
    /// fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
}
