// A stand-in for the Unity engine: objects, game objects, components and the attributes the scripts use.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Carried out at the end of the frame in which t seconds have passed.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) { Host.Destroy(obj, t); }

        /// <summary>
        /// A copy of the original's game object with a copy of each of its components; returns the
        /// copy of the original.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Component
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            T result = null;
            foreach (Component component in original.gameObject.components)
            {
                if (component is Transform)
                    continue;
                Component clone = (Component)component.MemberwiseClone();
                copy.Attach(clone);
                if (component == original)
                    result = (T)clone;
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.parent = parent;
            return result;
        }

        private static bool Alive(Object obj) => (object)obj != null && !obj.destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; private set; }

        /// <summary>
        /// A Transform type among the components (RectTransform) takes the place of the plain one.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Host.objects.Add(this);
            Type transformType = Array.Find(components, typeof(Transform).IsAssignableFrom) ?? typeof(Transform);
            transform = (Transform)AddComponent(transformType);
            foreach (Type type in components)
                if (type != transformType)
                    AddComponent(type);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(require.type) == null)
                    AddComponent(require.type);
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Host.Awake(component);
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) { Host.Invoke(this, methodName, time); }

        public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    /// <summary>
    /// Position, rotation and scale are the object's own, in world space; a parent only groups.
    /// </summary>
    public class Transform : Component
    {
        private Transform _parent;
        private readonly List<Transform> _children = new List<Transform>();

        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => _children.Count;

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?._children.Remove(this);
                _parent = value;
                value?._children.Add(this);
            }
        }

        public Transform GetChild(int index) => _children[index];
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// The rectangle around position, as Unity gives it relative to the pivot.
        /// </summary>
        public Rect rect;

        /// <summary>
        /// Bottom left, top left, top right, bottom right.
        /// </summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            corners[0] = position + new Vector3(rect.x, rect.y, 0);
            corners[1] = position + new Vector3(rect.x, rect.y + rect.height, 0);
            corners[2] = position + new Vector3(rect.x + rect.width, rect.y + rect.height, 0);
            corners[3] = position + new Vector3(rect.x + rect.width, rect.y, 0);
        }
    }

    public class SerializeField : Attribute { }

    public class SpaceAttribute : Attribute { }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    /// <summary>
    /// AddComponent adds the required type first when the object has none.
    /// </summary>
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) { this.type = type; }
    }
}
