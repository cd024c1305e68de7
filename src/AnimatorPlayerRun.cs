/*
 * Sets the player to Move on entry. As long as nothing else has changed the state, it requests the
 * Move animation again once isRun turns false.
 */
using UnityEngine;
/// <summary>
/// 持续运动状态
/// </summary>
public class AnimatorPlayerRun : StateMachineBehaviour
{

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Move;
        Debug.Log("AnimatorMove");
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.Move)
        {
            return;
        }
        if (!Player.Instance.isRun)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
        }
    }


}
