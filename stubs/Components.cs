// Stands in for the Unity engine: Component, Transform, Behaviour, MonoBehaviour (messages, coroutines,
// Invoke) and the small components the game names (Renderer, Skybox, Animation, audio, attributes).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_go;

        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go.transform; } }
        public override string name { get { return m_go.name; } set { m_go.name = value; } }
        /// <summary>Unity 4's obsolete GameObject.active reached through a component.</summary>
        public bool active { get { return m_go.active; } set { m_go.active = value; } }
        public Collider collider { get { return m_go.collider; } }

        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_go.GetComponent(type); }
        public T[] GetComponents<T>() { return m_go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            m_go.SendMessage(methodName, value, options);
        }

        internal override void DestroyNow()
        {
            // Destroying a Transform is silently ignored in this stub. Unity also refuses it, but
            // logs an error.
            if (destroyed || this is Transform) return;
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null)
            {
                mb.Sleep();
                if (mb.awoken && m_go.live) Messages.Call(mb, "OnDestroy");
            }
            destroyed = true;
            m_go.comps.Remove(this);
        }
    }

    public sealed class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; }
        public Vector3 localScale { get; set; }

        internal Transform() { localRotation = Quaternion.identity; localScale = Vector3.one; }

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        internal void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == m_parent) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool was = gameObject.activeInHierarchy;
            if (m_parent != null) m_parent.children.Remove(this);
            m_parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                localScale = p == null ? ws : Div(ws, p.lossyScale);
            }
            if (gameObject.live && was != gameObject.activeInHierarchy) gameObject.Activate(!was);
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }

        public Vector3 TransformPoint(Vector3 p) { return rotation * Vector3.Scale(lossyScale, p) + position; }
        public Vector3 InverseTransformPoint(Vector3 p) { return Div(Quaternion.Inverse(rotation) * (p - position), lossyScale); }
        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        /// <summary>Moves in the transform's own axes (Space.Self).</summary>
        public void Translate(Vector3 translation) { position += rotation * translation; }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>A child by name, or a path of names "a/b".</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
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
                if (mb == null || !mb.awoken || !m_go.live || !m_go.activeInHierarchy) return;
                if (value) mb.Wake(); else mb.Sleep();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        internal void Wake()
        {
            if (!awoken) { awoken = true; Messages.Call(this, "Awake"); }
            if (m_enabled && !onEnabled && !destroyed && m_go.activeInHierarchy) { onEnabled = true; Messages.Call(this, "OnEnable"); }
        }
        internal void Sleep()
        {
            if (onEnabled) { onEnabled = false; Messages.Call(this, "OnDisable"); }
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Loop.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Messages.Find(GetType(), methodName);
            if (m == null) { Debug.LogError(name + ": no coroutine method " + methodName); return null; }
            return Loop.StartRoutine(this, Messages.Invoke(this, m, value) as IEnumerator, methodName);
        }
        /// <summary>Stops the coroutines this behaviour started by that name.</summary>
        public void StopCoroutine(string methodName) { Loop.StopCoroutines(this, methodName); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Loop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Loop.CancelInvoke(this, methodName); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool done;
        internal double until;
        internal int frame;
        internal Coroutine wait;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Material : Object
    {
        public int renderQueue = 2000;
    }

    /// <summary>Renders nothing; its bounds are a unit cube at the transform, scaled by lossyScale.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_material;
        /// <summary>
        /// Each renderer lazily gets its own material named after its object. Changing renderQueue
        /// here therefore affects only this renderer, unlike a shared material asset in Unity.
        /// </summary>
        public Material sharedMaterial { get { return m_material ?? (m_material = new Material { name = name }); } }
        public Bounds bounds
        {
            get { Vector3 s = transform.lossyScale; return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))); }
        }
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    /// <summary>Plays nothing; remembers the clip asked for.</summary>
    public class Animation : Behaviour
    {
        string m_clip;
        /// <summary>
        /// Play() with no name records an empty clip name. Unity would play the default clip
        /// instead.
        /// </summary>
        public bool Play() { m_clip = ""; return true; }
        public bool Play(string animation) { m_clip = animation; return true; }
        /// <summary>
        /// IsPlaying stays true for the last clip asked for and never ends. In Unity it turns false
        /// once a non-looping clip finishes.
        /// </summary>
        public bool IsPlaying(string animation) { return m_clip == animation; }
    }

    public class AudioListener : Behaviour { }
    public class AudioSource : Behaviour { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    /// <summary>AddComponent adds the required type first when the object has none.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }
}
