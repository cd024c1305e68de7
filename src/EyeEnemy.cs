/*
 * An enemy that each frame is hit for 10001 damage when the camera manager's CheckDeath fails.
 * Otherwise it turns to follow its target along z: it switches to Move when the target is further
 * along +z and to Back when it is not. It never defends. Each accepted hit shows blood, and
 * flashes only for positive damage without ice.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using DG.Tweening;

/// <summary>
/// 眼睛精灵
/// </summary>
public class EyeEnemy : Enemy
{
    protected override void SubUpdate()
    {
        CheckDeath();
        CheckPlayerZ();
    }
    /// <summary>
    /// 判断是否接触死亡墙
    /// </summary>
    private void CheckDeath()
    {
        if (!CameraManager.Instance.CheckDeath(curTransform, CameraManager.Instance.flyShootSpeed))
        {
            AttackParam attackParam = new AttackParam();
            attackParam.SetDamage(10001f);
            ReceiveAttack(attackParam, null);
        }
    }
    /// <summary>
    /// 判断角色与眼仙子方向关系
    /// </summary>
    private void CheckPlayerZ()
    {
        // Rotate and the state change run only when the facing disagrees with the target's side,
        // so the state is not re-entered every frame.
        if (curTransform.position.z < target.curTransform.position.z)
        {
            if (IsLookRight)
            {
                return;
            }
            Rotate(Vector3.forward);
            ChangeStateOut(StateType.Move);
        }
        else
        {
            if (!IsLookRight)
            {
                return;
            }
            Rotate(Vector3.back);
            ChangeStateOut(StateType.Back);
        }
    }

    protected override bool GetIsCanReceive(AttackParam attackParam)
    {
        if (!isBorned || isDead || (isNoHp && Time.time >= deadTm))
        {
            return false;
        }
        return true;
    }
    protected override void GetDefense(AttackParam attackParam)
    {
        isDefense = false;
    }
    /// <summary>
    /// 接触后闪烁
    /// </summary>
    /// <param name="attackParam"></param>
    /// <returns></returns>
    protected override bool GetIsCanShowHurt(AttackParam attackParam)
    {
        if (attackParam.damage > 0 && !curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce))
        {
            Flash();
        }
        ShowBlood();
        // Flash and blood are handled here, and the result is always false.
        return false;
    }
}
