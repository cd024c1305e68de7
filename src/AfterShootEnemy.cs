/*
 * An enemy with a fixed lifetime. After `life` seconds from InitData it stops moving, because
 * DoMove returns early once the timeout flag is set. Each frame SubUpdate first asks the camera
 * manager whether the enemy may stay; if not, the enemy is hit for 10001 damage. It then checks
 * the timeout. Hits are refused while isDownState is set, the enemy never defends, and each
 * accepted hit shows blood and flashes only for positive damage without ice.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using DG.Tweening;
using System;

/// <summary>
/// 射击关卡中的敌人
/// </summary>
public class AfterShootEnemy : Enemy
{
    /// <summary>
    /// 生命周期
    /// </summary>
    public float life = 10f;
    /// <summary>
    /// 死亡期限
    /// </summary>
    private float deadTime;
    /// <summary>
    /// true：超过时间
    /// </summary>
    private bool isTimeOut;
    /// <summary>
    /// true：想要捡起角色，先停止移动
    /// </summary>
    [NonSerialized]
    public bool isDownState;

    protected override void InitData()
    {
        isDownState = false;
        //初始化时间
        deadTime = Time.time + life;
        isTimeOut = false;
    }

    protected override void SubUpdate()
    {
        CheckDeath();
        //判断死亡条件
        if (!isTimeOut && Time.time >= deadTime)
        {
            // The flag only goes from false to true here; InitData is what clears it again.
            isTimeOut = true;
        }
    }

    public override void DoMove(float speed)
    {
        if (isTimeOut)
        {
            // Once timed out, every move request through this override is dropped, so the enemy
            // stays where it stopped.
            return;
        }

        base.DoMove(speed);
    }
    /// <summary>
    /// 判断是否接触死亡墙
    /// </summary>
    private void CheckDeath()
    {
        if (!CameraManager.Instance.CheckDeath(curTransform, CameraManager.Instance.flyShootSpeed))
        {
            AttackParam attackParam = new AttackParam();
            // A failed CheckDeath is turned into an ordinary hit with no attacker, so death goes
            // through the same ReceiveAttack path as any other damage.
            attackParam.SetDamage(10001f);
            ReceiveAttack(attackParam, null);
        }
    }

    /// <summary>
    /// 判断是否可以受击
    /// </summary>
    /// <param name="attackParam"></param>
    /// <returns></returns>
    protected override bool GetIsCanReceive(AttackParam attackParam)
    {
        // isDownState is the one extra refusal compared with EyeEnemy; DownWalkAfter clears it on
        // reaching its target.
        if (!isBorned || isDead || isDownState || (isNoHp && Time.time >= deadTm))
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
    /// 闪烁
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
        // Flash and blood are done here, and the result is always false.
        return false;
    }
}
