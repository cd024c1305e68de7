/*
 * Drives the pet's attack state. On entry it places the pet beside the player, faces it toward the
 * current enemy and shows the attack object. Each frame it turns toward that enemy, or falls back
 * to Idle once there is none. On exit it hides the attack object and resets the pet's facing.
 */
using UnityEngine;

public class AnimatorPetQAttack : StateMachineBehaviour
{
    private Vector3 AutoAttackV3;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        Pet.Instance.stateType = PetStateType.Attack;
        // Takes x and z from the player but keeps the height of TargetTF.
        Pet.Instance.curTransform.position = new Vector3(Player.Instance.curTransform.position.x, Pet.Instance.TargetTF.position.y, Pet.Instance.curTransform.position.z);
        // Faces +z with no rotation when the enemy is further along z, otherwise turns 180 degrees
        // about y.
        Pet.Instance.curTransform.eulerAngles = Pet.Instance.CurAttackEnemy.curTransform.position.z > Pet.Instance.curTransform.position.z ? Vector3.zero : new Vector3(0,180,0);
        Pet.Instance.attack.gameObject.SetActive(true);
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Pet.Instance.CurAttackEnemy)
        {
            AutoAttackV3 = Pet.Instance.CurAttackEnemy.curTransform.position - Pet.Instance.curTransform.position;
            // Dropping the x offset keeps the look direction in the y-z plane, so the pet turns
            // only along z and in height.
            AutoAttackV3.x = 0;
            Pet.Instance.curTransform.rotation = Quaternion.Slerp(Pet.Instance.curTransform.rotation, Quaternion.LookRotation(AutoAttackV3), 10 * Time.deltaTime);
        }
        else
        {
            Pet.Instance.SetAnimation(PetStateType.Idle);
        }
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
        Pet.Instance.attack.gameObject.SetActive(false);
        // Leaves the pet facing world +z after the attack.
        Pet.Instance.curTransform.rotation = Quaternion.LookRotation(Vector3.forward);
    }
}
