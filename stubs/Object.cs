// Stand-in for the Unity engine's object model: objects, game objects, components and
// MonoBehaviour's timers (Invoke, InvokeRepeating, coroutines by name). The frame loop that drives
// them is Engine, in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.persistent = true;
        }

        // As in Unity, an object destroyed by a scene change compares equal to null.
        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;

        public bool activeSelf { get; private set; } = true;

        /// <summary>The stand-in holds no assets, so every object is in the loaded scene.</summary>
        public SceneManagement.Scene scene { get { return SceneManagement.SceneManager.GetActiveScene(); } }

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Awake runs at once when the object is active, else when it is activated.</summary>
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (activeSelf) Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default(T);
        }

        /// <summary>
        /// Deactivating only clears the flag here; Unity also calls OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) foreach (Component c in components.ToArray()) Engine.Awake(c);
        }

        public static GameObject Find(string name)
        {
            return all.Find(g => g.activeSelf && g.name == name);
        }

        public void SendMessage(string methodName, string value)
        {
            foreach (Component c in components.ToArray()) Engine.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal sealed class Timer
        {
            public string method;
            public double due;
            public double repeat = -1;
            public IEnumerator routine;
        }

        internal readonly List<Timer> timers = new List<Timer>();

        public void Invoke(string methodName, float time)
        {
            timers.Add(new Timer { method = methodName, due = Time.time + time });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            timers.Add(new Timer { method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            timers.RemoveAll(t => t.routine == null && t.method == methodName);
        }

        /// <summary>Runs the coroutine to its first yield now, as Unity does.</summary>
        public void StartCoroutine(string methodName)
        {
            Timer timer = new Timer { method = methodName, routine = (IEnumerator)Engine.Call(this, methodName) };
            timers.Add(timer);
            Step(timer);
        }

        public void StopCoroutine(string methodName)
        {
            timers.RemoveAll(t => t.routine != null && t.method == methodName);
        }

        internal void Step(Timer timer)
        {
            if (!timer.routine.MoveNext()) { timers.Remove(timer); return; }
            WaitForSeconds wait = timer.routine.Current as WaitForSeconds;
            timer.due = Time.time + (wait == null ? 0 : wait.seconds);
        }

        /// <summary>Fires the Invoke calls and coroutine steps that are due.</summary>
        internal void FireDue()
        {
            foreach (Timer timer in timers.ToArray())
            {
                if (timer.due > Time.time + 1e-6 || !timers.Contains(timer) || destroyed) continue;
                if (timer.routine != null) { Step(timer); continue; }
                if (timer.repeat < 0) timers.Remove(timer); else timer.due += timer.repeat;
                Engine.Call(this, timer.method);
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
