// Stand-in for Unity's Transform: position and rotation kept relative to the parent (no scale),
// reparenting that keeps the world pose, and the direct children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform m_Parent;
        internal Quaternion localRotation = Quaternion.identity;

        public Vector3 localPosition { get; set; }

        public Vector3 position
        {
            get => m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition.x, localPosition.y, localPosition.z);
            set => localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? localRotation : m_Parent.rotation * localRotation;
            set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Transform parent
        {
            get => m_Parent;
            set
            {
                Vector3 keptPosition = position;
                Quaternion keptRotation = rotation;
                m_Parent?.children.Remove(this);
                m_Parent = value;
                m_Parent?.children.Add(this);
                position = keptPosition;
                rotation = keptRotation;
            }
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(float x, float y, float z)
        {
            return position + rotation * new Vector3(x, y, z);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.magnitude > 0)
            {
                rotation = Quaternion.LookRotation(direction);
            }
        }

        public Transform FindChild(string name)
        {
            return children.Find(c => c.name == name);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
