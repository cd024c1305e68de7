/*
 * Marks the player as back-flying when the state is entered, then switches the player to Move once
 * it is grounded and the clip has played through at least once.
 */
using UnityEngine;

public class AnimatorPetBackFly : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        Player.Instance.stateType = PlayerStateType.BackFly;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.BackFly)
            return;
        // Both conditions must hold, so a clip that ends mid-air keeps the back-fly state until
        // landing.
        if (Player.Instance.isGround && stateInfo.normalizedTime >= 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
        }
    }
}
