/*
 * Drops a BirdonBoss out of flight. Entry re-enables gravity, zeroes curGroundDamage and picks the
 * next attack and skill, then updates in FlyDown wait until isGround is true and switch to WakeUp.
 */
using UnityEngine;

public class FlyDownBirdon : StateMachineBehaviour
{
    private BirdonBoss target = null;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BirdonBoss>();
        }
        target.isGravity = true;
        target.curGroundDamage = 0;
        target.ChoseNextAttack();
        target.ChoseNextSkill();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }


        // Any other current state leaves the landing check idle.
        if (target.curStateType != Enemy.StateType.FlyDown) return;

        if (target.isGround)
        {
            target.ChangeState(Enemy.StateType.WakeUp);
        }
    }


}
