// Stand-in for UnityEngine (the engine): a plain engine, not Unity. Transform: position, scale and the hierarchy (no rotation).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform m_parent;
        private readonly List<Transform> m_children = new List<Transform>();
        private Vector3 m_localPosition;
        private Vector3 m_localScale = Vector3.one;

        internal Transform()
        {
        }

        internal void InitLocal(Transform parent, Vector3 localPosition, Vector3 localScale)
        {
            m_parent = parent;
            if (parent != null)
            {
                parent.m_children.Add(this);
            }
            m_localPosition = localPosition;
            m_localScale = localScale;
        }

        internal Transform[] Children()
        {
            return m_children.ToArray();
        }

        internal void DetachChild(Transform child)
        {
            m_children.Remove(child);
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 position
        {
            get
            {
                return m_parent == null
                    ? m_localPosition
                    : m_parent.position + Vector3.Scale(m_parent.lossyScale, m_localPosition);
            }
            set
            {
                if (m_parent == null)
                {
                    m_localPosition = value;
                    return;
                }
                Vector3 s = m_parent.lossyScale;
                Vector3 d = value - m_parent.position;
                m_localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException here, while
            // Unity throws its own out-of-bounds exception.
            return m_children[index];
        }

        public Transform root
        {
            get { return m_parent == null ? this : m_parent.root; }
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (ReferenceEquals(p, m_parent) || IsDestroyed)
            {
                return;
            }
            if (p != null)
            {
                if (p.IsDestroyed)
                {
                    return;
                }
                for (Transform t = p; t != null; t = t.m_parent)
                {
                    if (t == this)
                    {
                        Debug.LogError("SetParent: '" + name + "' can't be parented under its own descendant '" + p.name + "'");
                        return;
                    }
                }
            }
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = p;
            if (p != null)
            {
                p.m_children.Add(this);
            }
            // Only the world position is kept in this stub and localScale is left as it was, while
            // Unity's SetParent with worldPositionStays also changes local scale and rotation so
            // the world scale and rotation stay.
            if (worldPositionStays)
            {
                position = world;
            }
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive != nowActive)
            {
                if (nowActive)
                {
                    GameObject.Activate(gameObject);
                }
                else
                {
                    GameObject.Deactivate(gameObject);
                }
            }
        }
    }
}
