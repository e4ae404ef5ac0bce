// Plain stand-in of the Unity engine API (not Unity): objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);
        public static T[] FindObjectsOfType<T>() where T : Object => Host.Live<T>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal virtual void Tick() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override void Tick() => Host.Send(this, "Update", null);
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.timers.Add(new Host.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        public void CancelInvoke() => Host.timers.RemoveAll(t => t.owner == (object)this && t.method != null);
        public void CancelInvoke(string methodName) => Host.timers.RemoveAll(t => t.owner == (object)this && t.method == methodName);
        /// <summary>
        /// Returns nothing in this stub, whereas Unity returns a Coroutine; the first step runs at
        /// once, as in Unity.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.Resume(new Host.Timer { owner = this, routine = routine });
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        Component Add(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType)) Add(required.type);
            }
            // Neither this method nor the host ever sends Awake or OnEnable, whereas Unity calls
            // both as a component is added to an active object.
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// The options argument is ignored: Unity logs an error for RequireReceiver when no script
        /// has the method, and this stub never does.
        /// </summary>
        public void SendMessage(string methodName, SendMessageOptions options) => Send(methodName, null);

        internal void Send(string methodName, object arg)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray()) Host.Send(behaviour, methodName, arg);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.tag == tag);
    }

    // No rotation maths: children follow their parent's position only.
    public class Transform : Component
    {
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        /// <summary>
        /// localEulerAngles and rotation are separate fields here, whereas Unity derives each from
        /// the other.
        /// </summary>
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set { var world = position; parentTransform = value; position = world; }
        }
    }

    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    public sealed class MultilineAttribute : Attribute { }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
