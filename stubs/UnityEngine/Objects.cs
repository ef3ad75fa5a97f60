// Stand-in for the Unity engine, which can't be had here: objects, components and the messages the
// engine sends them (Awake, OnEnable, OnDisable, OnDestroy; SendMessage), found by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// A component of that type on an active object, else null.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        /// <summary>
        /// At once, where the engine waits for the frame's end: OnDisable, OnDestroy, then gone.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    Destroy(child.gameObject);
                foreach (Component component in go.components.ToArray())
                    Destroy(component);
                go.transform.parent = null;
                Engine.objects.Remove(go);
            }
            else if (obj is Component component)
            {
                if (component.isLive)
                    component.Message("OnDisable");
                component.Message("OnDestroy");
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            // Awake runs here even on an inactive object, whereas Unity holds Awake back until the
            // object is first activated.
            component.Message("Awake");
            if (component.isLive)
                component.Message("OnEnable");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive != activeInHierarchy)
                Broadcast(value ? "OnEnable" : "OnDisable");
        }

        void Broadcast(string message)
        {
            foreach (Component component in components.ToArray())
                if (!(component is Behaviour behaviour) || behaviour.enabled)
                    component.Message(message);
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    child.gameObject.Broadcast(message);
        }

        /// <summary>
        /// Calls the method, public or not, on each component; RequireReceiver reports when none has it.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
                received |= component.Message(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only, whereas Unity also reads a name containing '/' as a
            // path through the hierarchy.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, and so null from FindGameObjectWithTag,
            // whereas Unity throws for a tag not defined in the project.
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal bool isLive => !destroyed && gameObject.activeInHierarchy && (!(this is Behaviour behaviour) || behaviour.enabled);

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// This object's or an active child's.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            if (!gameObject.activeInHierarchy)
                return null;
            return GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// Calls the method by name, the overload with an argument when one is given; an exception,
        /// the argument's or the method's, is printed, as the engine's console shows it, and the
        /// frame goes on.
        /// </summary>
        internal bool Message(string method, object arg = null)
        {
            MethodInfo[] found = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name == method && m.GetParameters().Length <= 1).ToArray();
            MethodInfo target = found.FirstOrDefault(m => m.GetParameters().Length == (arg == null ? 0 : 1)) ?? found.FirstOrDefault();
            if (target == null)
                return false;
            ParameterInfo[] parameters = target.GetParameters();
            try
            {
                // A message method that returns IEnumerator, such as a coroutine Start, is called
                // and its result dropped, so its body never runs. Unity runs such a Start as a
                // coroutine.
                target.Invoke(this, parameters.Length == 0 ? null : new[] { parameters[0].ParameterType.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, parameters[0].ParameterType) });
            }
            catch (Exception e)
            {
                Console.WriteLine((e as TargetInvocationException)?.InnerException ?? e);
            }
            return true;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Runs at once up to its first yield; the frame loop resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(new Engine.Routine { owner = this, body = routine });
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeLater(methodName, time));
        }

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Message(methodName);
        }
    }

    public class Transform : Component
    {
        Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Position and rotation are stored as given and don't follow the parent, whereas in Unity
        /// they are world values that move with the parent.
        /// </summary>
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get => mParent;
            set
            {
                mParent?.children.Remove(this);
                mParent = value;
                value?.children.Add(this);
            }
        }

        public Transform root => parent == null ? this : parent.root;
        public Matrix4x4 localToWorldMatrix => new Matrix4x4(position, rotation);

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }
    }

    public class Canvas : Behaviour { }

    public class BoxCollider : Component
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
    }

    public class WheelCollider : Component
    {
        public float motorTorque { get; set; }
        public float wheelDampingRate { get; set; }
    }

    public class Texture2D : Object
    {
        readonly byte[] data;

        internal Texture2D(byte[] data)
        {
            this.data = data;
        }

        public byte[] GetRawTextureData()
        {
            return data;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }
}
