/*
 * Marks the player as in the CG2 state and switches to Move once normalizedTime passes 1, meaning
 * one full play of the clip. The exit, root motion and IK overrides have empty bodies and add no
 * behaviour.
 */
using UnityEngine;

public class AnimatorPlayerCG2 : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.CG2;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime > 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    override public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    }

    override public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    }
}
