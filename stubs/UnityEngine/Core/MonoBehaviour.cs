// Engine stand-in: MonoBehaviour, the base of the game's scripts: coroutines, Invoke and print. The engine calls
// the scripts' Awake/OnEnable/Start/Update/LateUpdate/FixedUpdate/OnDisable/OnDestroy (see Engine).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (m_GameObject == null || !m_GameObject.activeInHierarchy || m_Destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            m_Coroutines.Add(c);
            Engine.StartRoutine(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && m_Coroutines.Remove(routine))
            {
                routine.m_Done = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in m_Coroutines)
            {
                c.m_Done = true;
            }
            m_Coroutines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            Engine.ScheduleInvoke(this, methodName, time);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
