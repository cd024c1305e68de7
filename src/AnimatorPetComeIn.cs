/*
 * Animator state behaviour that looks up the PetSkill on the animator's parent on entry and caches
 * it; its update and exit callbacks do nothing.
 */
using UnityEngine;

public class AnimatorPetComeIn : StateMachineBehaviour
{
    PetSkill target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        // The lookup runs only while nothing is cached, so later entries reuse the first result.
        if (target == null)
            target = animator.transform.parent.GetComponent<PetSkill>();
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

    }
}
