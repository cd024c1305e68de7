/*
 * Entering the death state hides and releases any live shield of the parent DefenseEnemy.
 */
using UnityEngine;

public class DeadDefenseEnemy : DeadNormalEnemy
{
    private DefenseEnemy defenseEnemy;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (defenseEnemy == null)
        {
            defenseEnemy = animator.transform.parent.GetComponent<DefenseEnemy>();
        }
        if (defenseEnemy.defenseObj != null)
        {
            defenseEnemy.defenseObj.gameObject.SetActive(false);
            // With the reference cleared, later checks such as JudgeAttackShield treat the shield
            // as gone.
            defenseEnemy.defenseObj = null;
        }
    }

}
