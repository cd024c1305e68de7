/*
 * Records Escape as the pet's state on entry and returns the pet to Idle once the clip's
 * normalized time reaches 1.
 */
using UnityEngine;

public class AnimatorPetQEscape : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        Pet.Instance.stateType = PetStateType.Escape;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1)
            Pet.Instance.SetAnimation(PetStateType.Idle);
    }

}
