/*
 * On entering the absorbed state, it looks up the parent DefenseEnemy once and calls its
 * OverDefense on every entry.
 */
using UnityEngine;

public class AdsorptionDefenseEnemy : AdsorptionNormalEnemy
{
    private DefenseEnemy defenseEnemy;
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (defenseEnemy == null)
        {
            defenseEnemy = animator.transform.parent.GetComponent<DefenseEnemy>();
        }
        defenseEnemy.OverDefense();
    }
}
