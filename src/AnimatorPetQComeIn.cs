/*
 * Records ComeIn as the pet's state on entry and returns the pet to Idle once the clip's
 * normalized time passes 1, meaning after one full play.
 */
using UnityEngine;

public class AnimatorPetQComeIn : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        Pet.Instance.stateType = PetStateType.ComeIn;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime > 1)
            Pet.Instance.SetAnimation(PetStateType.Idle);
    }
}
