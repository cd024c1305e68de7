/*
 * First QTE state for a boss. Entry turns off the anger and weak checks. Each time isCanQteAUp is
 * set, an update clears it and pushes the boss up with a force of 30 on y, so one flag gives one
 * push.
 */
using UnityEngine;

public class QteNormalA : StateMachineBehaviour
{
    Boss target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss>();
        }

        target.isCanCheckAngerHp = false;
        target.isCanCheckWeakTm = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        else if (target.curStateType != Enemy.StateType.QteNormalA)
        {
            return;
        }

        if (target.isCanQteAUp)
        {
            target.isCanQteAUp = false;
            target.AddForce(new Vector3(0, 30f, 0));
        }
    }
}
