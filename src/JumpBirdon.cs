/*
 * Reuses the normal jump as the take-off into flight when isCanSetFly is set, and otherwise
 * behaves as the base jump.
 */
using UnityEngine;

/// <summary>
/// 飞雀跳跃
/// </summary>
public class JumpBirdon : JumpNormalEnemy
{
    private BirdonBoss birdon = null;
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (birdon == null)
        {
            birdon = animator.transform.parent.GetComponent<BirdonBoss>();
        }
        // For a take-off, the base entry is skipped entirely.
        if (!birdon.isCanSetFly)
        {
            base.StateEnter(animator, stateInfo, layerIndex);
        }
    }

    protected override void StateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (birdon.isCanSetFly)
        {
            // Once vertical speed falls to 1 or below, the flag is cleared so the next jump is an
            // ordinary one, and flight begins.
            if (birdon.curSpeedY <= 1)
            {
                //本次转换形态完成
                birdon.isCanSetFly = false;

                //当切换成飞行形态时会重置伤害的地面伤害值，防止被地面眩晕时会跳出浮空状态。
                birdon.curGroundDamage = 0;

                birdon.ChangeState(Enemy.StateType.Fly);
            }
        }
        else
        {
            base.StateUpdate(animator, stateInfo, layerIndex);
        }
    }
}
