// Stand-in for UnityEngine (the engine itself can't be had here): objects, components and the
// coroutine runner, holding only the state the mod and the host read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int nextId = 1;
        private int id = nextId++;

        public string name { get; set; }

        public int GetInstanceID()
        {
            return id;
        }

        // A copy of the object with an id of its own; its fields are copied as they are.
        public static T Instantiate<T>(T original) where T : Object
        {
            // Unity's Instantiate names the copy after the original with "(Clone)" added and, for
            // a GameObject, also copies its components and children; this stub keeps the name and
            // copies only this object's own fields.
            T copy = (T)original.MemberwiseClone();
            copy.id = nextId++;
            return copy;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class Coroutine : YieldInstruction
    {
    }

    public class MonoBehaviour : Behaviour
    {
        private bool started;

        // Unity runs a coroutine over frames; here it runs to its end at once.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            CoroutineRunner.Run(routine);
            return new Coroutine();
        }

        // Unity's Start message: runs once, before the component is first used.
        public void CallStart()
        {
            if (started)
            {
                return;
            }
            started = true;
            SendMessage(this, "Start");
        }

        internal static void SendMessage(object target, string message)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(target, null);
                    return;
                }
            }
        }
    }

    public static class CoroutineRunner
    {
        // Runs an IEnumerator to its end: a yielded IEnumerator runs in place, other yields are skipped.
        public static void Run(IEnumerator routine)
        {
            Stack<IEnumerator> stack = new Stack<IEnumerator>();
            stack.Push(routine);
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                }
                else if (top.Current is IEnumerator inner)
                {
                    stack.Push(inner);
                }
            }
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            MonoBehaviour.SendMessage(component, "Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public void RemoveComponent(Component component)
        {
            components.Remove(component);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>(GetComponents<T>());
            foreach (Transform child in transform)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 position { get; set; }
        /// <summary>
        /// In Unity eulerAngles and rotation are two views of one orientation and position depends
        /// on the parent; here these three are separate values that do not change each other.
        /// </summary>
        public Vector3 eulerAngles { get; set; }
        public Quaternion rotation { get; set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent.children.Add(this);
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.Find(x => x.gameObject.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }
}
