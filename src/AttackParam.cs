/*
 * Holds the parameters of one hit, which are handed from the attacker to the target: guard break,
 * knockback force, buff, hurt type, crit, damage and hurt effects. An instance is either blank or
 * filled from an attacker's RoleBase and an AnimaPoint. Single fields can then be overwritten
 * through the setters.
 */
using UnityEngine;
using System;


    /// <summary>
    /// 技能伤害参数
    /// </summary>
    public class AttackParam
    {
        /// <summary>
        /// 是否破防
        /// </summary>
        public bool isbounded;
        /// <summary>
        /// 力(击飞，击退)
        /// </summary>
        public Vector3 force;
        /// <summary>
        /// 技能buff（加速，减速）
        /// </summary>
        public AttackBuff attackbuff;
        /// <summary>
        /// 受击类型(击飞，击退动画改变)
        /// </summary>
        public HurtType hurtType;
        /// <summary>
        /// 暴击
        /// </summary>
        public bool isCrit;
        /// <summary>
        /// 伤害数值
        /// </summary>
        public float damage;
        /// <summary>
        /// 是否是技能伤害
        /// </summary>
        public bool isSkill;
        /// <summary>
        /// 是否是攻击者向下或者竖向向上移动（技能类型）
        /// </summary>
        public bool isAttackDown;
        /// <summary>
        /// 施法者buff等级
        /// </summary>
        public int buffLevel;
        /// <summary>
        /// 受伤特效类型
        /// </summary>
        public HurtEffectType hurtEffectType;
        /// <summary>
        /// 受伤特效个数
        /// </summary>
        public int hurtEffectI;
        /// <summary>
        /// 是否是百分比伤害
        /// </summary>
        public bool isPercentDamage;
        /// <summary>
        /// 百分比伤害数值
        /// </summary>
        public float percentDamage;

        /// <summary>
        /// Blank hit: no force, no buff, no crit, zero damage and all enum fields set to None, so
        /// callers must set whatever they need through the setters.
        /// </summary>
        public AttackParam()
        {
            isbounded = false;
            force = Vector3.zero;
            attackbuff = AttackBuff.None;
            hurtType = HurtType.None;
            isCrit = false;
            damage = 0;
            isSkill = false;
            isAttackDown = false;
            buffLevel = 0;
            hurtEffectType = HurtEffectType.None;
            hurtEffectI = 0;
            isPercentDamage = false;
            percentDamage = 0;
        }

        /// <summary>
        /// Builds the hit from the attacker's current facing and stats plus the animation point's
        /// data. The locals declared first share names with the fields, so the field assignments
        /// below go through this.
        /// </summary>
        public AttackParam(RoleBase roleBase, AnimaPoint damagePoint)
        {
            
            // The horizontal push follows the attacker's forward only when its normalized z is
            // exactly 1 or -1, and otherwise falls back to +z; force.y is then added straight up.
            // Example: forward (0,0,-1) with force (0,3,5) gives (0,3,-5), but a forward of
            // (0.1,0,0.99) gives (0,3,5).
            Vector3 force = (Mathf.Abs(roleBase.curTransform.forward.normalized.z) == 1 ? roleBase.curTransform.forward.normalized : new Vector3(0, 0, 1)) * damagePoint.force.z + Vector3.up * damagePoint.force.y;
            // The crit roll happens first because GetDamage takes its result.
            bool isCrit = roleBase.GetDamageIsCritical();
            float damage = roleBase.GetDamage(damagePoint.AttackArgument, damagePoint.Value, isCrit);
            int buffLevel =roleBase.buffLevel;
            // Random.Range(0, 100) returns an integer from 0 to 99, so a rate of 0.3 passes for 0
            // to 29, which is a 30% chance. A rate of 0 never applies the buff and a rate of 1 or
            // more always does.
            AttackBuff buff = UnityEngine.Random.Range(0, 100) < damagePoint.attackBuffRate * 100 ?damagePoint.attackbuff : AttackBuff.None;//技能buff由几率生效

            isbounded = damagePoint.isBound;
            this.force = force;
            attackbuff = buff;
            hurtType = damagePoint.hurtType;
            this.isCrit = isCrit;
            this.damage = damage;
            isSkill = damagePoint.isSkill;
            // Copied from isAttackRound on the point.
            isAttackDown = damagePoint.isAttackRound;//技能是攻击者向下 或者 竖直向上
            this.buffLevel = buffLevel;
            hurtEffectType = damagePoint.hurtEffectType;
            hurtEffectI = damagePoint.hurtEffectI;
            // Both percent-damage fields are copied as they are; damage above is computed whatever
            // their value is.
            isPercentDamage = damagePoint.isPercentDamage;
            percentDamage = damagePoint.percentDamage;
        }

        /// <summary>
        /// 设置是否破防
        /// </summary>
        public void setBound(bool bebound)
        {
            isbounded = bebound;
        }
        /// <summary>
        /// 设置力
        /// </summary>
        public void SetForce(Vector3 force)
        {
            this.force = force;
        }
        /// <summary>
        /// 设置技能buff
        /// </summary>
        public void setAttackBuff(AttackBuff attackBuff)
        {
            this.attackbuff = attackBuff;
        }
        /// <summary>
        /// 设置受击类型
        /// </summary>
        public void SetHurtType(HurtType hurtType)
        {
            this.hurtType = hurtType;
        }
        /// <summary>
        /// 暴击
        /// </summary>
        public void SetCrit(bool crit)
        {
            isCrit = crit;
        }
        /// <summary>
        /// 设置伤害
        /// </summary>
        public void SetDamage(float damage)
        {
            this.damage = damage;
        }
        /// <summary>
        /// 设置是否为技能
        /// </summary>
        public void SetIsSkill(bool isSkill)
        {
            this.isSkill = isSkill;
        }
        /// <summary>
        /// 设置是否是攻击者向下或者竖直向上
        /// </summary>
        public void SetIsAttackDown(bool isAttackDown)
        {
            this.isAttackDown = isAttackDown;
        }

        /// <summary>
        /// 施法者buff等级
        /// </summary>
        public void SetBuffLevel(int buffLevel)
        {
            this.buffLevel = buffLevel;
        }
        /// <summary>
        /// 伤害特效类型
        /// </summary>
        public void SetHurtEffectType(HurtEffectType hurtEffectType)
        {
            this.hurtEffectType = hurtEffectType;
        }
        /// <summary>
        /// 伤害特效个数
        /// </summary>
        public void SetHurtEffectI(int hurtI)
        {
            this.hurtEffectI = hurtI;
        }
        /// <summary>
        /// 是否百分比伤害
        /// </summary>
        public void SetIsPercentDamage(bool isPercentDamage)
        {
            this.isPercentDamage = isPercentDamage;
        }
        /// <summary>
        /// 设置百分比伤害数值
        /// </summary>
        public void SetPercentDamage(float percentDamage)
        {
            this.percentDamage = percentDamage;
        }
    }
