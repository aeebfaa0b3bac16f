// A plain stand-in for the Unity engine: its objects and components, only as far as the game and its host call them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => GameObject.live.SelectMany(g => g.components).OfType<T>().ToArray();

        public static void Destroy(Object obj) => GameObject.live.Remove(obj as GameObject);

        // Unity keeps the whole GameObject of a component that is kept.
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        // The GameObjects of the loaded scene, and those that DontDestroyOnLoad kept.
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            live.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => live.Where(g => g.tag == tag).ToArray();

        internal void SendMessage(string methodName, params object[] args)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.Send(methodName, args);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name => gameObject.name;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? GameObject.live.Where(g => g.transform.parent == transform)
                .Select(g => g.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // A child sits at its parent's position plus its local position scaled by the parent's scale,
        // so negating the parent's x scale puts the child on the other side.
        public Vector3 position
        {
            get
            {
                if (parent == null)
                    return localPosition;
                Vector3 p = parent.position, s = parent.localScale;
                return new Vector3(p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z * s.z);
            }
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 p = parent.position, s = parent.localScale;
                localPosition = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, (value.z - p.z) / s.z);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        readonly List<(IEnumerator routine, float resumeAt)> coroutines = new List<(IEnumerator, float)>();
        internal bool started;

        // Runs the routine to its first yield; a WaitForSeconds resumes it once that time has passed.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        public void StopAllCoroutines() => coroutines.Clear();

        internal void ResumeCoroutines()
        {
            foreach (var coroutine in coroutines.ToArray())
                if (Time.time >= coroutine.resumeAt && coroutines.Remove(coroutine))
                    StartCoroutine(coroutine.routine);
        }

        // The scripts' lifecycle methods are private, so they are found by name, as Unity does.
        internal void Send(string methodName, params object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }
}
