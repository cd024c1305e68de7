/*
 * Drives one pooled enemy character from spawn to death. Awake caches the CharacterController size
 * in world units and the normal materials. OnEnable and ResetData clear per-life state on each
 * activation, and SpawnInit then loads config stats for this enemyType and level and picks the
 * entrance state. Each frame, Update applies gravity and ground checks. Once the config has been
 * read and the player has arrived, it also runs room bounds, wall, debuff, cooldown and target
 * logic before handing over to SubUpdate. Hits pass through ReceiveAttack, a fixed chain of
 * virtual hooks, and every animation change goes through ChangeState, which writes the state's
 * enum value into the animator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Base enemy behaviour that subclasses extend through the virtual hooks InitData, SubUpdate,
/// SubOnDisable and the ReceiveAttack steps.
/// </summary>
public class Enemy : RoleBase {
    [Serializable]
    public class SkinAbout {
        public SkinnedMeshRenderer bodyskinnes;
        public SkinnedMeshRenderer frozenSkinnes;
        public Material[] normalMaterial;
        public Material[] skillMaterial;
    }

    /// <summary>
    /// OnEnable sets this to Stop, and GetIsCanBeCorrect reads Stop as one of its conditions.
    /// </summary>
    public enum MoveMode {
        Stop,
        Left,
        Right
    }

    /// <summary>
    /// ChangeState writes (int)stateType into the animator's "StateI" parameter, so each member's
    /// position is an animator value; inserting or reordering members changes which animator state
    /// each one selects.
    /// </summary>
    public enum StateType {
        None,
        Come,
        Move,
        Back,
        Controlled,
        Dead,
        Hurt,
        Jump,
        Attack,
        Skill,
        WakeUp,
        Defense,
        Provoke,
        DefenseState,
        Down,
        DownWalk,
        DownUp,
        Fly,
        Adsorption,
        FindTarget,
        Call,
        MoveToPlayer,
        Explosion,
        Idle,
        QteNormalA,
        QteNormalB,
        QteNormalC,
        FlyDown,
        FlyAttack,
        SkillToSkill,
        ComeIdle,
        ComeProvoke,
        QTECWakeup,
        BackJump,
        HurtDown,
        Provocative,
        Fear,
        Escape,
        Formation,
        ToFormation,
        ClimbStart,
        Climb,
        ClimbOver,
        IdleBottom,
        IdleAbove,
        MoveBottom,
        HurtBottom,
        BackBottom,
        Spread,
        Spawn,
        Patrol,
        MoveToAttack,
        Bite,
        BiteOver,
        BiteHurt,
        SneakStart,
        SneakWalk,
        SneakBack,
        Guide,
        MoveToSpring,
        MoveToTrack,
        Dizziness,
        DizzinessOver,
        Catch,//果冻怪吞Player时的状态
        StartSwallow,
        Swallow,
        EndSwallow,
        Anger,
        Holdout,//黑洞吸人时状态 外层共用
        Follow,
        DownDizziness,
        DownDizzinessOver,
        Weak,//虚弱状态
        SwallowHurt,
        GoAway,
    }
    #region Enemyproperty
    [NonSerialized]
    public CharacterController moveControl;
    /// <summary>
    /// States that this prefab's animator supports. ChangeState refuses any state not listed here
    /// and logs an error instead of switching.
    /// </summary>
    public List<StateType> allTypes;
    public NormalSkill[] hurtSkills;
    public Transform[] catchPoints;
    public Transform[] effectInBody;
    /// <summary>
    /// Signed z gap, own z minus target z, refreshed each frame by GetDistance. A positive value
    /// means the enemy stands at larger z than its target.
    /// </summary>
    private float distanceToPlayer;

    public EnemyType enemyType;
    public MoveMode moveMode;
    public StateType curStateType;
    /// <summary>
    /// Recomputed on every read of IsLookRight rather than kept up to date.
    /// </summary>
    private bool isLookRight;
    [NonSerialized]
    public RoleBase target;
    [NonSerialized]
    public RoleBase spaceShip;
    [NonSerialized]
    public bool isRetreat;       //是否在撤退

    [NonSerialized]
    public bool isBorned;
    [NonSerialized]
    public bool isSearforPlayer;
    /// <summary>
    /// OnEnable draws runSpeed, walkSpeed and backStateTime uniformly between these min/max pairs,
    /// so enemies from the same prefab differ a little on each spawn.
    /// </summary>
    public float maxRunSpeed = 5;
    public float minRunSpeed = 3;
    public float maxWalkSpeed = 2.5f;
    public float minWalkSpeed = 1.5f;
    public float maxBackStateTime = 4;
    public float minBackStateTime = 2;
    /// <summary>
    /// Chance that SetBack, in its default branch, picks Back over Move; with 0.2 roughly one call
    /// in five goes to Back.
    /// </summary>
    [Range(0, 1)]
    public float backRate = 0.2f;
    [NonSerialized]
    public float attackRadius;
    [NonSerialized]
    public float skillRadius;
    [NonSerialized]
    public float runSpeed;
    [NonSerialized]
    public float walkSpeed;
    [NonSerialized]
    public float moveSpeed;
    public float jumpSpeedZ;
    [NonSerialized]
    public float backStateTime;
    [NonSerialized]
    public float backTime;
    /// <summary>
    /// Rolled in CheckProvocative, at most once per provocativeCD seconds.
    /// </summary>
    [Range(0, 1)]
    public float provocativeRate;
    [Range(0, 1)]
    public float provocativeRateAfterSkill;
    /// <summary>
    /// Seconds between provocation rolls; CheckProvocative reloads curProvocativeTime with this and
    /// UpdateCD counts it down.
    /// </summary>
    public float provocativeCD = 10;
    [NonSerialized]
    public float curProvocativeTime;

    /// <summary>
    /// Chance that GetDefense turns a non-skill hit into a blocked one.
    /// </summary>
    [Range(0, 1)]
    public float defenseRate;
    [NonSerialized]
    public bool isBoundced;
    public float minMoveSelectCd;
    public float maxMoveSelectCd;
    [NonSerialized]
    public float curMoveSelectCd;

    /// <summary>
    /// Copied into curAttackCD each time ChoseNextAttack picks a new attack.
    /// </summary>
    public float attackCD;

    public float mutexDistance;

    public float searchRadius = 3;
    /// <summary>
    /// Seconds an enemy with no HP left stays alive before CheckToDead forces the Dead state.
    /// </summary>
    protected float deadStayTm = 3;

    /// <summary>
    /// Row of the config table picked by enemyType and level in ReadConfigData; HP, attack, shield
    /// and drop values come from it.
    /// </summary>
    [NonSerialized]
    public Monster_Data monsterData;

    [NonSerialized]
    public int shieldValue;
    [NonSerialized]
    public int monsterDrop;
    [NonSerialized]
    public float dropRate;
    [NonSerialized]
    public int dropAmount;

    /// <summary>
    /// Chooses animator DefenseI 1 (true) or 0 (false) when ChangeState enters DefenseState.
    /// </summary>
    [NonSerialized]
    public bool isDefenseState;
    [NonSerialized]
    public Transform[] doorTFs;
    public GameObject jumpEffect;

    /// <summary>
    /// Beyond this absolute z distance, OutOfSearch and UpdateCD may switch the target from the
    /// player to spaceShip.
    /// </summary>
    public float maxSearchTargetDistance;
    public float minSearchTargetDistance;
    public float fearTm = 5;
    [NonSerialized]
    public Transform parentTF;
    public Transform SpawnParentTF;

    /// <summary>
    /// Gravity value saved in Awake; the ice debuff doubles gravity and SetHideBuff and OnEnable
    /// restore this value.
    /// </summary>
    [NonSerialized]
    public float oriGravity;
    [NonSerialized]
    public bool isQteRun;
    [VisibilityWithEnum("roleBaseType", true, (int)RoleBaseType.Boss)]
    public GameObject qteDownEffect;
    [VisibilityWithEnum("roleBaseType", true, (int)RoleBaseType.Boss)]
    public GameObject comeCamera;
    [VisibilityWithEnum("roleBaseType", true, (int)RoleBaseType.Boss)]
    public Animator comeCameraAnimator;
    [VisibilityWithEnum("roleBaseType", true, (int)RoleBaseType.Boss)]
    public float qteDownHeight = 5;
    [VisibilityWithEnum("roleBaseType", true, (int)RoleBaseType.Boss)]
    public Vector3 qtePosWithPlayer = Vector3.zero;
    [VisibilityWithEnum("roleBaseType", true, (int)RoleBaseType.Boss)]
    public Vector3 bossPosAdjust = Vector3.zero;
    public float[] qteHpLevels;

    [NonSerialized]
    public int hpIndex;
    public AudioClip hurtAC;


    /// <summary>
    /// Ensures the win handling in Update runs once per life; ResetData clears it.
    /// </summary>
    bool isSetOnceWhenWin;

    public GameObject deadEffect;
    [NonSerialized]
    public bool isKilledByFatal;
    public Transform animatorTF;

    [NonSerialized]
    public bool isCanSetQte;
    [NonSerialized]
    public bool isKickTarget;
    [NonSerialized]
    public bool isIgnoreCd;
    [NonSerialized]
    public bool isEscape;
    [NonSerialized]
    public bool isFear;
    [NonSerialized]
    public float fearEndTm;
    public GameObject blockCollider;

    [NonSerialized]
    public IdleType curIdleType;
    [NonSerialized]
    public bool isGuiding;
    [NonSerialized]
    public bool isMoveToTrack;
    [NonSerialized]
    public bool isNormalDizzinessOver;
    [NonSerialized]
    public int swallowHurtI;
    [NonSerialized]
    public Vector3 attackPoint;
    public GameObject dizzinessEffect;//晕眩特效
    [NonSerialized]
    public bool isComeIdle;
    [VisibilityWithEnum("roleBaseType", false, (int)RoleBaseType.Boss)]
    public bool isElite;
    [NonSerialized]
    public bool isSuperElite;

    public Transform EliteEffect;
    [NonSerialized]
    public bool isNoHp;
    /// <summary>
    /// Time.time at which an HP-less enemy is forced into Dead; set once, on the hit that first
    /// takes curHp to zero or below.
    /// </summary>
    protected float deadTm;


    /// <summary>
    /// 记录外部消除敌人时对象的尺度
    /// </summary>
    Vector3 oriScale;
    /// <summary>
    /// When true, OnDisable puts the normal materials back on every body renderer before the object
    /// goes back to the pool.
    /// </summary>
    [NonSerialized]
    public bool isNeedSetMaterial;

    #endregion

    #region move
    /// <summary>
    ///当前y速度
    /// </summary>
    [NonSerialized]
    public float curSpeedY;
    /// <summary>
    /// 下一帧y速度
    /// </summary>
    protected float nextSpeedY;
    /// <summary>
    /// Deceleration per second that ForceMove applies to curSpeedZ; doubled while frozen and
    /// restored from oriDrag afterwards.
    /// </summary>
    public float drag;
    [NonSerialized]
    public float oriDrag;
    /// <summary>
    /// Factor applied to the reversed z speed in BoundRebound.
    /// </summary>
    public float Bounce;
    [NonSerialized]
    public float curSpeedZ;


    /// <summary>
    /// Position one frame ahead at the current z speed, written by ForceMove after each move step.
    /// </summary>
    [NonSerialized]
    public Vector3 nextPosition;
    public GameObject cameraShark;

    #endregion

    #region Cd
    /// <summary>
    /// Seconds until the chosen skill is ready; SkillCDjudge treats zero or less as ready.
    /// </summary>
    [NonSerialized]
    public float curSkillCD;
    [NonSerialized]
    public float curAttackCD;
    #endregion

    #region JudgeGround
    private RaycastHit hitinfo;
    public Transform groundPoint;
    [NonSerialized]
    public bool isGround;
    [NonSerialized]
    public bool isCollideWall;
    [NonSerialized]
    public Transform colliderTF;

    protected RaycastHit colliderHit;
    #endregion

    #region Hurt
    [NonSerialized]
    public int catchedType;
    public GameObject[] hurtEffectPoints;
    /// <summary>
    /// Set by GetDefense on each hit and read later in the same ReceiveAttack call, and by
    /// GetIsCanFlash.
    /// </summary>
    protected bool isDefense;
    /// <summary>
    /// Integer damage of the latest hit, written by SetRealHurt and shown by SetHurtNum.
    /// </summary>
    protected int hurtNum;

    #region buff
    private GameObject debuffObj;
    /// <summary>
    /// Debuff table for the current hit, boss or normal enemy, fetched in setDebuff.
    /// </summary>
    private DataManager.BuffEffect[] BuffEffects;
    public Vector3 adjustBuffPos;
    #endregion Buff

    /// <summary>
    /// Set when the current hit applied Dizziness, so ReceiveAttack stops before any knockback or
    /// hurt animation; cleared at the start of each setDebuff call.
    /// </summary>
    bool isSetDizziness;
    #endregion

    #region HpUI
    public SkinAbout[] skinAbout;
    public Transform head;
    [NonSerialized]
    public GameObject myHp;
    #endregion

    [Tooltip("优先度")]
    public int Priority;
    #region AnimaState

    [NonSerialized]
    public int curDeadI;
    [NonSerialized]
    public int curHurtI;
    [NonSerialized]
    public int curDefenseI;
    /// <summary>
    /// Dead animation indices picked at random by GetDeadI when the fly-death case does not apply.
    /// </summary>
    public int[] normalDeadIs;

    #endregion

    /// <summary>
    /// Base attack from config; GetDamage scales it.
    /// </summary>
    private int AttackBase;//攻击倍率

    /// <summary>
    /// Extra damage multiplier, 1 normally and enemyClass.attackAdd for super elites.
    /// </summary>
    private float attackAdd = 1;//攻击倍率
    /// <summary>
    /// Gate for most of Update; stays false until SpawnInit has read the config.
    /// </summary>
    protected bool isReadConfig;
    /// <summary>
    /// Objects attached to this enemy through SetObjInRole; HideAllObjInRole deactivates and
    /// forgets them.
    /// </summary>
    [NonSerialized]
    public List<GameObject> objInRoleList = new List<GameObject>();
    [NonSerialized]
    public EnemyComeAnimation enemyComeAnimation;
    [NonSerialized]
    public Vector3 targetPos;     //出现后移动到该点
    [NonSerialized]
    public float trackX;          //轨道坐标x
    [NonSerialized]
    public Transform pathTF;
    [NonSerialized]
    public Transform adsorptionTF;
    [NonSerialized]
    public bool isAdsorptionState;
    [NonSerialized]
    public bool isShowAdsorptionEffect;
    public GameObject adsorptionEffect;
    [NonSerialized]
    public bool isOnTrack;
    [NonSerialized]
    public Tween moveTween;

    [NonSerialized]
    public GroundBoard targetBoard;
    [NonSerialized]
    public EnemySpringPath targetPath;

    [NonSerialized]
    public bool isQteOver;
    [NonSerialized]
    public bool isInQteA;
    [NonSerialized]
    public float specialStateSpeed;
    [NonSerialized]
    public bool isOverPreSkill;
    [NonSerialized]
    public bool isBeAttakInQte;
    private Vector3 qtePos;
    [NonSerialized]
    public int qteBI;
    [NonSerialized]
    public bool isCanQteAUp;
    [NonSerialized]
    public bool isCanBossDown;

    public bool isPlayerDead;
    [NonSerialized]
    public bool isPlayerBite;
    [VisibilityWithEnum("roleBaseType", true, (int)RoleBaseType.Boss)]
    public GameObject qteCamera;
    public AudioClip comeAC;
    public AudioClip provokeAC;
    public AudioClip deadAC;
    [VisibilityWithEnum("roleBaseType", true, (int)RoleBaseType.Boss)]
    public AudioClip moveAC;
    bool isPlaying;
    float moveAudioLength;
    [NonSerialized]
    public bool isNeedProvoke;
    [NonSerialized]
    public AnimationCurve controledCurve;

    float setTargetTm;
    bool isPreSetTarget;
    public GameObject frozenDeadEffect;

    /// <summary>
    /// Active debuffs, at most one per AttackBuff kind. Applying a kind again replaces its entry
    /// but keeps the effect object already spawned.
    /// </summary>
    public Dictionary<AttackBuff, RoleBaseDebuff> curEnemyDeBuff = new Dictionary<AttackBuff, RoleBaseDebuff>();
    /// <summary>
    /// Scratch entry rebuilt by setDebuff for the buff being applied.
    /// </summary>
    RoleBaseDebuff enemyDebuff = new RoleBaseDebuff();
    /// <summary>
    /// Copy of curEnemyDeBuff's values for per-frame iteration, so SetHideBuff can remove
    /// dictionary entries while SetCheckCurDebuff loops. Both hold the same objects, so timers
    /// changed through the list are seen through the dictionary.
    /// </summary>
    List<RoleBaseDebuff> listDebuff = new List<RoleBaseDebuff>();

    /// <summary>
    /// Seconds the HP bar stays visible; ShowBlood sets 2 and UpdateCD counts down, and CheckHideHp
    /// removes the bar once it reaches zero or below.
    /// </summary>
    float showBloodtime = -1;



    [NonSerialized]
    public BlackHole blackHole;
    [NonSerialized]
    public float holeRadius;
    [NonSerialized]
    public float attractRadius;
    /// <summary>
    /// Current black-hole pull state; SetAttract only acts when a request differs from it.
    /// </summary>
    bool isAttract;
    [NonSerialized]
    public bool isStopAnimator;
    [NonSerialized]
    public float endInterruptTm;

    RaycastHit EffectHit;

    /// <summary>
    /// Dead animation used when the enemy dies moving fast along z; a negative value turns that
    /// case off.
    /// </summary>
    public int flyDeadI = -1;

    /// <summary>
    /// 前后攻击的相机
    /// </summary>
    public Transform specialAttackCameraGoTf;
    public Transform specialAttackCameraBackTf;
    #region API

    /// <summary>
    /// Read by the AI; only GetDistance writes the backing field.
    /// </summary>
    public float DistanceToPlayer {
        get { return distanceToPlayer; }
        private set { distanceToPlayer = value; }
    }

    /// <summary>
    /// True only when the rotation's Euler angles are exactly zero, which is the result of
    /// Rotate(Vector3.forward), i.e. facing +z.
    /// </summary>
    public bool IsLookRight {
        get {
            isLookRight = curTransform.eulerAngles == Vector3.zero;
            return isLookRight;

        }
    }
	#endregion

	/// <summary>
	/// Replaces, rather than adds to, the z and y velocities; x is ignored. Down, ForceMove and
	/// ConstSpeedMove then turn these speeds into motion.
	/// </summary>
	public override void AddForce(Vector3 dir)
    {
        curSpeedZ = dir.z;
        curSpeedY = dir.y;              
	}

    /// <summary>
    /// Controller center, height and radius are multiplied by localScale.x so later raycasts such
    /// as IsColliderWall work in world units for scaled prefabs.
    /// </summary>
    void Awake()
    {
        animator = this.GetComponentInChildren<Animator>();
        curTransform = transform;
        moveControl = GetComponent<CharacterController>();
        characterControllerCenter = moveControl.center * curTransform.localScale.x;
        characterControllerHeight = moveControl.height * curTransform.localScale.x;
        characterControllerRadius = moveControl.radius * curTransform.localScale.x;
        parentTF = curTransform.parent;

        oriDrag = drag;

        oriGravity = gravity;
        for (int i = 0; i < skinAbout.Length; i++) {

            skinAbout[i].bodyskinnes.materials = skinAbout[i].normalMaterial;

            for (int j = 0; j < skinAbout[i].bodyskinnes.materials.Length; j++) {
                skinAbout[i].bodyskinnes.materials[j].SetColor("_TintColor", DataManager.Instance.normalColor);
            }
        }

        // Kept so SpawnInit can restore the prefab scale after a super elite enlarged a reused
        // pooled object.
        oriScale = curTransform.localScale;
    }



    /// <summary>
    /// Runs each time the pooled object is activated. Per-life flags are reset before the attack
    /// and skill are chosen and the speeds randomized, and InitData comes last so subclasses start
    /// from the reset state.
    /// </summary>
    void OnEnable()
    {

        if (Player.Instance != null) {
            SetTarget(Player.Instance);
        }
        for (int i = 0; i < skinAbout.Length; i++) {
            skinAbout[i].frozenSkinnes.gameObject.SetActive(false);
        }

        SetColor(DataManager.Instance.normalColor);

        ResetData();

        if (LevelManger.Instance != null) {
            LevelManger.Instance.AddEnemyInList(this);
        }
        moveMode = MoveMode.Stop;
        animator.SetFloat("Forward", 1);
        // ChoseNextAttack and ChoseNextSkill also load their cooldowns, so a fresh enemy cannot
        // strike the moment it appears.
        ChoseNextAttack();
        ChoseNextSkill();
        doorTFs = LevelManger.Instance.doorTFs;
        runSpeed = UnityEngine.Random.Range(minRunSpeed, maxRunSpeed);
        walkSpeed = UnityEngine.Random.Range(minWalkSpeed, maxWalkSpeed);
        backStateTime = UnityEngine.Random.Range(minBackStateTime, maxBackStateTime);

        animator.enabled = true;

        drag = oriDrag;
        gravity = oriGravity;

        InitData();
    }

    /// <summary>
    /// Targeting a SpaceShip makes the enemy ignore attack cooldown, except for the roles
    /// SetIgnoreCd excludes.
    /// </summary>
    public void SetTarget(RoleBase player)
    {
        if (player.roleBaseType == RoleBaseType.SpaceShip) {
            SetIgnoreCd(true);
        }
        target = player;
    }
    /// <summary>
    /// Bosses, elites and super elites keep their cooldowns; calls for them change nothing.
    /// </summary>
    public virtual void SetIgnoreCd(bool isIgnore)
    {
        if (roleBaseType == RoleBaseType.Boss || isSuperElite || isElite) {
            return;
        }
        isIgnoreCd = isIgnore;
    }

    /// <summary>
    /// Config is indexed first by enemyType and then by level, so level must be a valid row for
    /// that type. SpawnInit may still scale HP afterwards.
    /// </summary>
    protected void ReadConfigData()
    {

        monsterData = ConfigData.Instance().enemyConfigdata[(int)enemyType][level];
        HP = monsterData.life;
        AttackBase = monsterData.atk;
        shieldValue = monsterData.shieldValue;
        monsterDrop = monsterData.monsterDrop;
        dropRate = monsterData.dropRate;
        dropAmount = monsterData.dropAmount;
    }

    /// <summary>
    /// Clears the per-life flags and hides optional effect, camera and collider objects so a reused
    /// instance starts clean; subclasses may add their own resets.
    /// </summary>
    protected virtual void ResetData()
    {
        isGravity = true;
        isGround = false;
        isCollideWall = false;
        isDead = false;

        isAdsorptionState = false;
        adsorptionTF = null;
        isShowAdsorptionEffect = false;
        isPlayerDead = false;

        isReadConfig = false;
        hpIndex = 0;
        myHp = null;
        isSetOnceWhenWin = false;
        isKilledByFatal = false;
        isCanSetQte = false;
        isInQteA = false;

        isBorned = false;

        controledCurve = null;
        curStateType = StateType.None;

        spaceShip = null;
        isCanQteAUp = false;
        isPreSetTarget = false;

        isKickTarget = false;
        isIgnoreCd = false;
        isEscape = false;
        isFear = false;
        isGuiding = false;

        colliderTF = null;
        isAttract = false;
        isStopAnimator = false;
        isComeIdle = false;
        isSuperElite = false;
        isNeedProvoke = false;
        isNoHp = false;

        isCanBossDown = false;

        curGroundBoard = null;
        targetBoard = null;
        targetPath = null;
        isQteRun = false;

        isNeedSetMaterial = false;

        isOnTrack = false;
        isBeAttakInQte = false;

        if (blockCollider != null) {
            blockCollider.SetActive(false);
        }
        if (qteDownEffect) {
            qteDownEffect.SetActive(false);
        }
        if (roleBaseType == RoleBaseType.Boss && comeCamera) {
            comeCamera.SetActive(false);
        }
        if (roleBaseType == RoleBaseType.Boss && qteCamera) {
            qteCamera.SetActive(false);
        }
        if (cameraShark) {
            cameraShark.SetActive(false);
        }
        if (deadEffect) {
            deadEffect.SetActive(false);
        }
        if (EliteEffect) {
            EliteEffect.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Subclass hook called at the end of OnEnable.
    /// </summary>
    protected virtual void InitData()
    {

    }
    /// <summary>
    /// Cleanup when the enemy leaves play: the HP bar is released, the enemy is unregistered,
    /// materials are restored when marked, and isDead is set so ChangeState refuses further state
    /// changes.
    /// </summary>
    void OnDisable()
    {


        if (myHp) {
            myHp.SetActive(false);
            myHp = null;
        }
        if (LevelManger.Instance) {
            LevelManger.Instance.RemoveEnemyInList(this);
        }
        if (isNeedSetMaterial) {
            for (int i = 0; i < skinAbout.Length; i++) {

                skinAbout[i].bodyskinnes.materials = skinAbout[i].normalMaterial;

                for (int j = 0; j < skinAbout[i].bodyskinnes.materials.Length; j++) {
                    skinAbout[i].bodyskinnes.materials[j].SetColor("_TintColor", DataManager.Instance.normalColor);
                }
            }
        }



		isDead = true;
        HideEffectsInBody();      
        // Losing a super elite sends the level's fear request, handled per enemy by SetEnemyFear.
        if (isSuperElite) {
            LevelManger.Instance.SetEnemyFear();
        }

        SubOnDisable();
    }

    /// <summary>
    /// Subclass hook called last in OnDisable.
    /// </summary>
    protected virtual void SubOnDisable()
    {

    }
    /// <summary>
    /// Shadow, death timer, QTE pin, gravity and ground detection run on every frame; everything
    /// else waits for the gate below.
    /// </summary>
    void Update()
    {
        
        SetShadow(groundPoint.position);
        CheckToDead();
        CheckQtePos();
        // If the game is won while an interrupt has the animator disabled, the interrupt is ended
        // so death animations can play.
        if (GameManager.Instance.gamestate == GameState.Win && !animator.enabled) {
            SetInterrupt(-1, false);
        }
        Down();
        IsOnGround();
        // The rest runs only after SpawnInit has read the config and LevelManger reports the
        // player has come; on a win, a living enemy is sent to Dead once and the frame ends there.
        if (isReadConfig && !isSetOnceWhenWin && LevelManger.Instance.isPlayerCome) {
            if (GameManager.Instance.gamestate == GameState.Win) {
                isSetOnceWhenWin = true;
                if (curStateType != StateType.Dead) {
                    ChangeStateOut(StateType.Dead);
                }
                return;
            }

            CheckDownGround();

            SetEliteEffect();
            if (roleBaseType != RoleBaseType.FlyShoot) {
                // FlyShoot enemies are exempt from the door bounds check.
                CheckOutOfRoom();
            }
            IsColliderWall();

            SetCheckCurDebuff();

            // Cached for isNameWithCurStateStype and subclass logic.
            animaInfo = animator.GetCurrentAnimatorStateInfo(0);
            UpdateCD();
            CheckHideHp();

            // While frozen, board tracking, distance, target search and the subclass AI in
            // SubUpdate all stop for the frame.
            if (curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce)) {
                return;
            }
            CheckBoard();
            GetDistance();
            OutOfSearch();



            SubUpdate();
        }
    }

    /// <summary>
    /// Default fallback used by subclasses: return to Move.
    /// </summary>
    protected virtual void HaveToChange()
    {

        ChangeStateOut(StateType.Move);

    }
    /// <summary>
    /// 检查胜利时倒地
    /// </summary>
    void CheckDownGround()
    {
        // Disables a born enemy once it has fallen to y ≤ -40, returning it to the pool through
        // OnDisable.
        if (isBorned) {
            if (curTransform.position.y <= -40) {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// doorTFs[0] and doorTFs[1] mark the low and high z ends of the room; reaching or passing
    /// either disables the enemy. Skipped while isQteRun is set.
    /// </summary>
    protected virtual void CheckOutOfRoom()
    {
        if (isQteRun) {
            return;
        }
        if (curTransform.position.z <= doorTFs[0].position.z || curTransform.position.z >= doorTFs[1].position.z) {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// After deadStayTm, an HP-less enemy is pushed into Dead unless it is still playing a hurt
    /// state. isDead is cleared first because ChangeState ignores requests while isDead is true.
    /// </summary>
    void CheckToDead()
    {
        if (isNoHp && Time.time >= deadTm) {
            if (curStateType != StateType.Hurt && curStateType != StateType.HurtBottom && curStateType != StateType.HurtDown && curStateType != StateType.Dead) {
                isDead = false;
                ChangeStateOut(StateType.Dead);

            }
        }
    }

    /// <summary>
    /// 检查是否消失血条
    /// </summary>
    public void CheckHideHp()
    {
        // Releases the HP bar once its display time has run out.
        if (myHp && showBloodtime <= 0) {
            myHp.SetActive(false);
            myHp = null;
        }
    }

    /// <summary>
    /// While a QTE holds the enemy, any drift from qtePos is undone each frame and its velocity is
    /// zeroed.
    /// </summary>
    void CheckQtePos()
    {
        if (isBeAttakInQte && curTransform.position != qtePos) {
            curTransform.position = qtePos;
            AddForce(Vector3.zero);
        }
    }

    protected virtual void SubUpdate()
    {

    }
    /// <summary>
    /// Refreshes distanceToPlayer each frame; with no target the old value is kept.
    /// </summary>
    private void GetDistance()
    {
        if (target == null) {
            Debug.Log(111);
            return;
        }
        distanceToPlayer = curTransform.position.z - target.curTransform.position.z;
    }

    #region Tools
    /// <summary>
    /// 下落
    /// </summary>
    protected virtual void Down()
    {
        // Gravity runs while airborne, or while rising so a jump can leave the ground. Position
        // changes by the average of old and new speed: curSpeedY 0, gravity 20 and dt 0.02 give
        // nextSpeedY -0.4 and a move of -0.004.
        if (!isGravity || isKickTarget)
            return;
        if (!isGround || curSpeedY > 0) {
            nextSpeedY = curSpeedY - gravity * Time.deltaTime;                                //计算下一帧的速度
            var deltaY = (nextSpeedY + curSpeedY) * 0.5f * Time.deltaTime;                             //通过平均速度计算位移
            if (moveControl.enabled) {
                moveControl.Move(Vector3.up * deltaY);
            }

            curSpeedY = nextSpeedY;
        }
    }

    /// <summary>
    /// Shorthand that applies ice, slow and kick modifiers.
    /// </summary>
    public virtual void DoMove(float speed)
    {
        DoMove(speed, true);

    }
    /// <summary>
    /// 移动
    /// </summary>
    public virtual void DoMove(float speed, bool isSetSpeed)
    {
        // With isSetSpeed false the caller's speed is used as given, ignoring ice, slow and kick.
        if (isSetSpeed) {
            if (curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce)) {
                speed = 0;
            }
            else if (curEnemyDeBuff.ContainsKey(AttackBuff.AttackSlowDown)) {

                // A slow value of 0.3 turns speed 2 into 1.4.
                speed *= (1 - curEnemyDeBuff[AttackBuff.AttackSlowDown].SlowDownSpeedValue);
            }
            if (isKickTarget) {                   //被踢到 
                speed = 0;
            }
        }
        if (moveControl.enabled) {
            moveControl.Move(curTransform.forward * speed * Time.deltaTime);
        }
    }
    /// <summary>
    /// y轴移动
    /// </summary>
    public void DomoveY(float speed)
    {
        // Vertical counterpart of DoMove, always subject to ice, slow and kick.
        if (curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce)) {
            speed = 0;
        }
        else if (curEnemyDeBuff.ContainsKey(AttackBuff.AttackSlowDown)) {

            speed *= (1 - curEnemyDeBuff[AttackBuff.AttackSlowDown].SlowDownSpeedValue);
        }
        if (isKickTarget) {              
            speed = 0;
        }

        if (moveControl.enabled) {
            moveControl.Move(curTransform.up * speed * Time.deltaTime);
        }
    }
    /// <summary>
    /// Only sets the upward speed; Down turns it into movement on the next frames.
    /// </summary>
    public void DoJump()
    {
        curSpeedY = jumpSpeed;
    }
    /// <summary>
    /// 计算力作用速度
    /// </summary>
    protected virtual void ForceMove()
    {
        // Knockback along world z decays by drag per second and snaps to zero below 0.5. With
        // curSpeedZ 10, drag 20 and dt 0.02, the new speed is 9.6 and the step is (9.6+10)/2·0.02
        // = 0.196.
        if (Mathf.Abs(curSpeedZ) > 0.5f) {
            float nextSpeed = 0;
            if (curSpeedZ > 0) {
                nextSpeed = curSpeedZ - drag * Time.deltaTime;
            }
            else {
                nextSpeed = curSpeedZ + drag * Time.deltaTime;
            }

            var deltaZ = (nextSpeed + curSpeedZ) * 0.5f * Time.deltaTime;
            curSpeedZ = nextSpeed;
            // Slow scales the distance moved this frame but not the stored speed, so the knockback
            // still decays at the normal rate.
            if (curEnemyDeBuff.ContainsKey(AttackBuff.AttackSlowDown)) {

                deltaZ *= (1 - curEnemyDeBuff[AttackBuff.AttackSlowDown].SlowDownSpeedValue);
            }
            if (isKickTarget) {                   //被踢到 
                deltaZ = 0;
            }
            if (moveControl.enabled) {
                moveControl.Move(Vector3.forward.normalized * deltaZ);
            }

            nextPosition = curTransform.position + Vector3.forward.normalized * (curSpeedZ * Time.deltaTime);
        }
        else {
            curSpeedZ = 0;
        }
    }

    /// <summary>
    /// Public entry for the decaying knockback step.
    /// </summary>
    public override void DoForceMove()
    {
        ForceMove();
    }

    /// <summary>
    /// Moves by curSpeedY and curSpeedZ with no drag or gravity; frozen or kicked enemies have both
    /// speeds zeroed, and slow scales the step.
    /// </summary>
    public override void ConstSpeedMove()
    {
        float slowRate = 1;
        if (curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce)) {
            curSpeedY = 0;
            curSpeedZ = 0;

        }
        else if (curEnemyDeBuff.ContainsKey(AttackBuff.AttackSlowDown)) {
            slowRate = (1 - curEnemyDeBuff[AttackBuff.AttackSlowDown].SlowDownSpeedValue);
        }
        if (isKickTarget) {                 
            curSpeedY = 0;
            curSpeedZ = 0;
        }
        if (moveControl.enabled)
            moveControl.Move(new Vector3(0, curSpeedY * slowRate * Time.deltaTime, curSpeedZ * slowRate * Time.deltaTime));
    }

    /// <summary>
    /// Reverses the z speed and damps it: 8 with Bounce 0.5 becomes -4.
    /// </summary>
    public void BoundRebound()  //边界反弹方法
    {
        curSpeedZ = -curSpeedZ * Bounce;
        if (cameraShark) {
            cameraShark.SetActive(true);
        }
    }

    /// <summary>
    /// True when the target lies in the half-plane in front of the enemy, judged on the horizontal
    /// plane.
    /// </summary>
    public bool judgeAttackDirect()
    {
        Vector3 dir = target.curTransform.position - this.curTransform.position;
        dir.y = 0;
        if (Vector3.Dot(this.curTransform.forward.normalized, dir.normalized) > 0)
            return true;
        return false;
    }
    /// <summary>
    /// 判断是否可以攻击
    /// </summary>
    public bool AttackCDjudge()
    {
        // With isIgnoreCd the cooldown is cleared here, so this returns true.
        if (isIgnoreCd) {
            curAttackCD = 0;
        }
        return curAttackCD <= 0 ? true : false;
    }
    public bool SkillCDjudge()
    {
        return curSkillCD <= 0 ? true : false;
    }

    /// <summary>
    /// The HP bar timer counts down even while frozen; the other timers and the pending checks
    /// pause while AttackIce is active.
    /// </summary>
    void UpdateCD()
    {
        if (showBloodtime > 0) {
            showBloodtime -= Time.deltaTime;
        }
        if (curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce)) {
            return;
        }

        if (curSkillCD > 0) {
            curSkillCD -= Time.deltaTime;
        }
        if (curAttackCD > 0) {
            curAttackCD -= Time.deltaTime;
        }
        if (curMoveSelectCd > 0) {
            curMoveSelectCd -= Time.deltaTime;
        }

        if (curProvocativeTime > 0) {
            curProvocativeTime -= Time.deltaTime;
        }
        // Resolves the 2-second delay started in OutOfSearch: if the target is still beyond
        // maxSearchTargetDistance when it ends, the enemy switches to spaceShip.
        if (isPreSetTarget && Time.time > setTargetTm) {
            isPreSetTarget = false;
            if (Mathf.Abs(distanceToPlayer) > maxSearchTargetDistance) {
                SetTarget(spaceShip);
            }
        }

        // When fear runs out, an enemy still fleeing drops into Back.
        if (isFear && Time.time > fearEndTm) {
            isFear = false;
            isEscape = false;
            if (curStateType == StateType.Escape) {
                ChangeState(StateType.Back);
            }
        }
        // Ends an interrupt from SetInterrupt once its time is reached and resumes the boss
        // entrance camera animator if that camera is showing.
        if (isStopAnimator && Time.time >= endInterruptTm) {
            SetInterrupt(-1, false);
            if (comeCamera != null && comeCamera.gameObject.activeSelf) {
                comeCameraAnimator.enabled = true;
            }

        }
    }
    /// <summary>
    /// Picks a random attack and reloads the cooldown. With no attacks the cooldown becomes 100000
    /// s, so AttackCDjudge stays false unless isIgnoreCd clears it.
    /// </summary>
    public virtual void ChoseNextAttack()
    {
        if (attacks.Length > 0) {
            CurAttack = UnityEngine.Random.Range(0, attacks.Length);
            curAttackCD = attackCD;
            attackRadius = attacks[CurAttack].skillRadius;
        }
        else {
            curAttackCD = 100000f;   //无普攻则无限大CD
        }
    }
    /// <summary>
    /// Same as ChoseNextAttack for skills, but the cooldown and radius come from the chosen skill's
    /// MidSkill.
    /// </summary>
    public virtual void ChoseNextSkill()
    {
        if (skills.Length > 0) {
            CurSkill = UnityEngine.Random.Range(0, skills.Length);
            curSkillCD = skills[CurSkill].MidSkill.skillCd;
            skillRadius = skills[CurSkill].MidSkill.skillRadius;
        }
        else {
            curSkillCD = 100000f;   //无技能则无限大CD
        }

    }
    #region Move相关
    /// <summary>
    /// Probes 0.5 down under gravity and 10 down otherwise. curGroundBoard changes only when the
    /// hit collider carries a GroundBoard; other hits or misses keep the last board.
    /// </summary>
    private void CheckBoard()
    {
        if (Physics.Raycast(groundPoint.position, Vector3.down, out hitinfo, isGravity ? 0.5f : 10f, ConstData.GroundLayerMask)) {
            if (curGroundBoard == null || curGroundBoard.gameObject != hitinfo.collider.gameObject) {
                if (hitinfo.collider.gameObject.GetComponent<GroundBoard>()) {
                    curGroundBoard = hitinfo.collider.gameObject.GetComponent<GroundBoard>();
                    if (curGroundBoard == null) {
                        Debug.Log(hitinfo.collider.name);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Grounded if the controller reports it or a short ray, skinWidth + 0.02 long, finds ground,
    /// board or bridge layers; without gravity it is never grounded.
    /// </summary>
    private void IsOnGround()
    {
        if (!isGravity) {
            isGround = false;
        }
        else {
            isGround = moveControl.isGrounded;
            //射线检测地面
            if (Physics.Raycast(this.groundPoint.position, Vector3.down, moveControl.skinWidth + 0.02f, ConstData.GroundLayerMask | ConstData.BoardLayerMask | ConstData.BridgeLayerMask)) {
                this.isGround = true;
            }
        }
    }
    /// <summary>
    /// 检测是否撞到墙
    /// </summary>
    protected virtual void IsColliderWall()
    {
        // Wall checks are skipped while guiding or airborne with gravity on.
        if (isGuiding || isGravity && !isGround) {

            isCollideWall = false;
            colliderTF = null;
            return;
        }
        // Rays forward and backward from 0.3 above the feet, radius + 0.2 long, detect
        // ground-layer walls on either side.
        if (Physics.Raycast(this.groundPoint.position + Vector3.up * 0.3f, curTransform.forward, out colliderHit, 0.2f + characterControllerRadius, ConstData.GroundLayerMask)
        || Physics.Raycast(this.groundPoint.position + Vector3.up * 0.3f, -curTransform.forward, out colliderHit, 0.2f + characterControllerRadius, ConstData.GroundLayerMask)) {
            isCollideWall = true;
            colliderTF = colliderHit.transform;
        }
        else {
            isCollideWall = false;
            colliderTF = null;
        }
    }
    #endregion

    #endregion


    #region Recevie

    /// <summary>
    /// Order matters: the hit is filtered, damage is applied and shown, then debuffs, flash, the HP
    /// bar and finally defense or hurt animation follow. Each early return skips all later steps.
    /// Internal callers pass a new AttackParam with only a hurt type to trigger hurt or death
    /// handling.
    /// </summary>
    public override void ReceiveAttack(AttackParam attackParam, SpecialAttack specialAttack)
    {
        if (GetIsHurtSpecial(attackParam)) {
            HurtSpecial(attackParam);
            return;
        }
        if (!GetIsCanReceive(attackParam)) {
            return;
        }

        // Any hit pulls the target back to the player before subclasses can reject it in
        // AttackToSet.
        HurtToChangeTarget();

        if (!AttackToSet(attackParam)) {
            return;
        }

        SetKilledByFatal(attackParam);

        SetHurtEffect(attackParam);

        GetDefense(attackParam);

        SetRealHurt(attackParam);

        SetHurtNum(attackParam.isCrit, hurtNum);

        // Subclasses can stop here after HP and damage numbers, skipping debuffs and animation.
        if(!GetIsCanShowHurt(attackParam)) {
            return;
        }

        HpReduceToSet(attackParam);

        setDebuff(attackParam);
        if (GetIsCanFlash(hurtNum) ) {
            Flash();
        }
        if (!GetIsCanShowBloodAndAnimation()) {
            return;
        }
        ShowBlood();

        // A hit that just applied Dizziness keeps the enemy in the Dizziness state, without
        // knockback.
        if (isSetDizziness) {
            return;
        }

        // Frozen enemies are only pushed by the hit's force and play no hurt animation.
        if (IceHurt(attackParam)) {
            return;
        }
        SetBoundce(attackParam);

        if(!GetIsCanSetHurtAnimation(attackParam)) {
            return;
        }

        if (isDefense) {
            SetDefenseAnimation();
        }
        else {
            GetHurtAnimation(attackParam);
            RemoveDizziness();

            // A dizziness buff still active, because this hit was not a fly or rot hurt, keeps the
            // current Dizziness state.
            if (CurHurtType == HurtType.None || curEnemyDeBuff.ContainsKey(AttackBuff.Dizziness)) {
                return;
            }
            SetHurtAnimation(attackParam);
        }     
    }

    /// <summary>
    /// Subclass hook: returning true sends the hit to HurtSpecial instead of the normal chain.
    /// </summary>
    protected virtual bool GetIsHurtSpecial(AttackParam attackParam)
    {
        return false;
    }

    protected virtual void HurtSpecial(AttackParam attackParam)
    {

    }
    /// <summary>
    /// Rejects hits before birth, after death, while defending or guiding, and once an HP-less
    /// enemy's death delay has passed.
    /// </summary>
    protected virtual bool GetIsCanReceive(AttackParam attackParam)
    {
        if (!isBorned  || isDead || curStateType == StateType.Defense || isGuiding || isNoHp && Time.time >= deadTm)
        {
            return false;
        }

        return true;
    }



    /// <summary>
    /// Subclass hook: returning false drops the hit after the target change but before any damage.
    /// </summary>
    protected virtual bool AttackToSet(AttackParam attackParam)
    {
        return true;
    }
    /// <summary>
    /// Any attacker that is not the Player still makes the enemy retarget the Player.
    /// </summary>
    void HurtToChangeTarget()
    {
        if (target.GetComponent<Player>() == null) {
            SetTarget(Player.Instance);
        }
    }

    /// <summary>
    /// Percent-damage hits count as fatal kills; SetDeadEffect and GetIsCanSetHurtAnimation read
    /// the flag.
    /// </summary>
    void SetKilledByFatal(AttackParam attackParam)
    {
        if (attackParam.isPercentDamage) {
            isKilledByFatal = true;
        }
    }

    /// <summary>
    /// Spawns a hit effect at a random hurt point, shifted 2 on x, only while DataManager's shared
    /// counter is at most 2; the counter is raised and the spawned object gets a HurtEffectCount
    /// component.
    /// </summary>
    void SetHurtEffect(AttackParam attackParam)
    {
        if (hurtEffectPoints.Length > 0 && attackParam.hurtEffectType != HurtEffectType.None) {

            if (DataManager.Instance.HurtEffectCount <= 2) {
                DataManager.Instance.HurtEffectCount++;
                GameObject _obj = DataManager.Instance.GetHurtEffect(attackParam.hurtEffectType, attackParam.hurtEffectI);

                GameObject point = hurtEffectPoints[UnityEngine.Random.Range(0, hurtEffectPoints.Length)];

                Vector3 _posc = point.transform.position;//不加旋转，默认怪身体中心
                _posc.x += 2;
                ResourcePool.Instance.Spawn(_obj, _posc, Quaternion.identity).gameObject.GetOrAddComponent<HurtEffectCount>();

            }



        }
    }

    /// <summary>
    /// Rolls a block for plain hits only. Percent damage and skills are never blocked, and so is
    /// nothing while airborne, controlled, frozen, dizzy or while the player is in FatalSkill.
    /// </summary>
    protected virtual void GetDefense(AttackParam attackParam)
    {
        isDefense = false;
        if (attackParam.isPercentDamage) {
            return;
        }
        isDefense = UnityEngine.Random.Range(0f, 1f) < defenseRate && !attackParam.isSkill; //一定概率判定防御命中
        if (!isGround)
            isDefense = false;
        if (curStateType == StateType.Controlled)
            isDefense = false;
        if (curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce) || curEnemyDeBuff.ContainsKey(AttackBuff.Dizziness))
            isDefense = false;
        if ( Player.Instance.stateType == PlayerStateType.FatalSkill)
        {
            isDefense = false;

        }
    }

    /// <summary>
    /// Percent damage is a share of max HP: 20% for bosses, 30% for elites and super elites, and
    /// 200% for others, which kills outright. A boss with HP 1000 takes 200.
    /// </summary>
    protected float GetDamageValue(AttackParam attackParam)
    {
        if(roleBaseType == RoleBaseType.Boss) {
            attackParam.damage = HP * 0.2f;
        }else if(isElite || isSuperElite) {
            attackParam.damage = HP * 0.3f;
        }else {
            attackParam.damage = HP * 2f;
        }
        return attackParam.damage;
    }

    /// <summary>
    /// 击杀造成实际伤害
    /// </summary>
    /// <param name="attackParam"></param>
    protected virtual void SetRealHurt(AttackParam attackParam)
    {
        // Damage is truncated to an int before subtracting, so 37.9 removes 37.
        if (attackParam.isPercentDamage) {
            attackParam.damage = GetDamageValue(attackParam);
        }
        hurtNum = (int)attackParam.damage;
        curHp -= hurtNum;
        // Only the first hit that takes curHp to zero or below schedules deadTm and reports a
        // combo kill; later hits just keep isNoHp set.
        if (curHp <= 0) {
            if (!isNoHp) {
                deadTm = Time.time + deadStayTm;
                LevelManger.Instance.SetEnemyComboNum(enemyType);
            }
            isNoHp = true;

        }

    }
    /// <summary>
    /// Spawns a crit or normal damage number from the UI pool at 500 above the enemy and passes it
    /// this enemy and the amount.
    /// </summary>
    private void SetHurtNum(bool isCrit, int damage)
    {
        DataManager.Instance.UIPool.SetSpawn((isCrit) ? DataManager.Instance.critPrefab : DataManager.Instance.damagePrefab, transform.position + new Vector3(0, 500, 0), Quaternion.identity, null, true).GetComponent<Damage>().SetEnemyNum(this, damage);
    }
    /// <summary>
    /// Subclass hook: returning false ends the hit after damage numbers.
    /// </summary>
    protected virtual bool GetIsCanShowHurt(AttackParam attackParam)
    {
        return true;
    }

    /// <summary>
    /// Subclass hook run after damage numbers and before debuffs.
    /// </summary>
    protected virtual void HpReduceToSet(AttackParam attackParam)
    {
    }

    /// <summary>
    /// 添加buff增益
    /// </summary>
    /// <param name="attackParam"></param>
    protected virtual void setDebuff(AttackParam attackParam)
    {
        // Finds the configured effect for the hit's buff. Strength is numBase + skill level ×
        // numAddWithLevel, using the level of the player's current skill: base 5, +2 per level,
        // level 3 gives 11. Dead or HP-less enemies take no new buffs.
        AttackBuff _attackBuff = attackParam.attackbuff;
        isSetDizziness = false;
        if (_attackBuff == AttackBuff.None || isDead || isNoHp) {
            return;
        }


        int playerSkillLevel = (int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveSkills[Player.Instance.CurSkill].skillLevel;


        if (roleBaseType == RoleBaseType.Boss) {
            BuffEffects = DataManager.Instance.getDebuffEffects(BiontType.Boss);
        }
        else {
            BuffEffects = DataManager.Instance.getDebuffEffects(BiontType.NormalEnemy);
        }

        if (BuffEffects == null) {
            return;
        }

        // The first matching table entry builds a new debuff record; the break after it ignores
        // later matches.
        for (int i = 0; i < BuffEffects.Length; i++) {
            if (BuffEffects[i].attackBuff == _attackBuff) {
                enemyDebuff = new RoleBaseDebuff();
                enemyDebuff.ab = _attackBuff;
                enemyDebuff.DebuffTm = BuffEffects[i].debuffTm;
                debuffObj = BuffEffects[i].effect;

                switch (_attackBuff) {
                    case AttackBuff.AttackFire:
                        enemyDebuff.ReducingIntervalTm = BuffEffects[i].intervalTm;

                        enemyDebuff.ReducingValue = BuffEffects[i].numBase + playerSkillLevel * BuffEffects[i].numAddWithLevel;
                        break;
                    case AttackBuff.AttackTosic:
                        enemyDebuff.ReducingIntervalTm = BuffEffects[i].intervalTm;
                        enemyDebuff.ReducingValue = BuffEffects[i].numBase + playerSkillLevel * BuffEffects[i].numAddWithLevel;
                        break;
                    // Freezing shows the frozen mesh, cancels an active skill's effects, forces
                    // Idle, doubles drag and gravity and stops the animator until SetHideBuff
                    // undoes it.
                    case AttackBuff.AttackIce:
                        for (int j = 0; j < skinAbout.Length; j++) {
                            skinAbout[j].frozenSkinnes.gameObject.SetActive(true);
                        }
                        if (curStateType == StateType.Skill) {
                            CleanSkillEffect();
                        }
                        if (curStateType != StateType.Idle) {
                            ChangeStateOut(StateType.Idle);
                        }
                        drag = 2 * oriDrag;
                        gravity = 2 * oriGravity;
                        animator.speed = 0;
                        break;
                    case AttackBuff.AttackThunder:

                        enemyDebuff.ReducingValue = BuffEffects[i].numBase + playerSkillLevel * BuffEffects[i].numAddWithLevel;
                        break;
                    case AttackBuff.AttackSlowDown:
                        enemyDebuff.SlowDownSpeedValue = BuffEffects[i].numBase + playerSkillLevel * BuffEffects[i].numAddWithLevel;
                        break;
                    // Dizziness has no pooled effect object; it uses dizzinessEffect and the
                    // Dizziness state instead. isNormalDizzinessOver marks a normal expiry for
                    // SetHideBuff.
                    case AttackBuff.Dizziness:
                        debuffObj = null;
                        isSetDizziness = true;
                        isNormalDizzinessOver = true;
                        if (dizzinessEffect != null) {
                            dizzinessEffect.SetActive(true);
                        }
                        ChangeStateOut(StateType.Dizziness);
                        break;
                }
                // Starts the tick clock for fire and toxic damage.
                enemyDebuff.ReducingTm = Time.time;
                // Reapplying a buff keeps and reactivates the existing effect object; a first
                // application spawns a new one under SpawnParentTF.
                if (curEnemyDeBuff.ContainsKey(_attackBuff)) {
                    enemyDebuff.DebuffTFObj = curEnemyDeBuff[_attackBuff].DebuffTFObj;
                    if (enemyDebuff.DebuffTFObj != null && enemyDebuff.DebuffTFObj.gameObject.activeSelf == false) {
                        enemyDebuff.DebuffTFObj.gameObject.SetActive(true);
                    }
                    curEnemyDeBuff[_attackBuff] = enemyDebuff;
                }
                else {
                    if (debuffObj) {
                        enemyDebuff.DebuffTFObj = ResourcePool.Instance.Spawn(debuffObj, curTransform.position + characterControllerCenter + adjustBuffPos, Quaternion.identity, SpawnParentTF);
                    }
                    else {
                        enemyDebuff.DebuffTFObj = null;
                    }
                    curEnemyDeBuff.Add(_attackBuff, enemyDebuff);
                }
                break;
            }
        }
        // The iteration list is rebuilt whenever the dictionary changes.
        listDebuff.Clear();
        foreach (var item in curEnemyDeBuff.Keys) {
            listDebuff.Add(curEnemyDeBuff[item]);
        }
    }

    /// <summary>
    /// 检查当前debuff状态
    /// </summary>
    void SetCheckCurDebuff()
    {
        // Each frame, fire and toxic buffs tick damage, every buff's timer counts down, and
        // expired ones are removed through SetHideBuff.
        for (int i = 0; i < listDebuff.Count; i++) {
            switch (listDebuff[i].ab) {
                case AttackBuff.AttackFire:
                    SetFireBuff(listDebuff[i].ab);
                    break;
                case AttackBuff.AttackTosic:
                    SetSickBuff(listDebuff[i].ab);
                    break;
            }

            if (listDebuff[i].DebuffTm > 0) {
                listDebuff[i].DebuffTm -= Time.deltaTime;
            }
            else {
                SetHideBuff(listDebuff[i].ab);
            }
        }

        // A count mismatch means SetHideBuff removed an entry during the loop, so the list is
        // refreshed.
        if (listDebuff.Count != curEnemyDeBuff.Count) {
            listDebuff.Clear();
            foreach (var item in curEnemyDeBuff.Keys) {
                listDebuff.Add(curEnemyDeBuff[item]);
            }
        }
    }
    /// <summary>
    /// Hides the buff's effect and undoes its side effects before removing the entry.
    /// </summary>
    void SetHideBuff(AttackBuff ab)
    {
        if (curEnemyDeBuff[ab].DebuffTFObj != null) {

            curEnemyDeBuff[ab].DebuffTFObj.gameObject.SetActive(false);
        }
        switch (ab) {
            case AttackBuff.AttackIce:
                for (int i = 0; i < skinAbout.Length; i++) {
                    skinAbout[i].frozenSkinnes.gameObject.SetActive(false);
                }
                drag = oriDrag;
                gravity = oriGravity;
                animator.speed = 1;
                // An enemy that ran out of HP while frozen gets a NormalHurt hit on thaw so it can
                // play its hurt and death sequence.
                if (isNoHp) {
                    AttackParam attackParam = new AttackParam();
                    attackParam.SetHurtType(HurtType.NormalHurt);
                    ReceiveAttack(attackParam);
                }
                break;
            case AttackBuff.Dizziness:
                if (dizzinessEffect != null) {
                    dizzinessEffect.SetActive(false);
                }

                // Only a dizziness that ran its full time plays DizzinessOver; removals by
                // RemoveDizziness or adsorption clear the flag first.
                if (isNormalDizzinessOver) {
                    ChangeStateOut(StateType.DizzinessOver);
                }
                break;
        }
        curEnemyDeBuff.Remove(ab);
    }

    protected void RemoveBuff(AttackBuff ab)
    {
        // Ends a buff at once by zeroing its timer and running the debuff check now instead of
        // next frame.
        if (!curEnemyDeBuff.ContainsKey(ab)) {
            return;
        }
        curEnemyDeBuff[ab].DebuffTm = 0;
        SetCheckCurDebuff();
    }
    void SetFireBuff(AttackBuff ab)
    {
        // curHp is lowered here without SetRealHurt; once it drops below zero the buff ends and a
        // NormalHurt hit hands the death to ReceiveAttack.
        if (curHp < 0) {
            curEnemyDeBuff[ab].DebuffTm = 0;
            AttackParam attackParam = new AttackParam();
            attackParam.SetHurtType(HurtType.NormalHurt);
            ReceiveAttack(attackParam);
        }
        else {
            // One tick per interval: interval 1 s and value 11 take curHp from 100 to 89 one
            // second after the buff starts.
            if (Time.time >= curEnemyDeBuff[ab].ReducingTm + curEnemyDeBuff[ab].ReducingIntervalTm) {
                curHp -= curEnemyDeBuff[ab].ReducingValue;
                curEnemyDeBuff[AttackBuff.AttackFire].ReducingTm = Time.time;
            }
        }
    }
    void SetSickBuff(AttackBuff ab)
    {
        // Toxic counterpart of SetFireBuff with the same tick and death handling.
        if (curHp < 0) {
            curEnemyDeBuff[ab].DebuffTm = 0;

            AttackParam attackParam = new AttackParam();
            attackParam.SetHurtType(HurtType.NormalHurt);
            ReceiveAttack(attackParam);
        }
        else {
            if (Time.time >= curEnemyDeBuff[ab].ReducingTm + curEnemyDeBuff[ab].ReducingIntervalTm) {
                curHp -= curEnemyDeBuff[ab].ReducingValue;
                curEnemyDeBuff[ab].ReducingTm = Time.time;
            }
        }
    }
    /// <summary>
    /// 受击清楚技能效果
    /// </summary>
    void CleanSkillEffect()
    {
        // Puts back the normal materials and hides attached objects, undoing skill visuals when a
        // skill is cut short.
        for (int i = 0; i < skinAbout.Length; i++) {
            skinAbout[i].bodyskinnes.materials = skinAbout[i].normalMaterial;
        }
        HideAllObjInRole();
    }

    /// <summary>
    /// Records whether this hit bounces the enemy; subclasses may read or override it.
    /// </summary>
    protected virtual void SetBoundce(AttackParam attackParam)
    {
        isBoundced = attackParam.isbounded;
    }

    /// <summary>
    /// Flashes only for positive damage when not frozen and not blocking.
    /// </summary>
    protected virtual bool GetIsCanFlash(int hurtNum)
    {
        if (hurtNum > 0 && !curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce) && !isDefense) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 受击闪烁
    /// </summary>
    protected void Flash()
    {
        // Starts the hurt colour flash coroutine.
        StartCoroutine(HitFlash());

    }
    /// <summary>
    /// Tints with hurtColor for 0.18 s and then back to normalColor; overlapping hits start
    /// separate coroutines.
    /// </summary>
    IEnumerator HitFlash()
    {

        this.SetColor(DataManager.Instance.hurtColor);
        yield return new WaitForSeconds(0.18f);

        this.SetColor(DataManager.Instance.normalColor);
    }
    /// <summary>
    /// No HP bar or hurt animation while being adsorbed.
    /// </summary>
    protected virtual bool GetIsCanShowBloodAndAnimation()
    {
        if (isAdsorptionState) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Spawns an HP bar only if none is showing and the enemy is not Controlled; each hit refreshes
    /// the 2-second display time. The height is the head's local y plus up to 0.2 at random.
    /// </summary>
    protected virtual void ShowBlood()
    {
        if (myHp == null && DataManager.Instance.BiontHpObj && curStateType != StateType.Controlled) {
            float _distance = head.localPosition.y + UnityEngine.Random.Range(0f, 0.2f);
            showBloodtime = 2f;
            myHp = DataManager.Instance.UIPool.SetSpawn(DataManager.Instance.BiontHpObj.gameObject, curTransform.position + Vector3.up * _distance, Quaternion.identity, null, true).gameObject;

            myHp.GetComponent<BiontHp>().setFatherTF(this, _distance, 0.3f);
        }
      
    }
    /// <summary>
    /// While frozen, the hit only sets velocity from its force and reports that it handled the hit.
    /// </summary>
    bool IceHurt(AttackParam attackParam)
    {
        if (curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce)) {
            AddForce(attackParam.force);
            return true;
        }

        return false;
    }
    /// <summary>
    /// Elites and super elites keep attacking, casting or waking up through hits while alive; fatal
    /// percent-damage hits still interrupt them.
    /// </summary>
    protected virtual bool GetIsCanSetHurtAnimation(AttackParam attackParam)
    {
        if (isElite || isSuperElite) {
            if (isKilledByFatal) {
                return true;
            }
            else {
                if (curStateType == StateType.Attack || curStateType == StateType.Skill || curStateType == StateType.WakeUp) {
                    if (curHp > 0) {
                        return false;
                    }
                }
            }

        }
        return true;
    }
    /// <summary>
    /// Shows a miss tip and enters Defense.
    /// </summary>
    protected virtual void SetDefenseAnimation()
    {
        DataManager.Instance.UIPool.SetSpawn(DataManager.Instance.TipsPrefab, transform.position + new Vector3(0, 500, 0), Quaternion.identity, null, true).GetComponent<Miss>().SetInit(this, 1);
        ChangeStateOut(StateType.Defense);
    }

    /// <summary>
    /// Picks the hurt type for this hit. A NormalHurt or FlyHurt landing while already in Hurt and
    /// airborne or in FlyHurt becomes InFlyHurt, which keeps an air combo going.
    /// </summary>
    protected virtual void GetHurtAnimation(AttackParam attackParam)
    {


        CurHurtType = HurtType.None;
        if (attackParam.hurtType == HurtType.None) {
            return;
        }
        if (curStateType != StateType.Hurt) {
            CurHurtType = attackParam.hurtType;
        }
        else {
            if (CurHurtType == HurtType.FlyHurt || !this.isGround) {
                if (attackParam.hurtType == HurtType.FlyHurt || attackParam.hurtType == HurtType.NormalHurt) {
                    CurHurtType = HurtType.InFlyHurt;
                }
                else {
                    CurHurtType = attackParam.hurtType;
                }
            }
            else {
                CurHurtType = attackParam.hurtType;
            }
        }

    }

    /// <summary>
    /// A fly or rot hurt knocks the enemy out of dizziness without playing DizzinessOver.
    /// </summary>
    void RemoveDizziness()
    {
        if (curEnemyDeBuff.ContainsKey(AttackBuff.Dizziness)) {
            if (CurHurtType == HurtType.FlyHurt || CurHurtType == HurtType.RotHurt) {
                isNormalDizzinessOver = false;
                RemoveBuff(AttackBuff.Dizziness);
            }
        }
    }

    /// <summary>
    /// Applies the hit's knockback force and enters Hurt.
    /// </summary>
    protected virtual void SetHurtAnimation(AttackParam attackParam)
    {

        AddForce(attackParam.force);

        ChangeStateOut(StateType.Hurt);
    }

    /// <summary>
    /// Facing is encoded in the sign of the animator object's x scale; each call only flips when
    /// the sign is wrong.
    /// </summary>
    public void Mirror(bool isLeft)
    {
        if (isLeft) {
            if (animator.transform.localScale.x > 0) {
                animator.transform.localScale = new Vector3(-animator.transform.localScale.x, animator.transform.localScale.y, animator.transform.localScale.z);
            }
        }
        else {
            if (animator.transform.localScale.x < 0) {
                animator.transform.localScale = new Vector3(-animator.transform.localScale.x, animator.transform.localScale.y, animator.transform.localScale.z);
            }
        }
    }
    /// <summary>
    /// 将敌人镜像图取还默认 主要用于添加候选者的计算
    /// </summary>
    public void SetMirrorNormal()
    {
        // Restores positive x scale on the animator object.
        if (animator.transform.localScale.x < 0) {
            animator.transform.localScale = new Vector3(-animator.transform.localScale.x, animator.transform.localScale.y, animator.transform.localScale.z);
        }
    }
    #endregion

    #region AnimationCenter

    /// <summary>
    /// Single entry for animator state changes. Unknown states log an error, and dead enemies are
    /// ignored. Controlled can only be left through Hurt, and re-entering the same state is ignored
    /// except for Hurt and Attack. Leaving Attack, Skill, MoveToSpring or ToFormation runs
    /// bookkeeping before the new state's animator parameters and StateI are written.
    /// </summary>
    public void ChangeState(StateType stateType)
    {
        if (!CheckIsHaveState(stateType)) {
            Debug.LogError(string.Format("重要！！！！{0}的动画状态机不含有{1}状态,请找程序！！！", curTransform.name, stateType));
            return;
        }
        if (isDead) {
            return;
        }
        if (curStateType == StateType.Controlled && stateType != StateType.Hurt) {
            return;
        }
        if (curStateType == stateType && stateType != StateType.Hurt && stateType != StateType.Attack) {
            return;
        }
        // Leaving Attack for another state picks the next attack and restarts its cooldown;
        // chained attacks keep the current choice.
        if (curStateType == StateType.Attack) {
            if (stateType != StateType.Attack) {
                ChoseNextAttack();
            }
        }
        else if (curStateType == StateType.Skill) {
            isOverPreSkill = false;
            ChoseNextSkill();
        }
        else if (curStateType == StateType.MoveToSpring) {
            targetBoard = null;
            targetPath = null;
        }
        else if (curStateType == StateType.ToFormation && stateType != StateType.IdleBottom && stateType != StateType.ClimbStart) {

            // Leaving ToFormation, except into IdleBottom or ClimbStart, tells the formation
            // manager this enemy has finished moving.
            RemoteEnemyManager.mInstance.OverToFormation(this);
        }

        // A state change ends any animator interrupt so the new state plays.
        if (isStopAnimator) {
            SetInterrupt(-1, false);
        }
        switch (stateType) {
            case StateType.Come:
                animator.Play("Come", -1, 0);
                break;
            case StateType.Controlled:
                animator.SetInteger("ControlledI", catchedType);
                break;
            case StateType.Dead:
                // A frozen death with a frozenDeadEffect shatters: the ice is removed, the effect
                // spawns, and non-boss enemies disappear at once while bosses still pick a death
                // animation.
                if (curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce)) {
                    if (frozenDeadEffect) {
                        RemoveBuff(AttackBuff.AttackIce);
                        ResourcePool.Instance.Spawn(frozenDeadEffect, curTransform.position, curTransform.rotation);
                        if (roleBaseType != RoleBaseType.Boss) {
                            gameObject.SetActive(false);
                        }
                        else {
                            curDeadI = GetDeadI();
                            animator.SetInteger("DeadI", curDeadI);
                        }
                    }
                }
                else {
                    curDeadI = GetDeadI();
                    animator.SetInteger("DeadI", curDeadI);
                }
                if (LevelManger.Instance) {
                    LevelManger.Instance.RemoveEnemyInList(this);
                }
                // A boss's death makes the level kill all remaining enemies.
                if (roleBaseType == RoleBaseType.Boss) {
                    LevelManger.Instance.BossKillAllEnemy();
                }
                break;
            case StateType.Hurt:
                // Maps hurt type to clip index: Normal 0, InFly 1, Fly and FatalCatched 2, Rot 3,
                // SkillCatched 4. A type not listed keeps the previous index.
                switch (CurHurtType) {
                    case HurtType.NormalHurt:
                        curHurtI = 0;
                        break;
                    case HurtType.FlyHurt:
                        curHurtI = 2;
                        break;
                    case HurtType.InFlyHurt:
                        curHurtI = 1;
                        break;
                    case HurtType.RotHurt:
                        curHurtI = 3;
                        break;
                    case HurtType.SkillCatchedHurt:
                        curHurtI = 4;
                        break;
                    case HurtType.FatalCatchedHurt:
                        curHurtI = 2;
                        break;
                }
                animator.SetInteger("HurtI", curHurtI);
                // Playing from time 0 restarts the hurt clip on every repeated hit.
                animator.Play("Hurt" + curHurtI, -1, 0);

                break;
            case StateType.HurtBottom:
                animator.Play("HurtBottom", -1, 0);
                break;
            case StateType.Attack:
                animator.SetInteger("AttackI", CurAttack);
                animator.Play("Attack" + CurAttack, -1, 0);
                break;
            case StateType.Skill:
                animator.SetInteger("SkillI", CurSkill);
                break;
            case StateType.DefenseState:
                if (!isDefenseState) {
                    curDefenseI = 0;
                }
                else {
                    curDefenseI = 1;
                }
                animator.SetInteger("DefenseI", curDefenseI);
                break;
            case StateType.ComeIdle:
                animator.SetInteger("ComeIdleI", (int)curIdleType);
                break;
            case StateType.SwallowHurt:
                swallowHurtI = UnityEngine.Random.Range(0, 2);
                animator.SetInteger("SwallowHurtI", swallowHurtI);
                break;
            case StateType.QteNormalB:
                qteBI = UnityEngine.Random.Range(0, 3);
                animator.SetInteger("qteBI", qteBI);
                break;

        }
        // Logs the transition with HP and grounded state in the Windows editor only, unless the
        // log is turned off.
        if (Application.platform == RuntimePlatform.WindowsEditor && !InitSet.instance.hideEnemyLog)
            Debug.Log(string.Format("{0}->{1}->{2}\n->({3})->{4}", curStateType, stateType, curTransform.name, curHp, isGround));
        curStateType = stateType;
        animator.SetInteger("StateI", (int)stateType);
    }

    /// <summary>
    /// Wrapper kept for callers; identical to ChangeState.
    /// </summary>
    public void ChangeStateOut(StateType stateType)
    {
        ChangeState(stateType);
    }
    /// <summary>
    /// Linear search of the animator's allowed states.
    /// </summary>
    bool CheckIsHaveState(StateType stateType)
    {
        return allTypes.Contains(stateType);
    }

    int GetDeadI()
    {
        int _deadI = 0;
        // Fast deaths use the fly death: curSpeedZ -12 with flyDeadI 2 gives index 2. Otherwise a
        // random entry of normalDeadIs is used.
        if (Mathf.Abs(curSpeedZ) >= 10 && flyDeadI >= 0) {
            _deadI = flyDeadI;
        }
        else {
            _deadI = normalDeadIs[UnityEngine.Random.Range(0, normalDeadIs.Length)];
        }
        return _deadI;
    }
    #endregion
    #region Move

    /// <summary>
    /// Chooses what to do after an action, by priority: leaving the come idle, returning to the
    /// track, attacking when cooldowns are ignored, escaping, fear, and otherwise a backRate roll
    /// between Back and Move.
    /// </summary>
    public virtual void SetBack()
    {
        if (isComeIdle) {
            isComeIdle = false;
            ChangeStateOut(StateType.MoveToTrack);
        }
        else if (isMoveToTrack) {
            ChangeStateOut(StateType.MoveToTrack);
        }
        else if (isIgnoreCd) {
            ChangeStateOut(StateType.MoveToAttack);
        }
        else if (isEscape) {
            ChangeStateOut(StateType.Escape);
        }
        else if (isFear) {
            ChangeStateOut(StateType.Fear);
        }
        else {
            if (UnityEngine.Random.Range(0f, 1f) <= backRate) {
                backTime = backStateTime;
                ChangeStateOut(StateType.Back);
            }
            else {
                ChangeStateOut(StateType.Move);
            }
        }
    }
    public override float GetDamage(float AttackArgument, float Value, bool isCritical)
    {
        // AttackBase 50, argument 1.5, value 10 and attackAdd 2 give (75 + 10) × 2 = 170.
        float _damage = AttackBase * AttackArgument + Value;
        _damage *= attackAdd;
        return _damage;
    }

    #endregion
    /// <summary>
    /// 敌人使用平A
    /// </summary>
    public virtual bool SetAttack()
    {
        // Attacks only within attackRadius, off cooldown, with the target less than 90° from
        // facing, and, when gravity is on, on the same board.
        if (Mathf.Abs(DistanceToPlayer) < attackRadius && AttackCDjudge() && Vector3.Angle(target.curTransform.position - curTransform.position, curTransform.forward) < 90) {
            if (isGravity && !IsOnSameBoard(target.curGroundBoard)) {
                return false;
            }
            ChangeState(StateType.Attack);
            return true;
        }
        return false;
    }

    /// <summary>
    /// If either board is unknown, the two count as the same board.
    /// </summary>
    public bool IsOnSameBoard(GroundBoard board)
    {
        if (curGroundBoard == null || board == null) {
            return true;
        }
        return curGroundBoard.index == board.index;
    }
    /// <summary>
    /// 一些小怪使用技能
    /// </summary>
    public virtual bool SetSkill()
    {
        // Same checks as SetAttack but for skills; enemies ignoring cooldown never cast skills.
        if (Mathf.Abs(DistanceToPlayer) < skillRadius && SkillCDjudge() && Vector3.Angle(target.curTransform.position - curTransform.position, curTransform.forward) < 90) {
            if (isGravity && !IsOnSameBoard(target.curGroundBoard)) {
                return false;
            }
            if (isIgnoreCd) {
                return false;
            }
            ChangeState(StateType.Skill);
            return true;
        }
        return false;
    }
    #region 生成

    //攻击倍率参数

    public virtual void SpawnInit(EnemyClass enemyClass)
    {
        // Level and buff level come from the current chapter difficulty. The scale is reset before
        // a super elite rescales it, and a config isElite flag makes a super elite here, not
        // isElite.
        level = enemyClass.enemyLevel[DataManager.Instance.curChapterDiff];
        buffLevel = enemyClass.enemyBuffLevel[DataManager.Instance.curChapterDiff];
        enemyComeAnimation = enemyClass.enemyCome;
        curIdleType = enemyClass.idleType;
        this.curTransform.localScale = oriScale;
        if (enemyClass.isElite) {
            isSuperElite = true;
        }
        if (enemyClass.isKeyEnemy) {
            LevelManger.Instance.keyEnemy = this;
        }
        targetPos = enemyClass.targetPoint;
        // Config is read before the super elite HP multiplier so the multiplier applies to the
        // config value.
        ReadConfigData();


        attackAdd = 1;
        if (isSuperElite) {
            curTransform.localScale = enemyClass.eliteScale;
            // HP 400 with hpAdd 3 becomes 1200; curHp is set from HP just below, so the enemy
            // starts at full health.
            HP *= enemyClass.hpAdd;
            attackAdd = enemyClass.attackAdd;
        }
        // From here on Update runs its full logic.
        isReadConfig = true;

        curHp = this.HP;
        if (LevelManger.Instance.spaceShip != null) {
            spaceShip = LevelManger.Instance.spaceShip;
            SetTarget(spaceShip);
        }
        // Picks one of the first three lanes; YangQ enemies and Provoke entrances always take lane
        // 0.
        trackX = LevelManger.Instance.layerXs[UnityEngine.Random.Range(0, 3)];
        if (enemyType == EnemyType.YangQ || enemyComeAnimation == EnemyComeAnimation.Provoke) {
            trackX = LevelManger.Instance.layerXs[0];
        }
        // FlyShoot enemies get no entrance state here.
        if(roleBaseType != RoleBaseType.FlyShoot)
        {
            SetComeAnimation();
        }

        if (isSuperElite) {
            EliteEffect.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// On track when within 0.05 of trackX along x.
    /// </summary>
    public bool GetIsOnTrack()
    {
        return Mathf.Abs(curTransform.position.x - trackX) <= 0.05f;
    }
    #endregion
    #region Rotation
    /// <summary>
    /// Faces along z towards the target, ignoring x and y.
    /// </summary>
    public void LookTarget()
    {
        Rotate(new Vector3(0, 0, target.curTransform.position.z - curTransform.position.z));


    }

    public void SetRotationToTarget()
    {
        // Inside 2 units the enemy keeps its facing, which avoids flipping back and forth while
        // overlapping the target.
        if (Mathf.Abs(DistanceToPlayer) <= 2) {
            return;
        }
        // Positive distance means the target has smaller z, so the enemy turns to face -z;
        // otherwise it turns to +z.
        if (DistanceToPlayer > 0) {
            if (IsLookRight) {

                Rotate(Vector3.back);
            }
        }
        else {
            if (!IsLookRight) {
                Rotate(Vector3.forward);
            }
        }
    }
    #endregion


    /// <summary>
    /// Counts entries whose prefab carries an Enemy of this enemyType.
    /// </summary>
    protected int GetEnemyCount(EnemyClass[] enemyClass)
    {
        int curCount = 0;
        for (int i = 0; i < enemyClass.Length; i++) {
            if (enemyClass[i].Obj.GetComponent<Enemy>() != null && enemyClass[i].Obj.GetComponent<Enemy>().enemyType == enemyType) {
                curCount += 1;
            }
        }
        return curCount;
    }

    public bool CheckProvocative()
    {
        // The cooldown is used up whether or not the roll succeeds. Super elites make the level
        // provoke the other enemies instead of provoking themselves.
        if (curProvocativeTime <= 0) {
            curProvocativeTime = provocativeCD;
            if (UnityEngine.Random.Range(0f, 1f) < provocativeRate) {
                if (isSuperElite) {
                    LevelManger.Instance.SetEnemyProvocative();
                }
                else {
                    ChangeState(StateType.Provocative);
                }
                return true;
            }
        }
        return false;
    }

    public bool ProvocativeAfterSkill()
    {
        // Rolled after a skill with no cooldown; otherwise the same as CheckProvocative.
        if (UnityEngine.Random.Range(0f, 1f) < provocativeRateAfterSkill) {
            if (isSuperElite) {
                LevelManger.Instance.SetEnemyProvocative();
            }
            else {
                ChangeState(StateType.Provocative);
            }

            return true;
        }
        return false;
    }


    /// <summary>
    /// Starts or ends adsorption without the effect.
    /// </summary>
    public void SetAdsorption(bool isStart, Transform target)
    {
        SetAdsorption(isStart, target, false);
    }

    /// <summary>
    /// Starting ends any dizziness quietly and enters Adsorption, also clearing skill visuals when
    /// the effect shows. Ending without the effect sends a NormalHurt hit so the enemy leaves
    /// Adsorption through Hurt.
    /// </summary>
    public void SetAdsorption(bool isStart, Transform target, bool isShowEffect)
    {
        isAdsorptionState = isStart;
        isShowAdsorptionEffect = isShowEffect;
        adsorptionTF = target;
        if (isAdsorptionState) {
            isNormalDizzinessOver = false;
            RemoveBuff(AttackBuff.Dizziness);
            ChangeStateOut(StateType.Adsorption);
            if (isShowAdsorptionEffect && curStateType == StateType.Skill) {
                CleanSkillEffect();
            }
        }
        else {
            if (!isShowAdsorptionEffect) {
                AttackParam attackParam = new AttackParam();
                attackParam.SetHurtType(HurtType.NormalHurt);
                ReceiveAttack(attackParam);
            }

        }
    }

    /// <summary>
    /// Physics-driven pull: gravity and the controller are off while pulled.
    /// </summary>
    public void SetTriggerAdsorption(bool isStart, Vector3 force)
    {
        isAdsorptionState = isStart;
        if (isAdsorptionState) {
            isGravity = false;
            isNormalDizzinessOver = false;
            RemoveBuff(AttackBuff.Dizziness);
            SetCharacterController(false);
            ChangeStateOut(StateType.Adsorption);
        }
        else {
            isGravity = true;
            SetCharacterController(true);
            // On release the enemy returns under parentTF keeping its world position, snaps to the
            // target's x, faces the target along z and takes an InFlyHurt hit carrying the release
            // force.
            this.transform.SetParent(parentTF, true);

            Vector3 pos = curTransform.position;
            pos.x = target.curTransform.position.x;
            curTransform.position = pos;

            Vector3 rot = target.curTransform.position - curTransform.position;
            rot.x = 0f;
            rot.y = 0f;
            Rotate(rot);

            AttackParam attackParam = new AttackParam();
            attackParam.SetForce(force);
            attackParam.SetHurtType(HurtType.InFlyHurt);

            ReceiveAttack(attackParam);

        }
    }

    /// <summary>
    /// Subclasses that can receive commands override this.
    /// </summary>
    public virtual bool GetIsCanBeCommand()
    {
        return false;
    }
    /// <summary>
    /// Adsorption needs a born, living, non-guiding enemy on the player's board; a super elite in a
    /// skill cannot be pulled.
    /// </summary>
    public virtual bool GetIsCanBeAdsorption()
    {
        if (!isBorned) {
            return false;
        }
        if (curHp <= 0) {
            return false;
        }
        if (!IsOnSameBoard(target.curGroundBoard)) {
            return false;
        }
        if (isGuiding) {
            return false;
        }
        if (isSuperElite && isSuperElite && curStateType == StateType.Skill) {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Grabbing adds two more conditions to the adsorption ones: not frozen and standing on its
    /// track.
    /// </summary>
    public virtual bool GetIsCanBeGrab()
    {
        if (!isBorned) {
            return false;
        }
        if (curHp <= 0) {
            return false;
        }
        if (!IsOnSameBoard(target.curGroundBoard)) {
            return false;
        }
        if (isGuiding) {
            return false;
        }
        if (curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce)) {
            return false;
        }
        if (!isOnTrack) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 抓取小怪时的控制方法
    /// </summary>
    public void SetQte(bool isStart)
    {
        // Starting saves the pose for QteMove and enters QteNormalA. Ending enters QteNormalC and
        // releases the position pin. Either way the QTE animation speed resets to 1.
        if (isStart) {

            pointBeforeQte = this.curTransform.position;
            rotationBeforeQte = this.curTransform.rotation;
            ChangeStateOut(StateType.QteNormalA);
            isInQteA = true;

        }
        else {

            isQteOver = true;
            isBeAttakInQte = false;
            ChangeStateOut(StateType.QteNormalC);

        }
        specialStateSpeed = 1;
    }
    /// <summary>
    /// Subclass hooks for QTE and boss positioning.
    /// </summary>
    public virtual void SetQteOver()
    {

    }
    public virtual void SetBossPos()
    {

    }
    /// <summary>
    /// 修改Qte动画播放速度
    /// </summary>
    /// <param name="speed"></param>
    /// <param name="isAdd">增加的是速度还是设置速度</param>
    public void SetAnimatorSpeedAdd(float speed, bool isAdd)
    {
        // The speed never drops below 1: 1.5 with -1 added gives 0.5, which is raised to 1.
        if (isAdd) {
            specialStateSpeed += speed;
        }
        else {
            specialStateSpeed = speed;
        }
        if (specialStateSpeed < 1) {
            specialStateSpeed = 1;
        }
    }

    /// <summary>
    /// Can be corrected only while born, in Move with MoveMode Stop, and not a QiJieLa.
    /// </summary>
    public virtual bool GetIsCanBeCorrect()
    {

        return isBorned && curStateType == StateType.Move && moveMode == MoveMode.Stop && enemyType != EnemyType.QiJieLa;
    }

    /// <summary>
    /// Confirms the animator is actually playing the clip for the logical state; the SkillPre clip
    /// counts until isOverPreSkill is set.
    /// </summary>
    public override bool isNameWithCurStateStype()
    {
        if (curStateType == StateType.Attack && animaInfo.IsName("Attack" + CurAttack)) {
            return true;
        }
        else if (curStateType == StateType.Skill && animaInfo.IsName("Skill" + CurSkill)) {
            return true;
        }
        else if (curStateType == StateType.Skill && animaInfo.IsName("SkillPre" + CurSkill) && !isOverPreSkill) {
            return true;
        }
        else if (curStateType == StateType.Hurt && animaInfo.IsName("Hurt" + curHurtI)) {
            return true;
        }
        else if (curStateType == StateType.HurtBottom && animaInfo.IsName("HurtBottom")) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Null objects are ignored.
    /// </summary>
    public override void SetObjInRole(GameObject objInRoles)
    {
        if (objInRoles == null) {
            return;
        }
        objInRoleList.Add(objInRoles);
    }

    /// <summary>
    /// 隐藏角色依附的物体
    /// </summary>
    public void HideAllObjInRole()
    {
        // Each pass leaves i at 0 and removes the first element, so the loop works through the
        // list from the front until it is empty.
        for (int i = 0; i < objInRoleList.Count; i--, i++) {
            if (objInRoleList[i].gameObject.activeSelf) {
                objInRoleList[i].gameObject.SetActive(false);
            }
            objInRoleList.RemoveAt(i);

        }
        objInRoleList.Clear();
    }

    /// <summary>
    /// 怪物在qteA过程中的移动或瞬移
    /// </summary>
    /// <param name="isMoveToSky"></param>
    public override void QteMove(bool isMoveToSky)
    {

        // Going up pins the enemy at an offset in the target's local space, faces -z and enters
        // Adsorption. Coming down puts it back at its pre-QTE position raised by qteDownHeight,
        // restores its rotation and clears the saved pose.
        if (isMoveToSky) {

            isGravity = false;
            isBeAttakInQte = true;
            qtePos = target.curTransform.TransformPoint(qtePosWithPlayer);
            curTransform.position = qtePos;
            Rotate(Vector3.back);
            isInQteA = false;
            ChangeStateOut(StateType.Adsorption);
            Debug.Log("BOSS位置：" + curTransform.position);
        }
        else {

            curTransform.position = this.pointBeforeQte + new Vector3(0f, qteDownHeight, 0f);

            Rotate(this.rotationBeforeQte);
            pointBeforeQte = Vector3.zero;
            rotationBeforeQte = Quaternion.identity;
            if (qteCamera) {
                qteCamera.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Enters QteNormalB unless already in it, so its random clip is not picked again.
    /// </summary>
    public void SetQteB()
    {
        if (this.curStateType != StateType.QteNormalB) {
            ChangeStateOut(StateType.QteNormalB);
        }
    }

    /// <summary>
    /// When the player dies, born, active, living enemies other than SmallSpider switch to Provoke.
    /// </summary>
    public virtual void SetProvokeWhenDead(bool isDead)
    {
        isPlayerDead = isDead;
        if (isPlayerDead && curStateType != StateType.Provoke) {
            if (enemyType != EnemyType.SmallSpider && isBorned && !isComeIdle && !isNoHp) {
                ChangeStateOut(StateType.Provoke);
            }
        }
    }

    /// <summary>
    /// When the player is bitten, the same enemies move away with GoAway unless they are the biter.
    /// </summary>
    public virtual void SetAwayWhenBite(bool isBite)
    {
        isPlayerBite = isBite;
        if (isPlayerBite && curStateType != StateType.Bite && curStateType != StateType.GoAway) {
            if (enemyType != EnemyType.SmallSpider && isBorned && !isComeIdle && !isNoHp) {
                ChangeStateOut(StateType.GoAway);
            }
        }
    }

    /// <summary>
    /// Bosses and super elites ignore fear; others must be born, active and alive.
    /// </summary>
    public virtual void SetEnemyFear()
    {

        if (curStateType != StateType.Fear && roleBaseType != RoleBaseType.Boss && !isSuperElite) {
            if (isBorned && !isComeIdle && !isNoHp) {
                ChangeStateOut(StateType.Fear);
            }
        }
    }

    /// <summary>
    /// 除开BUGS,其它怪都要挑逗
    /// </summary>
    public virtual void SetEnemyProvocative()
    {

        // Only plain NormalEnemy roles that are born, active, not afraid or escaping, not elite
        // and alive react.
        if (curStateType != StateType.Provocative && isBorned && !isComeIdle && !isFear && !isEscape && roleBaseType == RoleBaseType.NormalEnemy && !isElite && !isSuperElite && !isNoHp) {
            ChangeStateOut(StateType.Provocative);
        }
    }

    #region CameraShow

    /// <summary>
    /// Swaps the player's QTE camera for this enemy's.
    /// </summary>
    public void SetCamera()
    {
        if (qteCamera) {
            qteCamera.gameObject.SetActive(true);
        }
        Player.Instance.qteCamera.gameObject.SetActive(false);
    }

    public void SetHurtAC()
    {
        if (hurtAC) {
            SoundManager.self.SetEffectAC(hurtAC);
        }
    }

    /// <summary>
    /// Prevents the move sound from overlapping itself; CheckMoveAudio counts the clip length down
    /// to release the lock.
    /// </summary>
    public void playMoveAudio()
    {
        if (isPlaying || moveAC == null) {
            return;
        }
        SoundManager.self.SetEffectAC(moveAC);
        isPlaying = true;
        moveAudioLength = moveAC.length;
    }

    /// <summary>
    /// Must be called each frame while moving for the lock to expire.
    /// </summary>
    public void CheckMoveAudio()
    {
        if (isPlaying) {
            if (moveAudioLength <= 0) {
                isPlaying = false;
                moveAudioLength = 0;
            }
            else {
                moveAudioLength -= Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Maps the spawn entrance to the first state; Provoke walks to the track like Attack but sets
    /// isNeedProvoke.
    /// </summary>
    protected virtual void SetComeAnimation()
    {
        
        switch (enemyComeAnimation) {
            case EnemyComeAnimation.DefaultIdle:
                ChangeStateOut(StateType.ComeIdle);
                break;
            case EnemyComeAnimation.Attack:
                ChangeStateOut(StateType.MoveToTrack);
                break;
            case EnemyComeAnimation.ComeAnimation:
                ChangeStateOut(StateType.Come);
                break;
            case EnemyComeAnimation.Provoke:
                isNeedProvoke = true;
                ChangeStateOut(StateType.MoveToTrack);
                break;
        }

    }
    #endregion

    /// <summary>
    /// Stores the curve for subclasses driving the Controlled state.
    /// </summary>
    public void SetControlledCurve(AnimationCurve _curve)
    {
        controledCurve = _curve;
    }
    /// <summary>
    /// Turns off active in-body effects when the enemy is disabled.
    /// </summary>
    void HideEffectsInBody()
    {
        for (int i = 0; i < effectInBody.Length; i++) {
            if (effectInBody[i].gameObject.activeSelf) {
                effectInBody[i].gameObject.SetActive(false);
            }
        }
    }

    void OutOfSearch()
    {
        // When the player is far and a spaceShip exists, a 2-second timer starts; UpdateCD
        // switches the target only if the enemy is still far when it ends.
        if (Mathf.Abs(distanceToPlayer) < maxSearchTargetDistance) {
          
            return;
        }
        if (isPreSetTarget) {
            return;
        }
        if (target.GetComponent<Player>() != null && spaceShip != null) {
            setTargetTm = Time.time + 2f;
            isPreSetTarget = true;
        }

    }

    /// <summary>
    /// Checks room between the enemy and the door in the kick direction: z 10, left door at 2 and
    /// distance 5 give 8 &gt; 5, so it can be kicked.
    /// </summary>
    public bool JudgeIsCanBeKicked(bool isLeft, float distance)
    {
        bool isCan = false;
        if (isLeft) {
            if (this.curTransform.position.z - doorTFs[0].position.z > distance) {
                isCan = true;
            }
        }
        else {
            if (doorTFs[1].position.z - this.curTransform.position.z > distance) {
                isCan = true;
            }
        }
        return isCan;
    }

    /// <summary>
    /// Only super elites use the block collider; for others it stays off.
    /// </summary>
    public virtual void SetBlock(bool isBlock)
    {
        if (blockCollider == null) {
            return;
        }
        if (isSuperElite) {
            blockCollider.SetActive(isBlock);
        }
        else {
            blockCollider.SetActive(false);
        }
    }


    /// <summary>
    /// Casts from 8 above down for 20, so ground up to 12 below pos is found; on a miss pos is
    /// returned unchanged.
    /// </summary>
    public Vector3 GetPoint(Vector3 pos)
    {

        RaycastHit hitDown;
        if (Physics.Raycast(pos + Vector3.up * 8f, Vector3.down, out hitDown, 20f, ConstData.GroundLayerMask)) {
            return hitDown.point;
        }
        return pos;
    }

    /// <summary>
    /// Enters MoveToSpring when a spring path towards the given board exists.
    /// </summary>
    public bool SetFindSpring(GroundBoard board)
    {

        FindNextBoard(board);

        if (targetPath != null) {
            ChangeState(StateType.MoveToSpring);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Steps one board at a time: going to a higher index uses the next board's left spring path,
    /// going lower the previous board's right one. IsOnSameBoard returns first when either board is
    /// null.
    /// </summary>
    public void FindNextBoard(GroundBoard board)
    {
        if (IsOnSameBoard(board)) {
            return;
        }
        if (board.index > curGroundBoard.index) {
            targetBoard = LevelManger.Instance.groundBoards[curGroundBoard.index + 1];
            targetPath = targetBoard.springPathLeft;
        }
        else {
            targetBoard = LevelManger.Instance.groundBoards[curGroundBoard.index - 1];
            targetPath = targetBoard.springPathRight;
        }
    }
    /// <summary>
    /// 被黑洞吸时设置吸力
    /// </summary>
    /// <param name="attract">true=吸引</param>
    public void SetAttract(BlackHole blackHole, bool attract, float holeR, float attractR)
    {

        // Acts only when attraction changes, and a start is dropped when the enemy can't be
        // adsorbed. Pulled enemies face along z away from the hole, tilted 30° about x, and go to
        // Holdout. On release, dead ones fall and get a hurt hit, and living ones return to the
        // track.
        if (isAttract ^ attract && !(attract && !GetIsCanBeAdsorption())) {
            isAttract = attract;
            if (isAttract) {
                this.blackHole = blackHole;
                holeRadius = holeR;
                attractRadius = attractR;               
                Rotate(Quaternion.LookRotation(new Vector3(0,0, curTransform.position.z - this.blackHole.transform.position.z)) * Quaternion.Euler(30,0,0));
                ChangeStateOut(StateType.Holdout);
               
            }
            else {
                if (curHp <= 0) {
                    isGround = false;
                    AttackParam attackParam = new AttackParam();
                    attackParam.SetHurtType(HurtType.NormalHurt);
                    ReceiveAttack(attackParam);
                } else {
                    ChangeStateOut(StateType.MoveToTrack);
                }

            }
        }


    }

    public override void SetInterrupt(float interruptTm, bool isStart)
    {
        // Repeating the current mode does nothing. Pausing disables the animator until Time.time +
        // interruptTm, when UpdateCD ends it; ending ignores the time argument.
        if (isStopAnimator == isStart) {
            return;
        }
        isStopAnimator = isStart;
        if (isStopAnimator) {
            endInterruptTm = Time.time + interruptTm;
            animator.enabled = false;
        }
        else {
            animator.enabled = true;
        }
    }
    /// <summary>
    /// 更改该角色蒙皮颜色
    /// </summary>
    public override void SetColor(Color color)
    {
        // Writes the tint to shared materials, so every renderer sharing them changes too.
        for (int i = 0; i < skinAbout.Length; i++) {

            for (int j = 0; j < skinAbout[i].bodyskinnes.sharedMaterials.Length; j++) {
                skinAbout[i].bodyskinnes.sharedMaterials[j].SetColor("_TintColor", color);
            }
        }
    }

    /// <summary>
    /// Disabling the controller also stops Down, DoMove and ForceMove from moving the enemy.
    /// </summary>
    public void SetCharacterController(bool isEnable)
    {
        moveControl.enabled = isEnable;
    }

    /// <summary>
    /// Rotates to look along the given direction with world up.
    /// </summary>
    public void Rotate(Vector3 forward)
    {
        Rotate(Quaternion.LookRotation(forward));
    }

    public void Rotate(Quaternion quaternion)
    {

        curTransform.rotation = quaternion;
    }

    /// <summary>
    /// Spawns the death effects, a fatal-kill pickup and dropAmount coins at animatorTF, then
    /// disables the object so OnDisable cleans up.
    /// </summary>
    public virtual void SetDeadEffect()
    {
        isDead = true;
        if (deadEffect && animatorTF) {
            ResourcePool.Instance.Spawn(deadEffect, animatorTF.position, Quaternion.identity);
        }
        if (isKilledByFatal && DataManager.Instance.xueHun) {
            ResourcePool.Instance.Spawn(DataManager.Instance.xueHun, animatorTF.position, Quaternion.identity).GetComponent<ItemoMoveFly>().Explode();
        }
        for (int i = 0; i < dropAmount; i++) {
            ResourcePool.Instance.Spawn(DataManager.Instance.CoinObj, animatorTF.position, Quaternion.identity).GetComponent<Coin>().CoinExplode();
        }

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Kickable only while born, alive, not in the come idle and not guiding.
    /// </summary>
    public bool GetIsCanBeKicked()
    {
        return isBorned && !isNoHp && !isComeIdle && !isGuiding;
    }

    /// <summary>
    /// 设置BOSS来临相机
    /// </summary>
    public void SetBossComeCamera()
    {

        // Shows the boss entrance camera and hides the game UI while it plays.
        if (comeCamera) {
            comeCamera.SetActive(true);
            Singleton<UIManager>.mInstance.panelGame.HideAllUI(true);
        }
    }

    /// <summary>
    /// Keeps the super elite marker 0.03 above the ground under the body; with no ground within 5
    /// it is parked 300 below so it is out of view.
    /// </summary>
    public void SetEliteEffect()
    {
        if (!isSuperElite || EliteEffect == null) {
            return;
        }
        if (Physics.Raycast(this.curTransform.position + characterControllerCenter, -Vector3.up, out EffectHit, 5f, ConstData.GroundLayerMask)) {
            EliteEffect.position = EffectHit.point + Vector3.up * 0.03f;
        }
        else {
            EliteEffect.position = this.curTransform.position + characterControllerCenter - Vector3.up * 300;
        }
    }


}
