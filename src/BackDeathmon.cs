/*
 * Runs an enemy's back-off animator state. On entry it caches the Enemy on the animator's parent,
 * gives it a negative move speed, copies its back duration and records which side of the player it
 * is on. Each update moves it backwards until one of three things happens: the timer runs out, the
 * player crosses to its other side, or it hits a wall. It then switches to Fly, or to Idle after a
 * wall. Exiting the state swaps the enemy's Left/Right move mode.
 */
using UnityEngine;
using DG.Tweening;

public class BackDeathmon : StateMachineBehaviour
{
    private float backTime = 0f;
    private Enemy target;
    private bool isLeftOfPlayer;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The Enemy is looked up once on the animator's parent and reused on later entries.
        if (target == null) { target = animator.transform.parent.GetComponent<Enemy>(); }
        // DoMove receives this negative speed on every update, so the enemy moves opposite to
        // normal walking.
        target.moveSpeed = -target.walkSpeed;
        // This local copy is counted down separately; setting it to -1 is how the update forces
        // the retreat to end.
        this.backTime = target.backTime;
        target.LookTarget();
        //判断后撤时是在玩家的左侧或者右侧
        isLeftOfPlayer = target.DistanceToPlayer<0 ? true : false;
    }
    /// <summary>
    /// 触动时
    /// </summary>
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex); return;
        }
        // The update acts only while the enemy's own state is Back, so a lingering animator state
        // does nothing after another state is chosen.
        if (target.curStateType != Enemy.StateType.Back) { return; }
        if (target.isCollideWall)
        {
            target.isRetreat = false;
            target.ChangeState(Enemy.StateType.Idle);
        }
        else
        {
            //判断玩家是在自己的左侧还是右侧，只要玩家切换了位置便立即停止撤退
            if (target.DistanceToPlayer >0)
            {
                // Example: the back-off starts at DistanceToPlayer -3, so isLeftOfPlayer is true;
                // once it reads +2, backTime becomes -1 and the branch below switches to Fly.
                if (isLeftOfPlayer) { backTime = -1; }
            }
            else
            {
                if (!isLeftOfPlayer) { backTime = -1; } 
            }

            if (this.backTime > 0)
            {
                this.backTime -= Time.deltaTime;
                target.DoMove(target.moveSpeed);
            }
            else
            {
                target.isRetreat = false;
                target.ChangeState(Enemy.StateType.Fly);
            }
        }
    }
    /// <summary>
    /// Left and Right are swapped on each exit; any other move mode is left as it is.
    /// </summary>
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target.moveMode == Enemy.MoveMode.Left)
        {
            target.moveMode = Enemy.MoveMode.Right;
        }
        else if (target.moveMode == Enemy.MoveMode.Right)
        {
            target.moveMode = Enemy.MoveMode.Left;
        }
    }
}
