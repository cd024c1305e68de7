// Stand-in for the tween engine's (DOTween's) hidden updater: a GameObject made on the first tween, kept across
// scene loads, whose Update advances every live tween by the frame's time (unscaled after SetUpdate(true)). Tweens
// whose target was destroyed are dropped. When the runner itself is destroyed every tween is dropped.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner s_Runner;
        private static readonly List<Tween> s_Tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (s_Runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<TweenRunner>();
            }
            s_Tweens.Add(t);
        }

        /// <summary>Kills the live tweens whose target is one of targets.</summary>
        internal static void Kill(bool complete, params Object[] targets)
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                foreach (Object target in targets)
                {
                    if (ReferenceEquals(t.target, target))
                    {
                        t.Stop(complete);
                    }
                }
            }
        }

        void Update()
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (t.killed)
                {
                    continue;
                }
                if (t.target == null)
                {
                    t.killed = true;
                    continue;
                }
                t.Step(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            s_Tweens.RemoveAll(t => t.killed);
        }

        void OnDestroy()
        {
            if (ReferenceEquals(s_Runner, this))
            {
                s_Runner = null;
                s_Tweens.Clear();
            }
        }
    }
}
