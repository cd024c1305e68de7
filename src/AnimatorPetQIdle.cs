/*
 * Records Idle as the pet's state on entry; its per-frame update does nothing, so the pet leaves
 * Idle only through outside calls.
 */
using UnityEngine;

public class AnimatorPetQIdle : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        Pet.Instance.stateType = PetStateType.Idle;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
