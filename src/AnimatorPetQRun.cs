/*
 * Records Run as the pet's state on entry; while the pet is searching for an enemy, it copies the
 * player's rotation onto the pet each frame.
 */
using UnityEngine;

public class AnimatorPetQRun : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        Pet.Instance.stateType = PetStateType.Run;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(Pet.Instance.IsSearchForEnemy)
            Pet.Instance.curTransform.rotation = Player.Instance.curTransform.rotation;
    }
}
