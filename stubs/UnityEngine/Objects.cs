// Stand-in for the Unity engine (not Unity itself): objects, components and behaviours, done plainly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>Destroys a game object and its children at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Anything but a game object, such as a component, is left in place here, unlike
            // Unity, where Destroy removes a component from its object.
            if (obj is GameObject gameObject && !Engine.doomed.Contains(gameObject))
                Engine.doomed.Add(gameObject);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            (obj as GameObject ?? ((Component)obj).gameObject).keep = true;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    public class GameObject : Object
    {
        /// <summary>As in Unity 3, each object's own flag: a parent's flag does not hide its children.</summary>
        public bool active = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds the components that the type requires first; Awake and Main follow at once, or when the scene being built is done.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null)
                    AddComponent(required.type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.Wake(behaviour);
            return component;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        /// <summary>The components of the type on this object and on its active children, at any depth.</summary>
        public Component[] GetComponentsInChildren(Type type)
        {
            return Tree().Where(o => o.active).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));
        }

        /// <summary>Only active objects are found.</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.active && o.name == name);
        }

        public void SendMessage(string methodName)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(behaviour, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            // GetMethod finds only public methods, so naming a private coroutine here ends in a
            // null reference, while Unity starts private ones too.
            return StartCoroutine((IEnumerator)GetType().GetMethod(methodName).Invoke(this, null));
        }

        /// <summary>Writes to the log, standard error.</summary>
        public static void print(object message) { Engine.Log(message); }
    }

    /// <summary>Local position and Euler angles; the world position is the parent's plus the local one.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localEuler;
        public Vector3 localPosition;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                // The local position and angles are kept, so the world position follows the new
                // parent, unlike Unity's parent setter, which keeps the world position.
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // The parent's rotation and scale are ignored, unlike Unity, which turns and scales
            // the local position by them.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>Read back in 0..360, as the engine does.</summary>
        public Vector3 localEulerAngles
        {
            get { return localEuler; }
            set { localEuler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Vector3 eulerAngles
        {
            get
            {
                // Adding angles per axis matches Unity only when every turn is about one axis,
                // since Unity composes the parent's and the local rotation as quaternions.
                var world = parent == null ? localEuler : parent.eulerAngles + localEuler;
                return new Vector3(Wrap(world.x), Wrap(world.y), Wrap(world.z));
            }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(localEuler); }
            set { localEulerAngles = value.eulerAngles; }
        }

        static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }
    }
}
