/*
 * Shield-carrying enemy: while isDefenseState is set, hits that cross its shield drain a separate
 * shield life instead of health. The defense ends when that life reaches zero, when its timer runs
 * out in SubUpdate, or when health runs out. DefenseStateDefenseEnemy sets the defense up and
 * spawns defenseObj. OverDefense tears it down and restarts a cooldown that gates isCanSetDefense.
 * A RemoteEnemy can command it through SetBeCommand and is released through SetOverCommand.
 */
using UnityEngine;

public class DefenseEnemy : Enemy
{
    [System.NonSerialized]
    public Transform defenseObj;

    [System.NonSerialized]
    public float curDefenseTime;

    [System.NonSerialized]
    public float curDefenseLife;

    [System.NonSerialized]
    public bool isDefenseDestory;

    [System.NonSerialized]
    public bool isEnterDefenseState;

    public AudioClip showAC;
    public AudioClip hideAC;
    [System.NonSerialized]
    public bool isBeCommand;

    public GameObject defenseEffect;

    /// <summary>
    /// Seconds the enemy must spend out of defense before isCanSetDefense turns true again.
    /// </summary>
    private float canSetDefenseCD = 30;
    private float curCanSetDefenseCD;
    [System.NonSerialized]
    public bool isCanSetDefense;
    [System.NonSerialized]
    public bool isFirstBeAttack = true;

    private float setDefenseFromWallDistance = 5;
    [System.NonSerialized]
    public RemoteEnemy remoteEnemy;
    protected override void InitData()
    {
        isDefenseState = false;
        isBeCommand = false;
        isDefenseDestory = false;
        isFirstBeAttack = true;
        remoteEnemy = null;
        // A zero cooldown lets the first non-defending SubUpdate make defense available at once.
        curCanSetDefenseCD = 0;
        isCanSetDefense = false;
        defenseObj = null;
        isEnterDefenseState = false;
    }

    protected override bool GetIsHurtSpecial(AttackParam attackParam)
    {
        // Hurt goes to the shield only if defending, shield life remains and the hit comes across
        // the shield.
        if (isDefenseState && curDefenseLife > 0 && JudgeAttackShield())
        {
            return true;
        }
        return false;
    }

    private bool JudgeAttackShield()
    {
        if (defenseObj == null)
        {
            return false;
        }
        // Opposite signs mean the attacker and this enemy are on opposite sides of the shield
        // along z: target 2, shield 5, self 8 gives -3 * 3 = -9, so the hit is blocked; a zero
        // offset gives 0, so it is not.
        float value0 = target.curTransform.position.z - defenseObj.position.z;
        float value1 = curTransform.position.z - defenseObj.position.z;
        if (value0 * value1 < 0)
        {
            return true;
        }
        return false;
    }

    protected override void HurtSpecial(AttackParam attackParam)
    {
        // Hits are ignored between entering DefenseState and the shield spawning in DefenseIdle.
        if (isEnterDefenseState)
        {
            return;
        }
        if (attackParam.isPercentDamage)
        {
            // Percent damage becomes an absolute value first so it can be taken from shield life.
            attackParam.damage = GetDamageValue(attackParam);
        }
        curDefenseLife -= attackParam.damage;
        if (defenseObj != null && defenseObj.GetComponent<Shield>() != null)
        {
            defenseObj.GetComponent<Shield>().SetHurtEffect();
        }
        if (curDefenseLife <= 0)
        {
            if (hideAC != null)
            {
                SoundManager.self.SetEffectAC(hideAC);
            }
            if (defenseObj != null && defenseObj.GetComponent<Shield>() != null)
            {
                defenseObj.GetComponent<Shield>().ShowDestory();
            }
            // Broken shield: end the defense, then force the Back state for backStateTime.
            isDefenseDestory = true;
            OverDefense();
            backTime = backStateTime;
            ChangeStateOut(Enemy.StateType.Back);
        }
    }

    protected override void GetDefense(AttackParam attackParam)
    {
        if (isDefenseState)
        {
            // While defending, the base defense check is skipped and isDefense stays false.
            isDefense = false;
        }
        else
        {
            base.GetDefense(attackParam);
        }
    }

    protected override void SetRealHurt(AttackParam attackParam)
    {
        base.SetRealHurt(attackParam);
        // Running out of health clears the defense, cooldown and command here, but defenseObj is
        // left for the death handling to hide.
        if (isNoHp && isDefenseState)
        {
            isDefenseState = false;
            curCanSetDefenseCD = canSetDefenseCD;
            SetOverCommand();
        }
    }

    protected override bool GetIsCanSetHurtAnimation(AttackParam attackParam)
    {
        // In Attack, Skill or WakeUp a living enemy gets no hurt animation; at zero health it
        // does.
        if (curStateType == StateType.Attack || curStateType == StateType.Skill || curStateType == StateType.WakeUp)
        {
            if (curHp > 0)
            {
                return false;
            }
        }

        return true;
    }

    protected override void SetHurtAnimation(AttackParam attackParam)
    {
        base.SetHurtAnimation (attackParam);
        if (isDefenseState)
        {
            AddForce(Vector3.zero);
        }
        // DefenseStateDefenseEnemy switches this back on during DefenseIdle.
        defenseEffect.SetActive(false);
    }

    protected override void SubUpdate()
    {
        if (isDefenseState)
        {
            // Expiry ends the defense only once an active shield exists, so nothing happens before
            // DefenseIdle has spawned one.
            if (curDefenseTime > 0)
            {
                curDefenseTime -= Time.deltaTime;
            }
            else
            {
                if (defenseObj != null && defenseObj.gameObject.activeSelf)
                {
                    backTime = backStateTime;
                    ChangeStateOut(Enemy.StateType.Back);
                    OverDefense();
                }
            }
        }
        else
        {
            // The cooldown keeps counting below zero; the flag goes back to false only when a
            // defense starts.
            curCanSetDefenseCD -= Time.deltaTime;
            if (curCanSetDefenseCD <= 0 && !isCanSetDefense)
            {
                isCanSetDefense = true;
            }
        }
    }

    public void OverDefense()
    {
        if (defenseObj)
        {
            defenseObj.gameObject.SetActive(false);
            defenseObj = null;
        }
        isDefenseState = false;
        // The next defense is at least canSetDefenseCD seconds away.
        curCanSetDefenseCD = canSetDefenseCD;
        SetOverCommand();
        curDefenseLife = 0;
        defenseEffect.SetActive(false);
    }

    public bool JudgeCanSetDefense()
    {
        // Needs setDefenseFromWallDistance along z to the door faced: doorTFs[1] when looking
        // right, else doorTFs[0]. At z 3 with that door at 10 the gap is 7, so true.
        if (IsLookRight)
        {
            if (Mathf.Abs(curTransform.position.z - doorTFs[1].position.z) >= setDefenseFromWallDistance)
            {
                return true;
            }
            return false;
        }

        if (Mathf.Abs(curTransform.position.z - doorTFs[0].position.z) >= setDefenseFromWallDistance)
        {
            return true;
        }
        return false;
    }

    public void SetBeCommand(RemoteEnemy remoteEnemy)
    {
        isBeCommand = true;
        this.remoteEnemy = remoteEnemy;
        ChangeStateOut(StateType.FindTarget);
    }

    public void SetOverCommand()
    {
        isBeCommand = false;
        // The commander is notified once and forgotten, so repeated calls do nothing more.
        if (remoteEnemy != null)
        {
            remoteEnemy.SetOverCommond();
            remoteEnemy = null;
        }
    }

    public override bool GetIsCanBeCommand()
    {
        // Only an AlaDuoSi that is born, not defending, past its cooldown and not already
        // commanded qualifies.
        if (enemyType != EnemyType.AlaDuoSi || !isBorned || isDefenseState|| !isCanSetDefense)
        {
            return false;
        }
        return !isBeCommand;
    }

    public override bool GetIsCanBeAdsorption()
    {
        if (isDefenseState)
        {
            return false;
        }
        return base.GetIsCanBeAdsorption();
    }

    protected override void HaveToChange()
    {
        // Forced state changes return a defending enemy to DefenseState rather than Move.
        if (isDefenseState)
        {
            ChangeStateOut(Enemy.StateType.DefenseState);
        }
        else
        {
            ChangeStateOut(Enemy.StateType.Move);
        }
    }

    public override void SetDeadEffect()
    {
        if (defenseObj != null)
        {
            defenseObj.gameObject.SetActive(false);
            defenseObj = null;
        }
        base.SetDeadEffect();
    }

    public override void SetAwayWhenBite(bool isBite)
    {
        // While defending, a bite is only recorded; DefenseStateDefenseEnemy reads isPlayerBite
        // and stops attacking.
        if (isDefenseState)
        {
            isPlayerBite = isBite;
            return;
        }

        base.SetAwayWhenBite(isBite);
    }

}
