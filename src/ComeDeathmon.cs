/*
 * Entry state for the Deathmon. After the base setup, it places the boss at normalHeight on the
 * target's trackX with gravity off. When the come-in finishes, it marks the boss as born and at
 * height, then switches to Fly.
 */
using UnityEngine;
using DG.Tweening;

public class ComeDeathmon : ComeNormalEnemy
{
    private Deathmon deathmon;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.StateEnter(animator, stateInfo, layerIndex);
        if (deathmon == null) { deathmon = animator.transform.parent.GetComponent<Deathmon>(); }
        Tool.SetPositionY(deathmon.curTransform, deathmon.normalHeight);
        Tool.SetPositionX(deathmon.curTransform, target.trackX);
        deathmon.isGravity = false;
    }

    protected override void AfterCome(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        deathmon.isBorned = true;
        deathmon.isReachH = true;
        target.ChangeState(Enemy.StateType.Fly);
    }
}
