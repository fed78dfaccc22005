// A plain stand-in for the Unity engine's object model: only the members that the game calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Has no == overload, so a destroyed object still differs from null here, unlike Unity, where
    /// it equals null.
    /// </summary>
    public class Object
    {
        /// <summary>
        /// Every component of every object that is alive, in the order it was added.
        /// </summary>
        private static readonly List<Component> live = new List<Component>();

        public string name;

        internal static void Add(Component component)
        {
            live.Add(component);
        }

        /// <summary>
        /// Removes at once and calls no OnDestroy, unlike Unity, which destroys after the current
        /// frame's update.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component component)
            {
                live.Remove(component);
                component.gameObject.components.Remove(component);
                return;
            }

            var gameObject = (GameObject)obj;
            foreach (Transform child in gameObject.transform)
                Destroy(child.gameObject);
            gameObject.transform.SetParent(null);
            foreach (var part in gameObject.components)
                live.Remove(part);
            gameObject.components.Clear();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return live.OfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return live.OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the component and calls its Awake at once.
        /// </summary>
        public Component AddComponent(System.Type type)
        {
            var component = (Component)System.Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Add(component);
            Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Calls the parameterless method of that name on each component that has one.
        /// </summary>
        public void SendMessage(string methodName)
        {
            // A message that no component takes is skipped silently, unlike Unity, which by
            // default logs an error.
            foreach (var component in components.ToArray())
                Call(component, methodName);
        }

        /// <summary>
        /// Matches the whole name only, unlike Unity, which also takes a path with '/'.
        /// </summary>
        public static GameObject Find(string name)
        {
            return FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name == name);
        }

        private static void Call(Component component, string methodName)
        {
            for (var type = component.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(component, null);
                    return;
                }
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
        }

        /// <summary>
        /// Keeps local position, rotation and scale, unlike Unity's one-argument SetParent, which
        /// keeps the world ones.
        /// </summary>
        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        /// <summary>
        /// The direct child of that name, or null.
        /// </summary>
        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(child => child.gameObject.name == name);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }
}
