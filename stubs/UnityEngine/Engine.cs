// Stand-in for the Unity engine: objects, components, behaviours and the frame loop,
// with only the members this game calls. No collisions, rendering or audio: the host
// (example/ or the tests) builds the scenes in code and plays the engine's part.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every object in one static list through which finds and tags work. Each frame runs
    /// physics steps, Start, Update, due routines and LateUpdate, in that order.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !obj.destroyed;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = original.Copy(null);
            // The copy is always made active, whereas Unity's Instantiate keeps the original's
            // active state.
            copy.SetActive(true);
            return copy;
        }

        /// <summary>
        /// Accepts only a GameObject, so a component passed here fails the cast; Unity keeps the
        /// component's GameObject instead.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> live = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            live.Add(this);
            // Every object carries a RectTransform here, so that UI and scene objects are alike.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Wake();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Inactive children are searched too.
        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Call(methodName, value);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return live.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        void Wake()
        {
            foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>())
            {
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    behaviour.Call("Awake");
                }
            }
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = (GameObject)Clone();
            copy.kept = false;
            copy.components = new List<Component>();
            live.Add(copy);
            foreach (Component component in components)
            {
                Component clone = (Component)component.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.children = new List<Transform>();
            copy.transform.parent = parent;
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Takes effect at once, where Unity's Object.Destroy waits until the end of the frame.
        /// </summary>
        internal void Destroy()
        {
            destroyed = true;
            live.Remove(this);
            foreach (Component component in components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Destroy();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
            }
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Engine.Routine { owner = this, routine = routine });
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.routines.Add(new Engine.Routine { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // The engine's own part, which the host drives: one call runs one frame.
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public float due, repeat;
            public int frame;
        }

        internal static List<Routine> routines = new List<Routine>();
        static int frameCount;

        public static void RunFrame(float deltaTime)
        {
            SceneManager.LoadPending();
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            frameCount++;
            // The physics steps due by this frame's time, at the fixed rate, come before its Update.
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
                {
                    // Bodies never move here, because only velocity changes. Velocity gains force
                    // divided by mass in one step, where Unity's default force mode also
                    // multiplies by fixedDeltaTime: a force of 100 on mass 1 gives 100 here but 2
                    // in Unity.
                    body.velocity += body.force / body.mass;
                    body.force = Vector3.zero;
                }
            }
            // Behaviours get Start, Update and LateUpdate only; FixedUpdate, which Unity calls at
            // each physics step, is never called here.
            ForEachBehaviour(b => !b.started, b => { b.started = true; b.Call("Start"); });
            ForEachBehaviour(b => b.started, b => b.Call("Update"));
            foreach (Routine due in routines.ToArray())
            {
                if (!due.owner)
                {
                    routines.Remove(due);
                }
                else if (due.frame < frameCount && due.due <= Time.time)
                {
                    Run(due);
                }
            }
            ForEachBehaviour(b => b.started, b => b.Call("LateUpdate"));
        }

        static void ForEachBehaviour(System.Func<MonoBehaviour, bool> which, System.Action<MonoBehaviour> call)
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy && which(behaviour))
                {
                    call(behaviour);
                }
            }
        }

        static void Run(Routine due)
        {
            if (due.routine != null)
            {
                routines.Remove(due);
                Step(due);
            }
            else
            {
                if (due.repeat < 0)
                {
                    routines.Remove(due);
                }
                due.due += due.repeat;
                due.owner.Call(due.method);
            }
        }

        internal static void Step(Routine routine)
        {
            if (routine.routine.MoveNext())
            {
                WaitForSeconds wait = routine.routine.Current as WaitForSeconds;
                routine.due = Time.time + (wait == null ? 0 : wait.seconds);
                routine.frame = frameCount;
                routines.Add(routine);
            }
        }
    }
}
