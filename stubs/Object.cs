// Stands in for the Unity engine: UnityEngine.Object and GameObject with Unity 4 behaviour.
// A destroyed object reads as null (== and bool); Destroy waits for the end of the frame (Loop).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_name = "";

        public virtual string name { get { return m_name; } set { m_name = value; } }

        static bool Dead(Object o) { return (object)o == null || o.destroyed; }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool x = Dead(a), y = Dead(b);
            return x || y ? x && y : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!Dead(obj)) Loop.DestroyLater(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!Dead(obj)) obj.DestroyNow(); }
        internal virtual void DestroyNow() { destroyed = true; }

        /// <summary>
        /// Only an object built by Resources.Load from prefab JSON, or one of its components, can
        /// be copied here; anything else logs an error and gives null, unlike Unity, which copies
        /// any object, scene objects included.
        /// </summary>
        public static Object Instantiate(Object original) { return Prefabs.Clone(original, null, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Prefabs.Clone(original, position, rotation); }

        /// <summary>Active scene objects of type T (GameObjects or components).</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (GameObject go in Loop.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (go is T) list.Add(go as T);
                foreach (Component c in go.comps) if (c is T) list.Add(c as T);
            }
            return list.ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    /// <summary>
    /// Only Cube is defined here; Unity's enum also has Sphere, Capsule, Cylinder, Plane and Quad.
    /// </summary>
    public enum PrimitiveType { Cube }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool live;          // in the scene; prefab assets never get messages
        internal bool m_active = true;
        internal System.Text.Json.JsonElement? node;   // the prefab JSON it was built from
        readonly Transform m_transform;
        public int layer;
        /// <summary>
        /// Any string can be set as a tag here, while Unity throws when the tag is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool live)
        {
            this.name = name;
            m_transform = new Transform();
            Attach(m_transform);
            if (live) { this.live = true; Loop.objects.Add(this); }
        }

        public Transform transform { get { return m_transform; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get { return m_active && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
        }
        /// <summary>Unity 4's obsolete form of SetActive.</summary>
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool was = activeInHierarchy;
            m_active = value;
            if (live && was != activeInHierarchy) Activate(!was);
        }

        // Awake (once) and OnEnable on the way in, OnDisable and stopped coroutines on the way out.
        internal void Activate(bool on)
        {
            foreach (Component c in comps.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                if (!on) mb.Sleep();
                else if (!activeInHierarchy) return;
                else mb.Wake();
            }
            if (!on) Loop.StopCoroutines(this);
            foreach (Transform t in m_transform.children.ToArray())
                if (t.gameObject.m_active && activeInHierarchy == on) t.gameObject.Activate(on);
        }

        internal void Attach(Component c) { c.m_go = this; comps.Add(c); }

        public T GetComponent<T>()
        {
            foreach (Component c in comps) if (c is T) return (T)(object)c;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in comps) if (c is T) list.Add((T)(object)c);
            return list.ToArray();
        }
        /// <summary>Self first, then children depth first; active objects only (Unity 4).</summary>
        public T GetComponentInChildren<T>()
        {
            T[] all = Collect<T>(false, true);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Collect<T>(includeInactive, false); }

        T[] Collect<T>(bool inactive, bool first)
        {
            var list = new List<T>();
            var stack = new Stack<GameObject>();
            stack.Push(this);
            while (stack.Count > 0 && !(first && list.Count > 0))
            {
                GameObject go = stack.Pop();
                if (!inactive && !go.activeInHierarchy) continue;
                list.AddRange(go.GetComponents<T>());
                for (int i = go.m_transform.children.Count - 1; i >= 0; i--) stack.Push(go.m_transform.children[i].gameObject);
            }
            return list.ToArray();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (live && mb != null)
            {
                Loop.behaviours.Add(mb);
                if (activeInHierarchy) mb.Wake();
            }
            return c;
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        /// <summary>Calls the method on every MonoBehaviour of an active object; an IEnumerator result runs as a coroutine.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!live || destroyed || !activeInHierarchy) return;
            bool any = false;
            foreach (Component c in comps.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed && Messages.Call(mb, methodName, value)) any = true;
            }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError(name + ": no component has a method " + methodName);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        /// <summary>
        /// A tag that no active object carries gives null here, even one never defined; Unity
        /// throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Loop.objects)
                if (!go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// The cube gets only a BoxCollider and a Renderer here; Unity's cube also gets a
        /// MeshFilter with a cube mesh, and its renderer is a MeshRenderer.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<BoxCollider>();
            go.AddComponent<Renderer>();
            return go;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (live && activeInHierarchy) Activate(false);
            foreach (Transform t in m_transform.children.ToArray()) t.gameObject.DestroyNow();
            for (int i = comps.Count - 1; i > 0; i--) comps[i].DestroyNow();
            if (m_transform.m_parent != null) m_transform.m_parent.children.Remove(m_transform);
            m_transform.destroyed = true;
            destroyed = true;
            Loop.objects.Remove(this);
        }
    }

    // Unity's message lookup: the most-derived declaration of the name, private ones included.
    internal static class Messages
    {
        static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (cache.TryGetValue(key, out found)) return found;
            for (Type k = type; found == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                foreach (MethodInfo m in k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            cache[key] = found;
            return found;
        }

        internal static bool Call(MonoBehaviour target, string name, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return false;
            var routine = Invoke(target, m, arg) as System.Collections.IEnumerator;
            if (routine != null) target.StartCoroutine(routine);
            return true;
        }

        // Exceptions are logged and the frame goes on, as in Unity.
        internal static object Invoke(MonoBehaviour target, MethodInfo m, object arg)
        {
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(Trace(e.InnerException)); }
            catch (ArgumentException e) { Debug.LogError(target.GetType().Name + "." + m.Name + ": " + e.Message); }
            return null;
        }

        // the exception and its first few frames, without the reflection frames
        internal static string Trace(Exception e)
        {
            var lines = new List<string>();
            foreach (string l in e.ToString().Split('\n'))
                if (lines.Count < 4 && !l.Contains("System.Reflection") && !l.Contains("InvokeStub_")) lines.Add(l.TrimEnd());
            return string.Join("\n", lines);
        }
    }
}
