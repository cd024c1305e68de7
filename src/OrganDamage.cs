/*
 * Damage area that repeatedly opens for stayTm seconds and closes for openCD seconds. While open,
 * it hits one target on the chosen layers at most once every attackCD seconds. Update runs the
 * timers and clears curIsPauseAttack at each attack tick. OnTriggerStay consumes that flag on the
 * first matching collider and builds an AttackParam from animaPoint for it.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class OrganDamage : MonoBehaviour
{
    public enum AttackTargetType
    {
        Player,
        Enemy,
        All
    }

    public AttackTargetType targetType;
    public float openCD = 5f;
    public float stayTm = 5f;
    public float attackCD = 1f;
    public float delayCd = 1f;

    
    public AnimaPoint animaPoint;
    public SpecialAttack specialAttack;

    private float openTm;
    private bool isOpen;
    private float attackEndTm;

    private bool isStay;
    private float attackTm;
    private float delayTm;

    private bool curIsPauseAttack;

    private List<int> attackTargetLayer;

    private void Awake()
    {
        // Layers are fixed from targetType here, so changing targetType later has no effect.
        attackTargetLayer = new List<int>();

        GetAttackTargetLayer();
    }

    private void OnEnable()
    {
        isOpen = false;

        isStay = false;

        // Starting paused with openTm at 0 makes the area open on the first Update after enabling,
        // with no hit before delayCd.
        curIsPauseAttack = true;

        openTm = 0;
    }

    /// <summary>
    /// 得到被攻击的层级
    /// </summary>
    void GetAttackTargetLayer()
    {
        switch (targetType)
        {
            case AttackTargetType.Enemy:
                attackTargetLayer.Add(ConstData.EnemyLayer);
                break;
            case AttackTargetType.Player:
                attackTargetLayer.Add(ConstData.PlayerLayer);

                attackTargetLayer.Add(ConstData.PetLayer);
                break;
            case AttackTargetType.All:
                attackTargetLayer.Add(ConstData.EnemyLayer);

                attackTargetLayer.Add(ConstData.PlayerLayer);

                attackTargetLayer.Add(ConstData.PetLayer);
                break;
        }
    }

    void Update()
    {
        if (!isOpen)
        {
            if (Time.time >= openTm)
            {
                isOpen = true;

                isStay = true;

                attackEndTm = Time.time + stayTm;

                delayTm = Time.time + delayCd;
            }
        }

        // With the default values, the area opens at t=0 and the first hit is allowed at t=1
        // (delayCd). Further hits come once a second (attackCD) until t=5 (stayTm) closes it, and
        // it reopens at t=10 (openCD after closing).
        if (isStay && Time.time >= delayTm)
        {
            if (Time.time >= attackTm)
            {
                curIsPauseAttack = false;

                attackTm = Time.time + attackCD;
            }

            // The end check also waits for delayTm, so the area stays open for at least delayCd
            // even when stayTm is shorter.
            if (Time.time >= attackEndTm)
            {
                isStay = false;

                isOpen = false;

                curIsPauseAttack = true;

                openTm = Time.time + openCD;
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (curIsPauseAttack || !attackTargetLayer.Contains(other.gameObject.layer))
        {
            return;
        }

        // Pausing before the hit means only one collider is struck per tick, even with several
        // targets inside.
        curIsPauseAttack = true;

        AttackToTarget(other.gameObject.GetComponent<RoleBase>());
    }

    /// <summary>
    /// 攻击目标
    /// </summary>
    /// <param name="roleBase"></param>
    private void AttackToTarget(RoleBase roleBase)
    {
        // A collider on a target layer without a RoleBase uses up the tick without dealing damage.
        if (roleBase == null)
        {
            return;
        }

        AttackParam attackParam = new AttackParam();
        attackParam.setBound(animaPoint.isBound);
        attackParam.SetForce(Vector3.zero);
        if (roleBase.roleBaseType == RoleBaseType.Pet || roleBase.roleBaseType == RoleBaseType.Player)
        {
            // Random.Range(0, 100) gives 0 to 99, so a rate of 0.3 passes for 30 of the 100
            // values, a 30% chance. Players and pets roll against specialAttack.specialTypeRate;
            // others roll against animaPoint.attackBuffRate.
            var buff = UnityEngine.Random.Range(0, 100) < (specialAttack.specialTypeRate * 100f) ? animaPoint.attackbuff : AttackBuff.None;
            attackParam.setAttackBuff(buff);
        }
        else
        {
            var buff = UnityEngine.Random.Range(0, 100) < (animaPoint.attackBuffRate * 100) ? animaPoint.attackbuff : AttackBuff.None;
            attackParam.setAttackBuff(buff);
        }
        
        attackParam.SetHurtType(animaPoint.hurtType);
        attackParam.SetDamage(animaPoint.Value);
        attackParam.SetCrit(false);
        attackParam.SetIsSkill(false);
        attackParam.SetIsAttackDown(false);
        attackParam.SetBuffLevel(1);
        attackParam.SetHurtEffectType(HurtEffectType.None);
        attackParam.isPercentDamage = animaPoint.isPercentDamage;
        attackParam.percentDamage = animaPoint.percentDamage;

        roleBase.ReceiveAttack(attackParam, specialAttack);

        if (animaPoint.hitAC != null)
        {
            SoundManager.self.SetEffectAC(animaPoint.hitAC);
        }

        if (animaPoint.IsCameraShake)
        {
            //震动
            CameraManager.Instance.CameraShake(animaPoint.cameraShakeType, animaPoint.shakeNowStrength, animaPoint.nowAttenuation, animaPoint.nowMinStrehgth, animaPoint.durtion);
        }
    }
}
