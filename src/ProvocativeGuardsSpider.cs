/*
 * Caches the GuardsSpider when provocation starts. When provocation ends, it returns the spider to
 * Patrol if it was patrolling, and otherwise to Move.
 */
using UnityEngine;
using DG.Tweening;

public class ProvocativeGuardsSpider : ProvocativeNormalEnemy
{
    private GuardsSpider guardsSpider;
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (guardsSpider == null)
            guardsSpider = animator.transform.parent.GetComponent<GuardsSpider>();
    }

    protected override void AfterProvocative(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (guardsSpider.isPatrol)
        {
            target.ChangeState(Enemy.StateType.Patrol);
        }
        else
        {
            target.ChangeState(Enemy.StateType.Move);
        }
    }
}
