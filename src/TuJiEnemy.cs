/*
 * Implements an enemy that sends itself a large attack whenever CameraManager reports it may not
 * remain. It rejects hits before birth and after death, never defends, and flashes on hits.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;


public class TuJiEnemy : Enemy
{

    protected override void SubUpdate()
    {
        CheckDeath();
    }

    private void CheckDeath()
    {
        if (!CameraManager.Instance.CheckDeath(curTransform, CameraManager.Instance.flyShootSpeed))
        {
            AttackParam attackParam = new AttackParam();
            attackParam.SetDamage(10001);
            ReceiveAttack(attackParam, null);
        }
    }

    protected override bool GetIsCanReceive(AttackParam attackParam)
    {
        // Also rejected once HP is gone and Time.time has reached deadTm.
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

    protected override bool GetIsCanShowHurt(AttackParam attackParam)
    {
        // Flashes on positive damage unless the ice debuff is active. It always shows blood and
        // returns false.
        if (attackParam.damage > 0 && !curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce))
        {
            Flash();
        }
        ShowBlood();
        return false;
    }
}
