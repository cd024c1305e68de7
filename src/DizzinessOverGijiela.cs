/*
 * When dizziness ends, a Gijiela always goes straight back to Move.
 */
using UnityEngine;

public class DizzinessOverGijiela : DizzinessOverNormalEnemy
{
    protected override void AfterDizziness(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.ChangeState(Enemy.StateType.Move);
    }
}
