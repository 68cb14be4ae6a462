// Stands in for the Unity engine's player loop and its static services (Time, Input, Application, Debug,
// PlayerPrefs). Loop is the host's only handle: step a frame, run some seconds, clear the scene.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Loop
    {
        /// <summary>The fixed frame time the host uses.</summary>
        public const float Delta = 0.05f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        internal static double now;

        class Timer
        {
            public MonoBehaviour owner;
            public string name;
            public double at;
            public float repeat;
            public bool cancelled;
        }

        /// <summary>One frame: pending Start, Update, LateUpdate, coroutines, Invoke timers, triggers, then the Destroys due.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            now += dt;
            Time.frameCount++;
            for (bool any = true; any; )
            {
                any = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (!b.started && b.awoken && Runs(b, false)) { b.started = any = true; Messages.Call(b, "Start"); }
            }
            foreach (MonoBehaviour b in behaviours.ToArray()) if (Runs(b, true)) Messages.Call(b, "Update");
            foreach (MonoBehaviour b in behaviours.ToArray()) if (Runs(b, true)) Messages.Call(b, "LateUpdate");
            // Coroutines resume after LateUpdate here. Unity resumes yield-null and WaitForSeconds
            // coroutines between Update and LateUpdate.
            foreach (Coroutine c in routines.ToArray())
            {
                if (!c.done && (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)) c.done = true;
                if (c.done || c.frame >= Time.frameCount || now + 1e-4 < c.until || (c.wait != null && !c.wait.done)) continue;
                Step(c);
            }
            routines.RemoveAll(c => c.done);
            foreach (Timer t in invokes.ToArray())
            {
                while (!t.cancelled && !t.owner.destroyed && now + 1e-4 >= t.at)
                {
                    t.at = t.repeat > 0 ? t.at + t.repeat : now + 1e-3;
                    Messages.Call(t.owner, t.name);
                }
            }
            invokes.RemoveAll(t => t.cancelled || t.owner.destroyed);
            // Trigger physics steps once per frame, after the scripts and timers. Unity runs
            // physics in its fixed update, before Update.
            Physics.Step();
            for (int i = 0; i < doomed.Count; i++)
            {
                if (doomed[i].Value > now + 1e-4) continue;
                Object o = doomed[i].Key;
                doomed.RemoveAt(i--);
                o.DestroyNow();
            }
            behaviours.RemoveAll(b => b.destroyed);
            Input.tap = false;
        }

        static bool Runs(MonoBehaviour b, bool started)
        {
            return !b.destroyed && b.started == started && b.m_enabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>Frames of Delta for the given seconds.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds / Delta - 1e-3); n > 0; n--) Frame(Delta);
        }

        /// <summary>Destroys every object (OnDisable, OnDestroy), empties PlayerPrefs, resets time and the payment stand-in.</summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) go.DestroyNow();
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            Physics.Reset();
            PlayerPrefs.DeleteAll();
            now = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Input.tap = false;
            PaymentSdk.AnswerPaid(false);
        }

        internal static void DestroyLater(Object o, float t) { doomed.Add(new KeyValuePair<Object, double>(o, now + t)); }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                // An inactive owner gets only a warning and a null result here. Unity reports this
                // case as an error.
                Debug.LogWarning(owner.name + " is inactive: the coroutine does not start");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            routines.Add(c);
            Step(c);
            return c;
        }

        // Runs to the next yield: null waits a frame, WaitForSeconds a time, an IEnumerator or Coroutine its end.
        static void Step(Coroutine c)
        {
            object y;
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
                y = c.routine.Current;
            }
            catch (Exception e) { c.done = true; Debug.LogError(Messages.Trace(e)); return; }
            c.frame = Time.frameCount;
            c.until = 0;
            c.wait = null;
            if (y is WaitForSeconds) c.until = now + ((WaitForSeconds)y).seconds;
            else if (y is Coroutine) c.wait = (Coroutine)y;
            else if (y is IEnumerator) c.wait = StartRoutine(c.owner, (IEnumerator)y, null);
        }

        internal static void StopCoroutines(GameObject go)
        {
            foreach (Coroutine c in routines) if (c.owner.gameObject == go) c.done = true;
        }
        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in routines) if (c.owner == owner && (name == null || c.name == name)) c.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
        {
            invokes.Add(new Timer { owner = owner, name = name, at = now + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            foreach (Timer t in invokes) if (t.owner == owner && t.name == name) t.cancelled = true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        /// <summary>Set by the host for one frame: a tap (mouse button 0 pressed this frame).</summary>
        public static bool tap;
        /// <summary>
        /// Only button 0 can ever report a press in this stub. Unity reports the other mouse
        /// buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && tap; }
    }

    public static class Application
    {
        public static bool isEditor { get { return false; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }
    }
}
