// Stand-in for UnityEngine (the engine): a plain engine, not Unity. GameObject: a named, activatable holder of components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only name, active state, components and the transform tree are modelled here, and Unity's
    /// tag, layer, Find and SendMessage members have no counterpart.
    /// </summary>
    public class GameObject : Object
    {
        private readonly List<Component> m_components = new List<Component>();
        private readonly Transform m_transform;
        private bool m_activeSelf;
        internal bool m_dying;
        internal bool m_keepOnLoad;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool active)
        {
            this.name = name;
            m_activeSelf = active;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            Engine.Register(this);
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_activeSelf || m_dying || m_destroyed)
                {
                    return false;
                }
                Transform p = m_transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public IReadOnlyList<Component> Components
        {
            get { return m_components; }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_activeSelf = value;
            bool now = activeInHierarchy;
            if (was != now)
            {
                if (now)
                {
                    Activate(this);
                }
                else
                {
                    Deactivate(this);
                }
            }
        }

        // Wakes and enables a tree that just became active in hierarchy (depth-first, per object in component order).
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (c is Behaviour b && !b.IsDestroyed)
                {
                    b.OnBecameActive();
                }
            }
            foreach (Transform child in go.m_transform.Children())
            {
                if (go.activeInHierarchy && child.gameObject.activeSelf)
                {
                    Activate(child.gameObject);
                }
            }
        }

        // Disables a tree that just became inactive in hierarchy; its coroutines stop.
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is Behaviour b && !b.IsDestroyed)
                {
                    b.OnBecameInactive();
                }
            }
            foreach (Transform child in go.m_transform.Children())
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (m_destroyed)
            {
                return null;
            }
            if (type == typeof(Transform))
            {
                return m_transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in req.Types)
                {
                    if (needed != null && GetComponent(needed) == null)
                    {
                        AddComponent(needed);
                    }
                }
            }
            Component c = AddComponentRaw(type);
            if (c is Behaviour b && activeInHierarchy)
            {
                b.OnBecameActive();
            }
            return c;
        }

        // Adds a component without running any lifecycle (used by AddComponent and Instantiate).
        internal Component AddComponentRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is Behaviour b)
            {
                Engine.RegisterBehaviour(b);
            }
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            m_components.Remove(c);
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c) && !c.IsDestroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T t && !c.IsDestroyed)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (m_destroyed || (!includeInactive && !activeInHierarchy))
            {
                return default(T);
            }
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in m_transform.Children())
            {
                found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        private void Collect<T>(List<T> list, bool includeInactive)
        {
            if (m_destroyed || (!includeInactive && !activeInHierarchy))
            {
                return;
            }
            foreach (Component c in m_components)
            {
                if (c is T t && !c.IsDestroyed)
                {
                    list.Add(t);
                }
            }
            foreach (Transform child in m_transform.Children())
            {
                child.gameObject.Collect(list, includeInactive);
            }
        }
    }
}
