// Stands in for the Unity engine: its object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject, Transform), only what the library and its example call. There
// is no frame loop here, so Destroy acts at once, as DestroyImmediate does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; } = "";

        /// <summary>False for null and for a destroyed object.</summary>
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        /// <summary>A destroyed object equals null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            return a ? ReferenceEquals(a, b) : !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            DestroyImmediate(obj);
        }

        /// <summary>
        /// A GameObject: OnDisable on the behaviours of it and of its children, then it leaves its
        /// parent. A Component: OnDisable, then it leaves its GameObject.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject gameObject && gameObject)
            {
                gameObject.DestroyTree();
                gameObject.transform.parent = null;
            }
            else if (obj is Component component && component)
            {
                component.gameObject.RemoveComponent(component);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
        }

        public Transform transform { get; }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>The type is found by its short or full name in the loaded assemblies; null if none fits.</summary>
        public Component AddComponent(string className)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(LoadableTypes).FirstOrDefault(t =>
                typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && (t.Name == className || t.FullName == className));
            return type == null ? null : AddComponent(type);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        /// <summary>The first component of that type or a subtype, else null.</summary>
        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            Attach(component);
            if (component is Behaviour behaviour)
            {
                behaviour.Call("OnEnable");
            }
            return component;
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        internal void DestroyTree()
        {
            foreach (Behaviour behaviour in components.OfType<Behaviour>().Where(b => b.enabled).ToList())
            {
                behaviour.Call("OnDisable");
            }
            foreach (Transform child in transform)
            {
                child.gameObject.DestroyTree();
            }
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
        }

        internal void RemoveComponent(Component component)
        {
            if (component is Behaviour behaviour && behaviour.enabled)
            {
                behaviour.Call("OnDisable");
            }
            component.destroyed = true;
            components.Remove(component);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        /// <summary>Calls the method of that name on each component of this GameObject that has one.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in gameObject.components.ToList())
            {
                component.Call(methodName);
            }
        }

        /// <summary>Calls the most derived parameterless method of that name, private ones included, as the engine calls its messages.</summary>
        internal void Call(string methodName)
        {
            for (Type type = GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        /// <summary>A change calls OnEnable or OnDisable.</summary>
        public bool enabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    Call(value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        /// <summary>Setting it moves this object under that transform, as its last child.</summary>
        public Transform parent
        {
            get
            {
                return parentTransform;
            }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        /// <summary>The child transforms in order.</summary>
        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }
}
