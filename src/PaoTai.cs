/*
 * Implements a stationary turret enemy. It faces the player each frame and fires a pooled
 * PaoTaiBullet every shootCD seconds. When CameraManager reports that the turret may not remain,
 * it hits itself through ReceiveAttack. It accepts every hit, never defends, and deactivates when
 * its HP runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;

public class PaoTai : Enemy
{
    public float shootCD;
    private float shootTm;
    public GameObject bullet;
    public Transform bulletPoint;


    protected override void InitData()
    {
        isBorned = true;
        // With a zero shootTm, the first shot fires on the first update once Time.time is above
        // zero.
        shootTm = 0;
    }

    protected override void SubUpdate()
    {
        LookatPlayer();
        Shoot();
        CheckDestory();
    }

    private void Shoot()
    {
        if (Time.time > shootTm)
        {
            shootTm = Time.time + shootCD;
            PaoTaiBullet bul = ResourcePool.Instance.Spawn(bullet, bulletPoint.position, curTransform.rotation).GetComponent<PaoTaiBullet>();
            bul.SetInit(this, target);
        }
    }

    private void LookatPlayer()
    {
        // Equal z turns the turret toward decreasing z, since there is no dead zone.
        if (target.curTransform.position.z > curTransform.position.z)
        {
            if (!IsLookRight)
            {
                Rotate(Vector3.forward);
            }
        }
        else
        {
            if (IsLookRight)
            {
                Rotate(Vector3.back);
            }
        }
    }

    private void CheckDestory()
    {
        // Sends a 10001-damage, attacker-less attack through ReceiveAttack. SetRealHurt then
        // deactivates the turret if that leaves it with no HP.
        if (!CameraManager.Instance.CheckDeath(curTransform, CameraManager.Instance.flyShootSpeed))
        {
            AttackParam attackParam = new AttackParam();
            attackParam.SetDamage(10001);
            ReceiveAttack(attackParam, null);
        }
    }



    protected override bool GetIsCanReceive(AttackParam attackParam)
    {
        return true;
    }

    protected override void GetDefense(AttackParam attackParam)
    {
        isDefense = false;
    }

    protected override void SetRealHurt(AttackParam attackParam)
    {
        base.SetRealHurt(attackParam);
        if (isNoHp) 
        {
            this.gameObject.SetActive(false);
        }
    }

    protected override bool GetIsCanShowHurt(AttackParam attackParam)
    {
        if (attackParam.damage > 0 && !curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce))
        {
            Flash();
        }
        ShowBlood();
        return false;
    }
}
