/*
 * Idle state for FlyEnemy. An ice debuff grounds the enemy and pushes it with DoForceMove every
 * frame. Zero hp goes to Dead. Otherwise, after idleCd runs out, the enemy rejoins the formation
 * it is heading for, leaves its current formation to find the player, or starts moving. The
 * field's initial 1 is replaced by 0.3 on each entry.
 */
using UnityEngine;

/// <summary>
/// 艾灵哥待机状态
/// </summary>
public class IdleFlyEnemy : StateMachineBehaviour
{
    protected FlyEnemy target;
    private float idleCd = 1f;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(target == null)
        {
            target = animator.transform.parent.GetComponent<FlyEnemy>();
        }
        idleCd = 0.3f;
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Idle)
        {
            return;
        }
        if(target.curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce))
        {
            // Gravity is switched on only once; later frozen frames just keep forcing movement.
            if(!target.isGravity)
            {
                target.isGravity = true;
                if(target.isFormation)
                {
                    target.isFormationMove = false;
                    target.isAttackPre = false;
                    // ReturnPool reparents the enemy and restores the controller, but isFormation
                    // stays set here.
                    target.ReturnPool();
                }
            }
            target.DoForceMove();
            return;
        }
        if(target.curHp <= 0f)
        {
            target.ChangeState(Enemy.StateType.Dead);
            return;
        }
        idleCd -= Time.deltaTime;
        if(idleCd <= 0f)
        {
            if(target.isWantToJoin)
            {
                target.ChangeState(Enemy.StateType.ToFormation);
            }
            else if(target.isFormation)
            {
                // This is like OverFormation without the reparenting: a 30-second fly timer,
                // formation off, and isFindTarget blocking hits and the fly timer.
                target.curTimeToFly = 30f;
                target.isFormation = false;
                target.isFindTarget = true;
                target.ChangeState(Enemy.StateType.FindTarget);
            }
            else
            {
                target.ChangeState(Enemy.StateType.Move);
            }
        }
    }
}
