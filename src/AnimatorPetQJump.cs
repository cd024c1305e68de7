/*
 * Records Jump as the pet's state on entry and switches the pet to Down once the jump clip
 * completes.
 */
using UnityEngine;

public class AnimatorPetQJump : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        Pet.Instance.stateType = PetStateType.Jump;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Pet.Instance.stateType != PetStateType.Jump)
            return;
        // Reads the pet's stored animaInfo rather than this callback's stateInfo to decide when
        // the clip is done.
        if (Pet.Instance.animaInfo.normalizedTime > 1)
        {
            Pet.Instance.SetAnimation(PetStateType.Down);
        }
    }
}
