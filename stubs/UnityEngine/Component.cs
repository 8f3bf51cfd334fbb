// Stand-in for Unity's Component, Behaviour and MonoBehaviour: what a script reaches through its
// object, the enabled switch (OnEnable and OnDisable), and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform root, List<T> found)
        {
            if (!root.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in root.gameObject.components)
            {
                if (c is T match)
                {
                    found.Add(match);
                }
            }
            foreach (Transform child in root)
            {
                Collect(child, found);
            }
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (this is MonoBehaviour behaviour && behaviour.awoken && gameObject.inScene && gameObject.activeInHierarchy)
                {
                    Engine.Send(behaviour, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopRoutines(this);
        }
    }
}
