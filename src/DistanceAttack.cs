/*
 * Applies a single hit from an attack when the object is enabled, choosing its targets by
 * `selfType`. For a player or pet it checks every level enemy against the damage radius and builds
 * an `AttackParam` for each one it reaches. That hit gets knockback, crit, randomised damage, buff
 * and special-attack rolls. For an enemy it tests the captured target's distance, direction and
 * height, then reports dodge success or failure to the player. `OnEnable` first loads skill values
 * into `damagePoint`, then applies the hit. A shared flag throttles the hit sound.
 */
using System.Collections.Generic;
using UnityEngine;
using GameUtil;
using System.Globalization;

public class DistanceAttack : MonoBehaviour
{
    
    /// <summary>
    /// Selects the branch in setRoleHurt: Player and Pet strike enemies, any other value strikes
    /// the owning enemy's target.
    /// </summary>
    public SelfType selfType;
    [VisibilityWithEnum("selfType", true, (int)SelfType.Pet)]
    public PetType petType;
    [Tooltip("是否是技能，需要读取主角技能表")]
    public bool IsSkill;
    [VisibilityWithBool("IsSkill", true)]
    public int CurSkillId;
    public AnimaPoint damagePoint;
    public SpecialAttack specialAttack;
    private LayerMask attackTargetLayerMask;
    public LoopAtt loopAtt;

   
    protected RoleBase roleBase;
    public bool isStopAtt;

    /// <summary>
    /// Cleared when the hit sound plays and set again by a delayed callback, so overlapping hits
    /// share one sound.
    /// </summary>
    private bool isCanPlayAudio = true;
    
    [System.Serializable]
    public class LoopAtt
    {
        public bool isLoopHurt;
        [VisibilityWithBool("isLoopHurt", true)]
        public float AttackCD = 0.25f;
    }
    /// <summary>
    /// Read only by this class's GetDamage and GetDamageIsCritical; the hit logic below uses the
    /// Player versions instead.
    /// </summary>
    float AttackBase;
    float CritRate;
    float CritDamage;
    private void Awake()
    {
        roleBase = GetComponentInParent<RoleBase>();
        // The clip length becomes delayTime, which sets how long the hit sound stays blocked.
        damagePoint.hitAC = DataManager.Instance.GetHitAc(damagePoint.hitACType);
        if (damagePoint.hitAC != null)
        {
            delayTime = damagePoint.hitAC.length;
        }
    }

    private void OnEnable()
    {
        // Reset so each enabling starts able to play the hit sound.
        isCanPlayAudio = true;
        if (IsSkill)
        {
            // Runs before setRoleHurt so the hit uses the skill's configured AttackArgument and
            // Value.
            ReadSkillData();
        }

        var enemy = GetComponentInParent<Enemy>();
        if (enemy!=null)
        {
            target = enemy.target;
        }

        setRoleHurt();

    }

    private RoleBase target;
    private float delayTime;
    private void OnDisable()
    {
        isStopAtt = false;
    }


    private void setRoleHurt()
    {

        if (selfType == SelfType.Player || selfType == SelfType.Pet)
        {
            // Iterates a copy, so changes to the level's enemy list while hits are applied do not
            // disturb this loop.
            List<Enemy> enemyList = new List<Enemy>(LevelManger.Instance.LevelEnemys);
            for (int i = 0; i < enemyList.Count; i++)
            {
                //　如果是已经被控制的敌人就判定伤害通过
                if (enemyList[i].curStateType == Enemy.StateType.Controlled)
                {
                    continue;
                }
                if (Player.Instance.BeAttackEnemy(enemyList[i], damagePoint.damageR, damagePoint.isAttackRound))
                {
                    
                    
                    var attackParam = new AttackParam();
                    attackParam.setBound(damagePoint.isBound);
                    
                    if (damagePoint.isForceAround)
                    {
                        // An angle under 90 degrees means the enemy is in front, so it is pushed
                        // forward; enemies behind are pushed backward, away from the player either
                        // way.
                        if (Vector3.Angle(Player.Instance.curTransform.forward, enemyList[i].curTransform.position - Player.Instance.curTransform.position) < 90)
                        {
                            attackParam.SetForce(Player.Instance.curTransform.forward.normalized * damagePoint.force.z + Vector3.up * damagePoint.force.y);
                        }
                        else
                        {
                            attackParam.SetForce(-Player.Instance.curTransform.forward.normalized * damagePoint.force.z + Vector3.up * damagePoint.force.y);
                        }
                    }
                    else
                    {
                        attackParam.SetForce(Player.Instance.curTransform.forward.normalized * damagePoint.force.z + Vector3.up * damagePoint.force.y);
                    }

                    bool isCritical = false;
                    float damage = 0;

                    isCritical = Player.Instance.GetDamageIsCritical();

                    damage = Player.Instance.GetDamage(damagePoint.AttackArgument,
                        damagePoint.Value, isCritical);

                    // Spreads damage by plus or minus 5 percent, e.g. 200 becomes a value from 190
                    // to 210.
                    damage = Random.Range(0.95f, 1.05f) * damage;

                    // The integer roll is 0 to 99, so a rate of 0.3 lets rolls 0 to 29 apply the
                    // buff, a 30 percent chance.
                    attackParam.setAttackBuff(Random.Range(0, 100) < damagePoint.attackBuffRate * 100
                        ? damagePoint.attackbuff
                        : AttackBuff.None);

                    attackParam.SetHurtType(damagePoint.hurtType);
                    attackParam.SetDamage(damage);
                    attackParam.SetCrit(isCritical);
                    attackParam.SetHurtEffectType(damagePoint.hurtEffectType);
                    attackParam.SetHurtEffectI(damagePoint.hurtEffectI);
                    attackParam.SetIsSkill(damagePoint.isSkill);
                    attackParam.isPercentDamage=damagePoint.isPercentDamage;
                    attackParam.percentDamage=damagePoint.percentDamage;
                    // The special type is cleared only for this call when its roll fails and
                    // restored after, so the configured type stays for the next hit; a rate of
                    // 0.25 clears it on rolls 25 to 99.
                    var specialType = specialAttack.type;
                    if (Random.Range(0,100)>=specialAttack.specialTypeRate*100)
                    {
                        specialAttack.type = SpecialType.None;
                    }
                    enemyList[i].ReceiveAttack(attackParam,specialAttack);
                    specialAttack.type = specialType;
                    
                    
                    if (selfType == SelfType.Player || selfType == SelfType.Pet)
                    {
                        Player.Instance.SetAddDodge();
                    }

                    if (damagePoint.hitAC!=null)
                    {
                        if (isCanPlayAudio)
                        {
                            isCanPlayAudio = false;
                            SoundManager.self.SetEffectAC(damagePoint.hitAC);
                            // With a 1 second clip, the sound can play again after 0.7 seconds.
                            Tool.SetCoroutine(this, () => { isCanPlayAudio = true;}, delayTime*0.7f);
                        }
                    }

                    if (damagePoint.IsCameraShake)
                    {
                        CameraManager.Instance.CameraShake(damagePoint.cameraShakeType, damagePoint.shakeNowStrength, damagePoint.nowAttenuation, damagePoint.nowMinStrehgth, damagePoint.durtion);
                    }
                }
            }
            enemyList.Clear();
        }
        else
        {
            // target is the owning enemy's target captured in OnEnable.
            Player player = target.GetComponent<Player>();
            if (player!=null)
            {
                // Clears the dodge state before the hit is judged; one of the SetDodgeSuccess
                // calls below then reports the outcome.
                player.SetDodge(false,(Enemy)roleBase,0);
            }
            
            if (Mathf.Abs(((Enemy)roleBase).DistanceToPlayer) < damagePoint.damageR)
            {
                // A round attack hits in any direction; otherwise the enemy must pass its own
                // facing check.
                if (damagePoint.isAttackRound||(!damagePoint.isAttackRound&&((Enemy)roleBase).judgeAttackDirect()))
                {
            
                    // A player target must be within 1 unit vertically, e.g. a player at y 2.5
                    // escapes an enemy at y 1.
                    if (player==null||
                        (player!=null&&
                         Mathf.Abs(player.curTransform.position.y-roleBase.curTransform.position.y)<=1))
                    {
                        AttackParam attackParam = new AttackParam(roleBase, damagePoint);
                        var specialType = specialAttack.type;
                        if (Random.Range(0,100)>=specialAttack.specialTypeRate*100)
                        {
                            specialAttack.type = SpecialType.None;
                        }
                        target.ReceiveAttack(attackParam,specialAttack);
                        specialAttack.type = specialType;
                        
                        if (damagePoint.hitAC!=null)
                        {
                            if (isCanPlayAudio)
                            {
                                isCanPlayAudio = false;
                                SoundManager.self.SetEffectAC(damagePoint.hitAC);
                                Tool.SetCoroutine(this, () => { isCanPlayAudio = true;}, delayTime*0.7f);
                            }
             
                        }
                        if (player != null)
                        {
                            player.SetDodgeSuccess(false,(Enemy)roleBase);
                        }
                        
                        // Returning here skips the dodge-success report below, which is reached
                        // only when range, direction or height fails.
                        return;
                    }
                
            
                }
            }

            if (player!=null)
            {
                player.SetDodgeSuccess(true,(Enemy)roleBase);
            }

        }
            
    }

    private void ReadSkillData()
    {
        // The pet case gets a placeholder 0 here and its real values in the block below, so no
        // Player skill lookup is needed for pets.
        var midSkillTypeId = selfType == SelfType.Pet ? 0 : Player.Instance.skills[CurSkillId].MidSkill.skillTypeId;
        var skillLevelId = selfType == SelfType.Pet ? 0 : (int)DataManager.Instance._savePlayers[Player.Instance.GetRoleID()].saveSkills[CurSkillId].skillLevel;
        if (selfType==SelfType.Pet)
        {
            midSkillTypeId = roleBase.skills[CurSkillId].MidSkill.skillTypeId;
            skillLevelId = DataManager.Instance._savePets[DataManager.Instance.curPetI].saveSkills[CurSkillId].skillLevel;
        }
        // Each skill type and level has a damage string holding AttackArgument and Value pairs.
        var data = ConfigData.Instance().skillDamageConfigData[(int)midSkillTypeId][skillLevelId].damagePointAmount;
        if (data==null)
        {
            return;
        }
        // Semicolons separate one pair per damage node and nodeId picks one, e.g. "1.2,30;1.5,40"
        // with nodeId 1 gives 1.5 and 40; a string with neither separator leaves damagePoint
        // unchanged.
        if (data.Contains(";"))
        {
            var damagePointDatas = data.Split(';');
            var damagePointData = damagePointDatas[damagePoint.nodeId].Split(',');
            // Invariant culture keeps the dot as the decimal separator whatever the device locale.
            damagePoint.AttackArgument = float.Parse(damagePointData[0], CultureInfo.InvariantCulture);
            damagePoint.Value = float.Parse(damagePointData[1], CultureInfo.InvariantCulture);
        }
        else if(data.Contains(","))
        {
            var damagePointData = data.Split(',');
            damagePoint.AttackArgument = float.Parse(damagePointData[0], CultureInfo.InvariantCulture);
            damagePoint.Value = float.Parse(damagePointData[1], CultureInfo.InvariantCulture);
        }
    }

    

    /// <summary>
    /// Scales the base by the argument and adds the flat value; crit adds CritDamage as a fraction,
    /// e.g. base 100, argument 1.5, value 20 gives 170, and CritDamage 0.5 gives 255.
    /// </summary>
    public float GetDamage(float AttackArgument, float Value, bool isCritical)
    {
        float damage = AttackBase * AttackArgument + Value;
        if (isCritical)
        {
            damage += damage * CritDamage;
        }

        return damage;
    }

    public bool GetDamageIsCritical()
    {
        // A CritRate of zero or below never crits.
        if (CritRate > 0)
        {
            // The integer roll is 1 to 99, so a CritRate of 0.2 succeeds on rolls 1 to 19.
            int i = Random.Range(1, 100);
            if (i < CritRate * 100)
            {
                return true;
            }
        }

        return false;
    }
}
