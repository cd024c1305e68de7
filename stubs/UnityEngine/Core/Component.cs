// Engine stand-in: Component, Behaviour and the lookups a component makes on its GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_EnabledCalled;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject != null ? m_GameObject.transform : null; }
        }

        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : base.name; }
            set
            {
                if (m_GameObject != null)
                {
                    m_GameObject.name = value;
                }
            }
        }

        /// <summary>Whether the engine runs this component's callbacks now.</summary>
        internal virtual bool IsRunning
        {
            get { return m_GameObject != null && m_GameObject.activeInHierarchy; }
        }

        /// <summary>Per-frame work of a built-in component, after Update and coroutines, before LateUpdate.</summary>
        internal virtual void OnEngineFrame()
        {
        }

        public bool CompareTag(string tag)
        {
            return m_GameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_GameObject.GetComponentInParent<T>();
        }

        public T[] GetComponentsInParent<T>()
        {
            // Components on inactive GameObjects are included here. Unity's GetComponentsInParent
            // leaves them out unless includeInactive is true.
            List<T> found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (Component c in t.gameObject.m_Components)
                {
                    if (c.Alive && c is T)
                    {
                        found.Add((T)(object)c);
                    }
                }
            }
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (m_Awoken && m_GameObject != null && m_GameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        Engine.CallEnable(this);
                    }
                    else
                    {
                        Engine.CallDisable(this);
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
        }

        internal override bool IsRunning
        {
            get { return isActiveAndEnabled; }
        }
    }
}
