/*
 * A flying enemy that acts alone or joins a formation driven by a shared FlyEnemyManager. Spawning
 * with isStartTeam puts it straight into formation: the character controller is turned off, and it
 * registers with the manager, creating one if none exists and passing its ManagerData. The manager
 * drives the group through SetFormationMove, SetAttackPre, FormationAttack, ChangeFormation and
 * OverFormation, each of which does nothing unless isFormation is set. SubUpdate moves the enemy
 * along its facing while those flags are set and reports x alignment back to the manager. Losing
 * all hp, or OverFormation, drops it out of the formation.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using DG.Tweening;
using System;

/// <summary>
/// 公用参数，从第一个被实例化出的艾灵哥身上拿过来用
/// </summary>
[Serializable]
public class ManagerData
{
    //第一次变阵形的间隔
    public float formationCD = 30f;
    //第一阵形变化时发生攻击的间隔
    public float attackCD = 10f;
    //水平变化的半径
    public float formationMaxR = 5f;
    //波峰间隔垂直向量
    public float formationMaxH = 1f;
    //波谷间隔垂直向量
    public float formationMinH = 0.5f;
    //水平移动角速度
    public float rSpeedAround = 40f;
    /// <summary>
    /// These two are not read in FlyEnemy; the whole object goes to the manager through SetInit in
    /// RegisterToMgr.
    /// </summary>
    public float rSpeedMax = 60f;
    public float rSpeedMin = 5f;
    //水平自动减速范围
    public float speedReduce = 0.5f;
    //下移速度
    public float downSpeed = 5f;
    //水平移动移动速度
    public float moveSpeed = 5f;
    //变阵形时间
    public float formationMoveTm = 1f;
    //变阵形速度
    public float formationMoveSpeed = 3f;

    //阵列正常
    [NonSerialized]
    public bool isStartTeam;
}
/// <summary>
/// 飞行怪
/// </summary>
public class FlyEnemy : Enemy
{
    /// <summary>
    /// true：艾灵哥一出现就编队
    /// </summary>
    [NonSerialized]
    public bool isFormation;
    /// <summary>
    /// 阵型时间
    /// </summary>
    [NonSerialized]
    public float curTimeToFly;
    /// <summary>
    /// true：艾灵哥攻击前摇，需要停下并等待玩家
    /// </summary>
    [NonSerialized]
    public bool isAttackPre;
    /// <summary>
    /// 当x轴开始对齐时，艾灵哥开始攻击；否则停下继续对齐
    /// </summary>
    private bool isCanAttack;
    /// <summary>
    /// true：阵列艾灵哥整体启动水平移动
    /// </summary>
    [NonSerialized]
    public bool isFormationMove;
    /// <summary>
    /// 阵型移动速度
    /// </summary>
    private float formationMoveSpeed;
    /// <summary>
    /// true：1内艾灵哥x轴与玩家贴近
    /// </summary>
    public bool IsCanAttack
    {
        get
        {
            // The cached flag is recomputed on each read with a 1-unit tolerance in x. For
            // example, x 3.4 against a player at 4.2 is a 0.8 gap, so the result is true.
            if(Mathf.Abs(curTransform.position.x - Player.Instance.curTransform.position.x) <= 1f)
            {
                isCanAttack = true;
            }
            else
            {
                isCanAttack = false;
            }
            return isCanAttack;
        }
    }
    /// <summary>
    /// true：需要查找玩家，用于查找结束后再变成阵列
    /// </summary>
    public bool isFindTarget;
    /// <summary>
    /// true：刚生成时与玩家贴近，需要快速找到玩家
    /// </summary>
    [NonSerialized]public bool isToPoint;
    /// <summary>
    /// 传给艾灵哥管理者的参数
    /// </summary>
    public ManagerData managerData;
    /// <summary>
    /// 与管理者平行的点
    /// </summary>
    private Vector3 changeToThreePoint;
    /// <summary>
    /// 已经在艾灵哥管理者里注册；用于进入阵形时保证生成一个管理者
    /// </summary>
    private bool isRegister;
    /// <summary>
    /// 变阵形中间点
    /// </summary>
    [NonSerialized]
    public Vector3 formationTarget;
    /// <summary>
    /// true：艾灵哥正在加入阵形
    /// </summary>
    [NonSerialized]
    public bool isWantToJoin;

    protected override void InitData()
    {
        // The body stays off until SpawnInit shows it for a lone enemy, or SetBorn shows it after
        // positioning.
        SetBody(false);
        isFormation = false;
        isFormationMove = false;
        isAttackPre = false;
        isFindTarget = false;
        isToPoint = false;
        isWantToJoin = false;
        // Clearing isRegister lets a reused instance register with the manager again.
        isRegister = false;
    }

    protected override void SetComeAnimation()
    {
        // Formation spawns skip the normal entry animation and start straight in the Formation
        // state.
        if(isFormation)
        {
            ChangeStateOut(StateType.Formation);
        }
        else
        {
            base.SetComeAnimation();
        }
    }

    protected override void SubUpdate()
    {
        // Nothing runs before birth or while the player is dead or bitten, so the fly timer and
        // formation movement freeze.
        if (!isBorned || isPlayerDead || isPlayerBite)
        {
            return;
        }
        // The fly timer counts down only for a lone enemy that is neither finding the player nor
        // joining. AttackToSet, OverFormation and IdleFlyEnemy set it to 30, so a grounded enemy
        // takes off again after 30 seconds of such frames.
        if (curTimeToFly > 0f && !isFormation && !isFindTarget && !isWantToJoin)
        {
            curTimeToFly -= Time.deltaTime;
            if (curTimeToFly <= 0f)
            {
                // Taking off turns gravity off, and the Fly state keeps it off on entry.
                isGravity = false;
                ChangeStateOut(StateType.Fly);
            }
        }
        if (isFormationMove)
        {
            // Translate with Vector3.forward works in local space, so the enemy moves along its
            // current facing. SetFormationMove set that facing toward the manager.
            curTransform.Translate(Vector3.forward * formationMoveSpeed * Time.deltaTime);
        }
        if (isAttackPre)
        {
            // This uses a tighter 0.1 tolerance than IsCanAttack's 1. When reached, the enemy
            // stops its own check and tells the manager to stop checking and switch to Attack.
            if (Mathf.Abs(curTransform.position.x - Player.Instance.curTransform.position.x) <= 0.1f)
            {
                isAttackPre = false;
                FlyEnemyManager.mInstance.SetCheckAttack(false);
                FlyEnemyManager.mInstance.SetStateType(FlyEnemyManager.StateType.Attack);
            }
        }
        if (isToPoint)
        {
            // ChangeFormation aimed the facing at changeToThreePoint. This moves forward until
            // within 0.1 of that point, then turns back toward the manager.
            curTransform.Translate(Vector3.forward * formationMoveSpeed * Time.deltaTime);
            if (Vector3.Distance(curTransform.position, changeToThreePoint) <= 0.1f)
            {
                isToPoint = false;
                LookAtManager();
            }
        }
    }
    /// <summary>
    /// 设置阵形启动水平移动
    /// </summary>
    /// <param name="isMove">启动信号</param>
    /// <param name="speed">阵型移动速度</param>
    public void SetFormationMove(bool isMove, float speed)
    {
        if(!isFormation)
        {
            return;
        }
        // The facing is set before movement starts, so the forward translate in SubUpdate runs
        // toward the manager's position as it is now.
        LookAtManager();
        isFormationMove = isMove;
        formationMoveSpeed = speed;
    }
    /// <summary>
    /// 设置准备攻击状态
    /// </summary>
    /// <param name="isCheck"></param>
    public void SetAttackPre(bool isCheck)
    {
        if(!isFormation)
        {
            return;
        }
        isAttackPre = isCheck;
    }
    /// <summary>
    /// 开始攻击
    /// </summary>
    public void FormationAttack()
    {
        if(!isFormation)
        {
            return;
        }
        //改变朝向
        Rotate(new Vector3(Player.Instance.curTransform.position.x - curTransform.position.x, 0f,
                                            Player.Instance.curTransform.position.z - curTransform.position.z));
        // Random.Range with int bounds excludes the upper bound, so with 3 skills the index is 0,
        // 1 or 2.
        CurSkill = UnityEngine.Random.Range(0, skills.Length);
        ChangeStateOut(StateType.Skill);
    }

    public override void SpawnInit(EnemyClass enemyClass)
    {
        //设置阵型
        if (enemyClass.isStartTeam)
        {
            isFormation = true;
        }
        base.SpawnInit(enemyClass);
        //四个艾灵哥启动参数一致
        managerData.isStartTeam = enemyClass.isStartTeam;
        // Before this test, managerData.isStartTeam is copied from the spawn data, and
        // RegisterToMgr hands it to the manager.
        if (isFormation)
        {
            //阵列艾灵哥不用受物理影响
            SetCharacterController(false);
            //尝试注册艾灵哥管理者
            RegisterToMgr();
        }
        else
        {
            SetCharacterController(true);
            SetBody(true);
        }
    }

    /// <summary>
    /// 尝试注册
    /// </summary>
    public void RegisterToMgr()
    {
        // The guard makes registration happen once per life. This matters because the Fly state
        // calls this method on every entry.
        if (isRegister)
        {
            return;
        }
        isRegister = true;
        //判断是否需要初始化管理者
        if (!FlyEnemyManager.mInstance)
        {
            // SetInit on mInstance follows immediately, so this path relies on the new component
            // making itself the instance.
            GameObject newManager = new GameObject("FlyEnemyManager");
            newManager.AddComponent<FlyEnemyManager>();
        }
        //初始化管理者参数
        FlyEnemyManager.mInstance.SetInit(managerData);
        //艾灵哥加入管理者
        FlyEnemyManager.mInstance.Register(this);
    }
    protected override void CheckOutOfRoom()
    {
        if(!isFormation)
        {
            base.CheckOutOfRoom();
        }
    }

    /// <summary>
    /// 改变位置并显示
    /// </summary>
    /// <param name="bornPos"></param>
    public void SetBorn(Vector3 bornPos)
    {
        curTransform.position = bornPos;
        LookAtManager();
        SetBody(true);
    }

    /// <summary>
    /// 朝向管理者
    /// </summary>
    public void LookAtManager()
    {
        if(FlyEnemyManager.mInstance != null)
        {
            Rotate(new Vector3(FlyEnemyManager.mInstance.myTF.position.x - curTransform.position.x, 0f,
                                                FlyEnemyManager.mInstance.myTF.position.z - curTransform.position.z));
        }
    }
    /// <summary>
    /// 判断是否可以被抓
    /// </summary>
    /// <returns></returns>
    public override bool GetIsCanBeGrab()
    {
        // Being grabbable needs gravity, so a flying or formation enemy can't be grabbed.
        return isBorned && curHp > 0 && isGravity && !isFormation && IsOnSameBoard(target.curGroundBoard) && !isGuiding && !curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce) && isOnTrack;
    }
    public override bool GetIsCanBeAdsorption()
    {
        // Adsorption follows the same rule: it needs gravity on, no formation, and then the base
        // checks.
        return isGravity && !isFormation && base.GetIsCanBeAdsorption();
    }
    protected override bool GetIsCanReceive(AttackParam attackParam)
    {
        // Beyond the base-style checks, the Defense state, isFindTarget and isGuiding also refuse
        // hits. After OverFormation sets isFindTarget, hits are refused until something clears it.
        if (!isBorned || isDead || curStateType == StateType.Defense || isFindTarget || isGuiding || (isNoHp && Time.time >= deadTm))
        {
            return false;
        }
        return true;
    }
    protected override bool AttackToSet(AttackParam attackParam)
    {
        // A hit on a lone flying enemy grounds it by turning gravity on, and restarts the
        // 30-second fly timer. The result is always true.
        if (!isGravity && !isFormation)
        {
            isGravity = true;
            curTimeToFly = 30f;
        }
        return true;
    }
    protected override void SetRealHurt(AttackParam attackParam)
    {
        base.SetRealHurt(attackParam);
        // This runs after base damage. A formation member left with no hp leaves the formation:
        // gravity is on, the controller is back, and it is reparented. Unregistering waits for
        // SubOnDisable.
        if (isNoHp && isFormation)
        {
            isFormation = false;
            isGravity = true;
            SetCharacterController(true);
            curTransform.SetParent(parentTF);
        }
    }
    protected override bool GetIsCanShowBloodAndAnimation()
    {
        // While adsorbed or in formation, no blood or hurt animation is shown.
        if (isAdsorptionState || isFormation)
        {
            return false;
        }
        return true;
    }
    protected override void HaveToChange()
    {
        // The fallback state follows gravity: Fly while airborne, Move when grounded.
        if (!isGravity)
        {
            ChangeStateOut(StateType.Fly);
        }
        else
        {
            ChangeStateOut(StateType.Move);
        }
    }

    protected override void SubOnDisable()
    {
        // The manager is left alone if it no longer exists.
        if(FlyEnemyManager.mInstance)
        {
            FlyEnemyManager.mInstance.UnRegister(this);
        }
    }
    public void ReturnPool()
    {
        // Passing true to SetParent keeps the world position while moving back under parentTF.
        curTransform.SetParent(parentTF, true);
        SetCharacterController(true);
    }

    public void OverFormation()
    {
        if(!isFormation)
        {
            return;
        }
        // Reparenting is done only when this object and parentTF are both active in the hierarchy;
        // the rest of the reset runs regardless.
        if (gameObject.activeInHierarchy && parentTF != null && parentTF.gameObject.activeInHierarchy)
        {
            curTransform.SetParent(parentTF, true);
        }
        // The reset order ends with the FindTarget state after all flags are settled. isFindTarget
        // both pauses the fly timer and refuses hits.
        SetCharacterController(true);
        isFormationMove = false;
        isAttackPre = false;
        isGravity = true;
        curTimeToFly = 30f;
        isFormation = false;
        isFindTarget = true;
        isWantToJoin = false;
        ChangeStateOut(StateType.FindTarget);
    }
    /// <summary>
    /// 一出合体状态转移到阵形状态
    /// </summary>
    /// <returns></returns>
    public bool IsCanFormation()
    {
        // This has a side effect: an airborne enemy gets false once but has gravity turned on, so
        // a later call can pass the remaining checks.
        if (!isGravity)
        {
            isGravity= true;
            return false;
        }
        // Formation is refused while the enemy is controlled, dead, unborn, adsorbed, frozen,
        // dizzy, in come-idle, out of hp or hurt.
        return curStateType != StateType.Controlled && curStateType != StateType.Dead && isBorned && curStateType != StateType.Adsorption && !curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce) && !curEnemyDeBuff.ContainsKey(AttackBuff.Dizziness)
            && !isComeIdle && !isNoHp && curStateType != StateType.Hurt;
    }

    public void FormationPre(Vector3 target)
    {
        // isWantToJoin makes SetBack, IdleFlyEnemy and ProvokeFlyEnemy route back to ToFormation,
        // and it pauses the fly timer.
        isWantToJoin = true;
        formationTarget = target;
        ChangeStateOut(StateType.ToFormation);
    }
    public void ResetTarget(Vector3 target)
    {
        // Only the destination changes here; the current state is left as is.
        formationTarget = target;
    }

    /// <summary>
    /// 转变为阵形
    /// </summary>
    /// <param name="point">随机攻击的中间点</param>
    public void ChangeFormation(Vector3 point, float speed)
    {
        // This only acts while already in the Formation state. isToPoint then makes SubUpdate
        // carry the enemy to the point at the given speed.
        if (curStateType != StateType.Formation)
        {
            return;
        }
        isFormation = true;
        changeToThreePoint = point;
        isToPoint = true;
        formationMoveSpeed = speed;
        Rotate(point - curTransform.position);
    }

    public override void SetBlock(bool isBlock)
    {
        // Without a block collider this does nothing. Outside formation the block is forced off
        // whatever is requested.
        if (blockCollider == null)
        {
            return;
        }
        //如果在阵列中，才开挡板
        if (isFormation)
        {
            blockCollider.SetActive(isBlock);
        }
        else
        {
            blockCollider.SetActive(false);
        }
    }

    public override void SetBack()
    {
        // While joining, a back request is redirected to ToFormation instead of the base handling.
        if(isWantToJoin)
        {
            ChangeStateOut(StateType.ToFormation);
            return;
        }
        base.SetBack();
    }
    #region 阵型玩家状态

    public override void SetProvokeWhenDead(bool isDead)
    {
        // Formation members also tell the manager, so the whole group reacts to the player's
        // death.
        base.SetProvokeWhenDead(isDead);
        if(isFormation)
        {
            FlyEnemyManager.mInstance.SetPlayerDead(isDead);
        }
    }

    public override void SetAwayWhenBite(bool isBite)
    {
        // A bite is forwarded to the manager as SetPlayerDead, so the group treats it like the
        // player dying.
        base.SetAwayWhenBite(isBite);
        if (isFormation)
        {
            FlyEnemyManager.mInstance.SetPlayerDead(isBite);
        }
    }

    public override void SetEnemyFear()
    {
        // Formation members ignore fear.
        if(isFormation)
        {
            return;
        }
        base.SetEnemyFear();
    }
    #endregion
}
