/*
 * Marks the player as in the CG1 state on entry and, once the clip has passed one full play
 * (normalizedTime above 1), hands control back to Move; the exit body is empty.
 */
using UnityEngine;

public class AnimatorPlayerCG1 : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.CG1;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(stateInfo.normalizedTime > 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       
    }
}
