// Stand-in for Unity's GameObject: a named, tagged object in the scene with its components,
// activation (children follow their parent) and lookup by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public string tag = "Untagged";

        public int layer;

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            Engine.Print($"{name} set {(value ? "active" : "inactive")}");
            if (Engine.loaded && inScene && wasActive != activeInHierarchy)
            {
                Engine.Activate(this, value);
            }
        }

        /// <summary>
        /// Only an exact zero length gives zero here; Unity also returns zero for any length of
        /// 1e-5 or less.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (components.Find(c => required.type.IsInstanceOfType(c)) == null)
                {
                    AddComponent(required.type);
                }
            }
            Component component = Attach((Component)Activator.CreateInstance(type, true));
            if (Engine.loaded && inScene && activeInHierarchy && component is MonoBehaviour behaviour)
            {
                Engine.Enable(behaviour);
            }
            return component;
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A name containing '/' is compared here as one whole name, unlike Unity, which reads it
        /// as a path down through parent objects.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
        }
    }
}
