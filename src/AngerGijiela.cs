/*
 * Ends a Gijiela's anger animation. It finds the Gijiela on the animator's parent, and once the
 * clip has played through while the enemy is still in Anger, it switches the enemy to Move.
 */
using UnityEngine;

public class AngerGijiela : StateMachineBehaviour
{
    Gijiela target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Gijiela>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        else if (target.curStateType != Enemy.StateType.Anger)
        {
            return;
        }

        // normalizedTime reaches 1 at the end of the clip's first play, so the switch happens on
        // the first update after the anger clip finishes.
        if (stateInfo.normalizedTime >= 1f)
        {
            target.ChangeState(Enemy.StateType.Move);
        }
    }
}
