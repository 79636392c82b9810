// Stands in for the Unity engine: objects, components and the messages that reach the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a is null || b is null ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// A zero delay destroys at once rather than after the current frame. Only a GameObject can
        /// be passed: a component throws an InvalidCastException here, where Unity removes that
        /// component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0) Engine.Schedule(t, 0, null, null, () => Destroy(obj));
            else ((GameObject)obj).Kill();
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        /// <summary>
        /// Children are not copied, and each component is a shallow copy, so its list and array
        /// fields are shared with the original; Unity clones the whole hierarchy and copies
        /// serialized fields.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var from = (GameObject)original;
            var copy = new GameObject(from.name + "(Clone)") { activeSelf = false };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in from.components.Skip(1))
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
            }
            copy.SetActive(from.activeSelf);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public Transform transform => gameObject.transform;
        public AudioSource audio => GetComponent<AudioSource>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Camera camera => GetComponent<Camera>();
        public Animation animation => GetComponent<Animation>();

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : Component =>
            gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            gameObject.SendMessage(methodName, value, options);

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            for (var t = transform; t; t = t.parent) t.gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        private bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (gameObject.activeSelf && awoken) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Schedule(time, repeatRate, this, methodName, () => Engine.Call(this, methodName));
        public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == (object)this && t.method == methodName);

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public AudioSource audio => GetComponent<AudioSource>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            foreach (var t in components) AddComponent(t);
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeSelf);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (activeSelf) Wake(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        private Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            foreach (var c in components.ToArray())
                if (value) Wake(c);
                else if (c is Behaviour b && b.enabled) Engine.Call(c, "OnDisable");
        }

        /// <summary>
        /// options is ignored; under RequireReceiver, Unity logs an error when no component has the
        /// method.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var c in components.ToArray()) Engine.Call(c, methodName, value);
        }

        private static void Wake(Component c)
        {
            if (!c.awoken) Engine.Call(c, "Awake");
            c.awoken = true;
            if (c is Behaviour b && b.enabled) Engine.Call(c, "OnEnable");
        }

        /// <summary>
        /// No OnDestroy message is sent, unlike in Unity.
        /// </summary>
        internal void Kill()
        {
            if (destroyed) return;
            SetActive(false);
            foreach (var child in transform.children.ToArray()) child.gameObject.Kill();
            transform.parent = null;
            foreach (var c in components) c.destroyed = true;
            destroyed = true;
            Engine.objects.Remove(this);
        }
    }
}
