/*
 * Entry hook for a ComeNormalEnemy variant that snaps the enemy's x to its trackX before the base
 * entry logic runs.
 */
using UnityEngine;

public class ComeEqualX : ComeNormalEnemy
{
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Vector3 pos = target.curTransform.position;
        pos.x = target.trackX;
        target.curTransform.position = pos;
        base.StateEnter(animator, stateInfo, layerIndex);
    }
}
