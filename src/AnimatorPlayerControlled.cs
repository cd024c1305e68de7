/*
 * Behaviour for the controlled state; its one override, OnStateEnter, has an empty body.
 */
using UnityEngine;

/// <summary>
/// 被控制状态。
/// </summary>
public class AnimatorPlayerControlled : StateMachineBehaviour {

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
