/*
 * After a hit, a grounded minion dies when its hp is at or below zero and is otherwise set back;
 * while airborne nothing happens here.
 */
using UnityEngine;

public class HurtXiaoDi : HurtNormalEnemy
{
    protected override void AfterHurt(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target.isGround==false)
        {
            return;
        }
        if (target.curHp <= 0f)
        {
            this.target.ChangeState(Enemy.StateType.Dead);
        }
        else
        {
            this.target.SetBack();
        }
    }
}
