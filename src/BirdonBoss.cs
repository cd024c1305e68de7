/*
 * Enemy with a ground mode and an air mode chosen by isGravity: on the ground it draws from its
 * lower attacks and skill 0, in the air it always uses attack 2 and skill 1. InitData clears the
 * fly and ground-damage fields.
 */
using UnityEngine;

public class BirdonBoss : Enemy
{
    [System.NonSerialized]
    public bool isCanSetFly;
    [System.NonSerialized]
    public int curGroundDamage;

    protected override void InitData()
    {
        isCanSetFly = false;
        curGroundDamage = 0;
    }

    /// <summary>
    /// 下一个攻击
    /// </summary>
    public override void ChoseNextAttack()
    {
        if (attacks.Length <= 0)
            return;
        // Exclusive upper bound: with three attacks ground mode rolls 0 or 1, leaving index 2 to
        // air mode.
        if (isGravity)
        {
            CurAttack = UnityEngine.Random.Range(0, attacks.Length - 1);
            curAttackCD = attackCD;
            attackRadius = attacks[CurAttack].skillRadius;
        }
        else
        {
            // Air mode always uses attack 2, so attacks needs at least three entries.
            CurAttack = 2;
            curAttackCD = attackCD;
            attackRadius = attacks[CurAttack].skillRadius;
        }
    }

    /// <summary>
    /// 下一个技能
    /// </summary>
    public override void ChoseNextSkill()
    {
        if (skills.Length <= 0)
            return;
        // Skill 0 on the ground, skill 1 in the air; both need a second skills entry to exist for
        // the air case.
        if (isGravity)
        {
            CurSkill = 0;
        }
        else
        {
            CurSkill = 1;
        }
        curSkillCD = skills[CurSkill].MidSkill.skillCd;
        skillRadius = skills[CurSkill].MidSkill.skillRadius;
    }

    /// <summary>
    /// 能否被抓住
    /// </summary>
    /// <returns></returns>
    public override bool GetIsCanBeAdsorption()
    {
        // Grabbable only when alive, born, idle from attacks and skills, not guiding and on the
        // target's board.
        return isBorned
            && curHp > 0
            && curStateType != StateType.Attack
            && curStateType != StateType.Skill
            && IsOnSameBoard(target.curGroundBoard)
            && !isGuiding;
    }
}
