// Stand-in for the engine's Animator. The controller asset (states, clips, transitions, parameters'
// effects) is missing, so the Animator keeps only what scripts tell it: the parameters set, the state
// named by Play, and that state's normalizedTime, advanced each frame by scaled time times speed over a
// state length of 1 second. As in the engine, a Play takes effect on the Animator's next update (the
// engine frame after it). StateMachineBehaviours attached to a state with AddStateBehaviour get
// OnStateExit as their state is left, OnStateEnter as theirs is entered, and OnStateUpdate each later
// frame while it lasts. As in the engine, each Animator has its own behaviours: a clone made by
// Instantiate gets copies of them when it first uses them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>Seconds a state lasts: the clips are missing.</summary>
        private const float StateLength = 1f;

        private Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        private string m_State = "";
        private float m_NormalizedTime;
        private bool m_Entered;
        private bool m_HasPending;
        private string m_PendingState;
        private float m_PendingTime;
        // Not copied by Instantiate: a clone shares it until it copies the behaviours for itself (Own).
        private States m_States = new States();

        /// <summary>The behaviours by state and the Animator they belong to.</summary>
        private class States
        {
            public Animator Owner;
            public readonly List<KeyValuePair<string, StateMachineBehaviour>> List = new List<KeyValuePair<string, StateMachineBehaviour>>();
        }

        public float speed = 1f;
        public AnimatorUpdateMode updateMode;

        /// <summary>The controller asset is missing; the host attaches behaviours to states in code.</summary>
        public void AddStateBehaviour(string stateName, StateMachineBehaviour behaviour)
        {
            Own().List.Add(new KeyValuePair<string, StateMachineBehaviour>(stateName, behaviour));
        }

        /// <summary>This Animator's behaviours; a clone's first use copies the ones it was cloned with.</summary>
        private States Own()
        {
            if (m_States.Owner != this)
            {
                States own = new States { Owner = this };
                foreach (KeyValuePair<string, StateMachineBehaviour> pair in m_States.List)
                {
                    StateMachineBehaviour copy = m_States.Owner == null ? pair.Value : (StateMachineBehaviour)Instantiate(pair.Value);
                    own.List.Add(new KeyValuePair<string, StateMachineBehaviour>(pair.Key, copy));
                }
                m_States = own;
            }
            return m_States;
        }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            List<T> found = new List<T>();
            foreach (KeyValuePair<string, StateMachineBehaviour> pair in Own().List)
            {
                if (pair.Value is T && !found.Contains((T)pair.Value))
                {
                    found.Add((T)pair.Value);
                }
            }
            return found.ToArray();
        }

        public void SetBool(string name, bool value)
        {
            m_Parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            m_Parameters[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            m_Parameters[name] = value;
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        /// <summary>
        /// Goes to the state at normalizedTime on the next update. Without a time the state starts at 0,
        /// unless it is already the state, which then goes on.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if ((m_HasPending ? m_PendingState : m_State) == stateName)
                {
                    return;
                }
                normalizedTime = 0f;
            }
            m_HasPending = true;
            m_PendingState = stateName;
            m_PendingTime = normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_State, m_NormalizedTime, StateLength);
        }

        internal override void OnEngineFrame()
        {
            if (m_HasPending)
            {
                m_HasPending = false;
                string next = m_PendingState;
                float nextTime = m_PendingTime;
                if (m_Entered)
                {
                    AnimatorStateInfo leftInfo = GetCurrentAnimatorStateInfo(0);
                    CallBehaviours(m_State, b => b.OnStateExit(this, leftInfo, 0));
                }
                m_State = next;
                m_NormalizedTime = nextTime;
                m_Entered = true;
                AnimatorStateInfo info = GetCurrentAnimatorStateInfo(0);
                CallBehaviours(m_State, b => b.OnStateEnter(this, info, 0));
            }
            else
            {
                m_NormalizedTime += Time.deltaTime * speed / StateLength;
                if (m_Entered)
                {
                    AnimatorStateInfo info = GetCurrentAnimatorStateInfo(0);
                    CallBehaviours(m_State, b => b.OnStateUpdate(this, info, 0));
                }
            }
        }

        /// <summary>Calls the state's behaviours; one that throws is logged and the others still run.</summary>
        private void CallBehaviours(string state, Action<StateMachineBehaviour> call)
        {
            foreach (KeyValuePair<string, StateMachineBehaviour> pair in Own().List.ToArray())
            {
                if (pair.Key != state || pair.Value == null)
                {
                    continue;
                }
                try
                {
                    call(pair.Value);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
