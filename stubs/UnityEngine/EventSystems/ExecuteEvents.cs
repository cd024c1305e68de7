// Stand-in for the engine's ExecuteEvents: sends an event to every enabled component of a GameObject that
// implements the handler interface. A handler that throws is logged and the others still get the event.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        private static readonly EventFunction<IPointerClickHandler> s_PointerClickHandler = Execute;

        public static EventFunction<IPointerClickHandler> pointerClickHandler
        {
            get { return s_PointerClickHandler; }
        }

        private static void Execute(IPointerClickHandler handler, BaseEventData eventData)
        {
            handler.OnPointerClick((PointerEventData)eventData);
        }

        /// <summary>Returns whether any component handled the event.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null)
            {
                return false;
            }
            List<T> handlers = new List<T>();
            foreach (Component c in target.m_Components)
            {
                Behaviour b = c as Behaviour;
                if (c is T && c.Alive && (b == null || b.isActiveAndEnabled))
                {
                    handlers.Add((T)(object)c);
                }
            }
            foreach (T handler in handlers)
            {
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return handlers.Count > 0;
        }
    }
}
