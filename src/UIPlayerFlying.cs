/*
 * Animator state behaviour that moves the select-ground camera transform back to local zero when
 * its state exits, writing only if it has moved; the enter and update hooks do nothing.
 */
using UnityEngine;

public class UIPlayerFlying : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (SelectGroundCamera.Instance.myTF.localPosition != Vector3.zero)
        {
            SelectGroundCamera.Instance.myTF.localPosition = Vector3.zero;
        }
    }
}
