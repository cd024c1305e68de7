/*
 * Implements a stationary turret enemy that is marked born at once. Every frame it faces the
 * player along z and fires on a cooldown. Each shot spawns a pooled projectile carrying its
 * EffectCollider setup from animaPoint and specialAttack. It accepts every hit and never defends,
 * and it deactivates itself when its HP runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;

public class Fort : Enemy
{
    public float shootCD;
    private float shootTm;
    public GameObject bullet;
    public Transform bulletPoint;
    public AnimaPoint animaPoint;
    public SpecialAttack specialAttack;

    protected override void InitData()
    {
        isBorned = true;
        // A zero shootTm makes the first shot fire on the first update once Time.time is above
        // zero.
        shootTm = 0;
    }

    protected override void SubUpdate()
    {
        LookatPlayer();
        Shoot();
    }

    private void Shoot()
    {
        if (Time.time > shootTm)
        {
            // The next shot time is set before spawning, giving one shot per shootCD seconds.
            shootTm = Time.time + shootCD; 
            EffectCollider bul = ResourcePool.Instance.Spawn(bullet, bulletPoint.position, curTransform.rotation).GetComponent<EffectCollider>();
            bul.SetInit(this, target, animaPoint, specialAttack);
        }
    }

    private void LookatPlayer()
    {
        // There is no dead zone, so equal z turns the turret toward decreasing z.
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
        // After the base damage is applied, the turret is deactivated as soon as it has no HP.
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
