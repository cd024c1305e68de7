/*
 * On enable, deals a single hit to the enemy the player is holding. ReadSkillXml first loads this
 * node's AttackArgument and Value from config for the current skill and level. Damage is then
 * computed with a crit roll, varied by up to 5% either way, and sent together with a knock
 * direction built from animaPoint.force.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// 自身抓取持续产生伤害
/// </summary>
public class SetCatchEnemyDamage : MonoBehaviour {

    float damage;

    public AnimaPoint animaPoint;

    void OnEnable()
    {
        ReadSkillXml();

        // The same crit roll feeds both the damage calculation and the attack's crit flag.
        bool isCritical = Player.Instance.GetDamageIsCritical();
        damage = Player.Instance.GetDamage(animaPoint.AttackArgument, animaPoint.Value, isCritical);

        //随机增减伤害
        damage = UnityEngine.Random.Range(0.95f, 1.05f) * damage;

        if (Player.Instance.catchEnemy)
        {
            Player.Instance.catchEnemy.isGround = false;
            Vector3 HurtDir;
            // With force (0,3,5), FatalCatchedHurt pushes forward*5 + up*3 along the player's
            // facing. Other hurt types push forward*-5 + up*3.
            if (animaPoint.hurtType == HurtType.FatalCatchedHurt)
            {
                HurtDir = Player.Instance.curTransform.forward * animaPoint.force.z
                                   + Vector3.up * animaPoint.force.y;
            }
            else
            {
                HurtDir = Player.Instance.curTransform.forward * -animaPoint.force.z
                                    + Vector3.up * animaPoint.force.y;
            }
            AttackParam attackParam = new AttackParam();
            attackParam.setBound(animaPoint.isBound);
            attackParam.SetForce(HurtDir);
            attackParam.setAttackBuff(AttackBuff.None);
            attackParam.SetHurtType(animaPoint.hurtType);
            attackParam.SetDamage(damage);
            attackParam.SetCrit(isCritical);
            attackParam.SetIsSkill(false);
            attackParam.SetIsAttackDown(false);
            attackParam.SetBuffLevel(0);
            attackParam.SetHurtEffectType(HurtEffectType.None);
            Player.Instance.catchEnemy.ReceiveAttack(attackParam);
        }

    }

    void ReadSkillXml()
    {
        int skindId = (int)Player.Instance.skills[Player.Instance.CurSkill].MidSkill.skillTypeId;
        int level = (int)DataManager.Instance._savePlayers[Player.Instance.GetRoleID()].saveSkills[Player.Instance.CurSkill].skillLevel;

        string damagePointAmount = ConfigData.Instance().skillDamageConfigData[skindId][level].damagePointAmount;

        // The config string holds one "argument,value" pair per node, separated by ';', and nodeId
        // picks the pair. For example, "1.2,30;1.5,40" with nodeId 1 gives 1.5 and 40.
        if (damagePointAmount.Contains(";"))
        {
            string[] damagePointAmountStr = damagePointAmount.Split(';');
            string[] currentLevelStr = damagePointAmountStr[animaPoint.nodeId].Split(',');
            animaPoint.AttackArgument = float.Parse(currentLevelStr[0], CultureInfo.InvariantCulture);
            animaPoint.Value = float.Parse(currentLevelStr[1], CultureInfo.InvariantCulture);
        }
        else
        {
            // Without ';', Split returns the whole string as a single item, so the one pair is
            // used whatever nodeId is.
            string[] currentLevelStr = damagePointAmount.Split(';');
            string[] currentLevelStr0 = currentLevelStr[0].Split(',');
            animaPoint.AttackArgument = float.Parse(currentLevelStr0[0], CultureInfo.InvariantCulture);
            animaPoint.Value = float.Parse(currentLevelStr0[1], CultureInfo.InvariantCulture);
        }
    }
}
