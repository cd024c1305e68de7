// Stand-in for the engine's UnityEvent: a list of runtime listeners called in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        // Runtime listeners are not serialized, so a clone of the owner does not carry them over.
        [NonSerialized]
        private List<UnityAction> m_Listeners;

        public void AddListener(UnityAction call)
        {
            if (m_Listeners == null)
            {
                m_Listeners = new List<UnityAction>();
            }
            m_Listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            if (m_Listeners != null)
            {
                m_Listeners.Remove(call);
            }
        }

        /// <summary>Calls every listener. An exception goes to the caller (ExecuteEvents logs it).</summary>
        public void Invoke()
        {
            if (m_Listeners == null)
            {
                return;
            }
            foreach (UnityAction call in m_Listeners.ToArray())
            {
                call();
            }
        }
    }
}
