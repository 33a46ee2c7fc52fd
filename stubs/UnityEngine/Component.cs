// Stand-in for UnityEngine (the engine): a plain engine, not Unity. Component, Behaviour and MonoBehaviour.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        internal override bool IsDestroyed
        {
            get { return m_destroyed || m_gameObject == null || m_gameObject.m_destroyed; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal bool m_awake;
        internal bool m_started;
        internal bool m_enabledState; // OnEnable ran and OnDisable has not yet

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                if (IsDestroyed || !gameObject.activeInHierarchy)
                {
                    return;
                }
                if (value)
                {
                    OnBecameActive();
                }
                else if (m_enabledState)
                {
                    m_enabledState = false;
                    Engine.Send(this, Engine.Msg.OnDisable);
                }
            }
        }

        // Awake once, then OnEnable if enabled; called when the object is (or becomes) active in hierarchy.
        internal void OnBecameActive()
        {
            if (!m_awake)
            {
                m_awake = true;
                Engine.Send(this, Engine.Msg.Awake);
            }
            if (m_enabled && !m_enabledState && !IsDestroyed && gameObject.activeInHierarchy)
            {
                m_enabledState = true;
                Engine.Send(this, Engine.Msg.OnEnable);
            }
        }

        internal void OnBecameInactive()
        {
            if (m_enabledState)
            {
                m_enabledState = false;
                Engine.Send(this, Engine.Msg.OnDisable);
            }
            if (this is MonoBehaviour mb)
            {
                Engine.StopCoroutines(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            if (IsDestroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_owner == this)
            {
                routine.Stop();
            }
        }
    }
}
