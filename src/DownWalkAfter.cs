/*
 * FindTargetTuJi variant for AfterShootEnemy. It caches the AfterShootEnemy from the animator's
 * parent on first entry. On reaching the target it clears isDownState, so hits are accepted again,
 * before running the base reach handling.
 */
using UnityEngine;
using DG.Tweening;

public class DownWalkAfter : FindTargetTuJi
{
    private AfterShootEnemy afterShootEnemy;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (afterShootEnemy == null)
        {
            afterShootEnemy = animator.transform.parent.GetComponent<AfterShootEnemy>();
        }
    }
    protected override void ReachTarget(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        afterShootEnemy.isDownState = false;
        base.ReachTarget(animator, stateInfo, layerIndex);
    }
}
