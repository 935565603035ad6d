// A plain stand-in for the Unity engine, not Unity: the objects, components and transforms that the scripts use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal virtual bool Dead => false;

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => (a is null || a.Dead) && (b is null || b.Dead) || (object)a == b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
        {
            GameObject copy = original.gameObject.Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)copy.components[original.gameObject.components.IndexOf(original)];
        }

        /// <summary>
        /// Only a GameObject can be destroyed here; a component fails the cast, whereas Unity
        /// removes just that component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

        public static T[] FindObjectsOfType<T>() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool dead;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        internal override bool Dead => dead;
        public bool activeInHierarchy => activeSelf && !dead && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// OnEnable and OnDisable are never sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value)
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
                    behaviour.routines.ForEach(routine => routine.done = true);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the method of that name, public or private, on each script of an active object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                if (activeInHierarchy)
                    behaviour.Call(methodName, value);
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name + "(Clone)") { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            if (parent != null)
                copy.transform.SetParent(parent);
            foreach (Component component in components)
                copy.components.Add(component.Copy(copy));
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Dead => gameObject.Dead;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Fields are copied as they stand, so a copy's references still point into the original,
        /// where Unity's Instantiate redirects those inside the cloned hierarchy.
        /// </summary>
        internal virtual Component Copy(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Vector3 place;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        // Children keep their place beside their parent.
        public Vector3 position
        {
            get => place;
            set
            {
                foreach (Transform child in children)
                    child.position += value - place;
                place = value;
            }
        }

        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>
        /// A null parent throws here and the old parent keeps this child in its list, unlike Unity.
        /// </summary>
        public void SetParent(Transform parent)
        {
            this.parent = parent;
            parent.children.Add(this);
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        // Along the object's own axes unless told the world's.
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.World ? translation : rotation * translation;
        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;
        internal List<Coroutine> routines = new List<Coroutine>();

        internal void Call(string methodName, object value = null) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, value == null ? null : new[] { value });

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine, frame = Engine.frame };
            routines.Add(coroutine);
            coroutine.Next();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => routine.done = true;

        internal override Component Copy(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy(owner);
            copy.awake = copy.started = false;
            copy.routines = new List<Coroutine>();
            return copy;
        }
    }
}
