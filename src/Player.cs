/*
 * Runs the player hero: each frame Update reads the animator state, moves the CharacterController
 * along the z axis with its own gravity integration, and re-tests the ground with raycasts. It
 * then takes one of two branches: the FlyShoot branch for vehicle riding, or the normal branch
 * that runs keyboard input, timers, debuff ticks, QTE, bind, interrupt and special-state
 * countdowns. Within this class stateType is assigned only inside the two SetAnimation overloads,
 * after CheckCanChageState approves the change, so that field decides which inputs are honoured
 * and which clip plays. Hits enter through ReceiveAttack, which passes them through an
 * invulnerability check, a dodge roll and the pet shield before they become HP loss, a special
 * state (ice, stun, bind, bitten, attract) or a hurt reaction scaled by knock-back. SetInit and
 * ReadData build the stats from config tables and save data, and the static Instance is the shared
 * handle used by this class and by others.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using DG.Tweening;
using GMGSDK;
using System.Globalization;

/// <summary>
/// Members used here but not declared in this class, such as curHp, HP, gravity, isGravity,
/// animator, skills, attacks, CurAttack and curTransform, are inherited from RoleBase.
/// </summary>
public class Player : RoleBase
{
    /// <summary>
    /// Chooses which of roleType or petType the Inspector shows; when true, SetInit and
    /// SetShowSword leave the sword objects alone.
    /// </summary>
    public bool BeSpecialPlayerOnPet;
    /// <summary>
    /// Its enum value is the config row index (roleAiID) for moveSpeed and killRate when not in pet
    /// mode.
    /// </summary>
    [VisibilityWithBool("BeSpecialPlayerOnPet", false)] public RolesId roleType;
    /// <summary>
    /// Its enum value is used as the petConfigData row in pet mode.
    /// </summary>
    [VisibilityWithBool("BeSpecialPlayerOnPet", true)] public PetType petType;
    /// <summary>
    /// Taken from the appointed role properties or the current save slot, and replaced by the
    /// current pet index in pet mode when no role is appointed.
    /// </summary>
    private int RoleID;
    private int roleStageI;
    /// <summary>
    /// Set in ReadData from petType in pet mode or from roleType otherwise.
    /// </summary>
    private int roleAiID;//读表ID
    private int weaponID;
    /// <summary>
    /// Computed in SetWeaponDataAdd as curPlayerI times the weapon count plus weaponID, so every
    /// player's weapons share one equip table: player 2 with 4 weapons and weaponID 1 gives row 9.
    /// </summary>
    private int weaponAiID;//读表ID
    private int weaponLv;
    private int weaponStageI;
    /// <summary>
    /// Hurt level 0, 1 or 2 chosen in ReceiveAttack from the knock-back z force; SetAnimation plays
    /// "Hurt" plus (curHurtI + 1).
    /// </summary>
    private int curHurtI;
    [System.NonSerialized] public Transform pathTF;
    public Transform groundPoint;
    public Transform HandPoint;
    private GameObject MyHPTF;
    public Transform PetTF;
    public Transform WinCameraTF;
    public Transform ComeInCameraTF;
    /// <summary>
    /// All entries are enabled when ice starts and disabled in InitSpecialAttack.
    /// </summary>
    public Transform[] IceBody;//冰冻状态的Body贴图
    /// <summary>
    /// Activated by SetPlayerMoveToMonsterMouth when a parabolic move is requested.
    /// </summary>
    public Transform ParabolaMoveTF;
    [System.NonSerialized] public DG.Tweening.Tween moveTween;
    /// <summary>
    /// False during SetDeliver's one-second wait; while false, Update's FlyShoot branch returns
    /// before any movement or shooting.
    /// </summary>
    private bool isCanFlyMove = true;
    public Transform[] NeedHideEffect;
    //最终属性计算值
    [System.NonSerialized] public float AttackBase;
    /// <summary>
    /// Copied into HP and curHp at the end of SetInit.
    /// </summary>
    [System.NonSerialized] public float HpBase;
    private float MpBase;//攻击能量点数
    private float MpCoefficient;
    /// <summary>
    /// Chance from 0 to 1; GetDamageIsCritical compares it, times 100, against an integer roll of 1
    /// to 99.
    /// </summary>
    [System.NonSerialized] public float CritRate;
    /// <summary>
    /// Fraction added on a critical hit: base damage 100 with CritDamage 0.5 gives 150.
    /// </summary>
    [System.NonSerialized] public float CritDamage;
    /// <summary>
    /// Reset to 0 in ReadData before weapon bonuses; BeDodgeAttack never dodges while it is exactly
    /// 0.
    /// </summary>
    private float DodgeRate;
    /// <summary>
    /// Chance used by CheckUseFatalOnRate; read from config only when not in pet mode.
    /// </summary>
    private float KillRate;
    /// <summary>
    /// Added to LevelManger.CurDodgeRate for each successful dodge in SetDodgeSuccess, and
    /// multiplied on strong-player levels.
    /// </summary>
    private float DodgeBonus;

    //其他参数
    public Animator IceShakeAnimator;
    public ShootSkills shootSkills;
    public ClimbWallProperty[] ClimbWallPropertys;
    /// <summary>
    /// Set to Idle by SetInit and by the ComeIn state.
    /// </summary>
    public MoveState CurMoveState;
    /// <summary>
    /// Current crowd-control state; None frees movement, jumping, attacking and skills, and many
    /// checks test it as the integer 0.
    /// </summary>
    public SpecialType curSpecialType;
    /// <summary>
    /// RunMode makes SetMove use moveSpeed; any other mode uses walkSpeed.
    /// </summary>
    public PlayerMoveMode moveMode;
    /// <summary>
    /// The attack that caused the current special type; its continueTm, maxClickNum,
    /// timeClickAddNum, timeAdd and specialAttackClicks drive the countdown and the struggle
    /// clicks.
    /// </summary>
    public SpecialAttack curSpecialAttack;
    public KOSkill[] KOSkills;
    /// <summary>
    /// Set to KOSkills[0] in SetInit unless pet mode is active.
    /// </summary>
    [System.NonSerialized] public KOSkill curKOSkill;
    public NormalSkill wolfManChangeSkill;
    public NormalSkill wolfToNormalSkill;
    /// <summary>
    /// Box being pushed; while in Sokoban state and the box needs no climb, Move keeps it at
    /// distanceBetweenBoxAndPlayer ahead on z. SetRemoveSokobanBox clears it.
    /// </summary>
    public SokobanBox SokobanBox;
    [System.NonSerialized] public Organ organTf;

    /// <summary>
    /// Loaded from config; it is the run speed in SetMove, and Move also adds it each frame scaled
    /// by attractSpeedRate.
    /// </summary>
    [System.NonSerialized] public float moveSpeed;
    /// <summary>
    /// Timetick lowers it each frame; while it is still positive, the next jump attack continues
    /// the combo instead of restarting.
    /// </summary>
    [System.NonSerialized] public float curJumpAtkTime;//赛车模式 跳劈常态计时
    /// <summary>
    /// Value that both curatkTime and curJumpAtkTime are reset to when an attack starts.
    /// </summary>
    public float AttackBreakTime;//两次攻击的间隔时间
    public float walkSpeed;
    /// <summary>
    /// Horizontal velocity set by SetMove and integrated by Move each frame.
    /// </summary>
    public float curSpeedZ;
    public float moveSkillSpeed;//主技能移动速度
    public float petSkillCD;
    /// <summary>
    /// Seconds left in the current special state, lowered in SetCorrespondingState; ice is removed
    /// when it reaches zero.
    /// </summary>
    public float curSpecialStateContinueTm;
    /// <summary>
    /// Equals gravity normally and twice gravity while frozen.
    /// </summary>
    public float curGravity;

    /// <summary>
    /// Kept free of duplicates by SetDynamicBuilding and DestroyDynamicBuilding.
    /// </summary>
    [System.NonSerialized] public List<DynamicBuilding> dynamicBuildings = new List<DynamicBuilding>();
    /// <summary>
    /// When true, BeCanUseFatalSkill allows the fatal skill without a full dodge bar;
    /// CheckUseFatalOnRate sets it and lets it expire.
    /// </summary>
    private bool useFatalOnRate;
    private float curFatalOnRateShowTime;
    /// <summary>
    /// Seconds that useFatalOnRate stays true after a successful roll; the countdown only runs
    /// while the dodge bar is below its maximum.
    /// </summary>
    [VisibilityWithBool("BeSpecialPlayerOnPet", false)]
    public float FatalOnRateShowTime;//闪避值满情况下，小怪血量低于
    /// <summary>
    /// Example: at 0.3, an on-screen enemy at 25 of 100 HP qualifies for the KillRate roll, but one
    /// at 40 does not.
    /// </summary>
    [VisibilityWithBool("BeSpecialPlayerOnPet", false),Range(0f,1f)]
    public float UseFatalOnEnemyHpRate;//闪避值满情况下，敌人血量低于%x 使用大招概率
    /// <summary>
    /// Keyed by the enemy's GameObject name, so two enemies with the same name share one entry.
    /// </summary>
    public Dictionary<string, DodgeEnemyInfo> CurDodgeEnemyInfos = new Dictionary<string, DodgeEnemyInfo>();
    private RaycastHit Hit1;
    /// <summary>
    /// Incremented by SetAddDodge and reset to 0 once it reaches DodgeAddAttackCnt.
    /// </summary>
    private int curAttackCnt;//攻击命中计算
    private float distanceBetweenBoxAndPlayer;//推箱子模式玩家和箱子的距离
    /// <summary>
    /// Combo window countdown; SetAttack continues the ground combo only while it is above 0.
    /// </summary>
    private float curatkTime;
    private float nextSpeedY;
    /// <summary>
    /// Drag applied to knock-back in DoForceMove; doubled while frozen.
    /// </summary>
    private float curDrag;
    public float curSpeedY;
    private CharacterController moveControl;
    [VisibilityWithBool("BeSpecialPlayerOnPet", false)]
    public QTE CurQTEs;
    private bool BeStartQTE;
    [System.NonSerialized] public int CurQTERun;
    /// <summary>
    /// Chooses the QTEStart, QTEEnd or QTERunN clip in SetAnimation and the expected clip in
    /// isNameWithCurStateStype.
    /// </summary>
    [System.NonSerialized] public QTEStateType CurQTEState;
    [System.NonSerialized] public bool isSetQteUp;
    /// <summary>
    /// Set to 1 on QTE start and end; SetQTEAniSpeed never lets it drop below 1.
    /// </summary>
    [System.NonSerialized] public float specialAnimatorSpeed;
    public BeBittenStep CurBittenStep;
    /// <summary>
    /// Accumulates while a QTE is running and wraps to 0 after DamageIntervalTime.
    /// </summary>
    private float curDamageTM;
    public AnimaPoint qteDamage;
    public QTECamera qteCameraAnimator;
    public bool BeBinded;
    public GameObject BindObjEffect;
    private float bindTM;
    /// <summary>
    /// Counts up in UpdateBindTime until it passes bindTM, which ends the bind.
    /// </summary>
    private float curBindTm;
    public bool BeInterruptTime;
    private float InterruptTime;
    /// <summary>
    /// Time.time when the interrupt began; UpdateInterruptTM ends the interrupt once Time.time
    /// passes this plus InterruptTime.
    /// </summary>
    private float curInterruptTm;
    public Camera qteCamera;
    public UnityEngine.UI.Image whiteLine;
    public float theJumpAttackLowHeight;
    private RaycastHit Hit;
    /// <summary>
    /// Vertical lift applied by QteMove when moving to the sky.
    /// </summary>
    public float qteHeight = 1000f;
    /// <summary>
    /// Height above the pre-QTE position where QteMove puts the player on return.
    /// </summary>
    public float qteDownHeight = 5f;
    public AudioClip[] HurtAudioClips;
    public AudioClip ReviveAudioClip;
    public GameObject ReviveEffectObj;
    public AudioClip ComeStartAudioClip;
    public AudioClip WinAudioClip;
    public AudioClip beIceAudioClip;
    public AudioClip removeIceAudioClip;
    /// <summary>
    /// Number of SetAddDodge calls needed before attackDodgeAddNum is added to the dodge bar.
    /// </summary>
    public int DodgeAddAttackCnt;
    public float attackDodgeAddNum;
    public int FlyHurtForce;//被击飞后，加速度Z>=10，不能接受攻击
    /// <summary>
    /// A knock-back z force at or above this gives hurt level 2; while stunned, it is also the
    /// damage a hit needs to change state.
    /// </summary>
    public int FlyRollHurtForce;
    [VisibilityWithEnum("petType", true, (int)PetType.BlackRoger)]
    public NormalSkill specialSkill;
    public NormalSkill CominSkill;
    public NormalSkill OpenDoorSkill;
    /// <summary>
    /// One entry per debuff type; reapplying a type replaces its data but keeps the spawned effect
    /// object.
    /// </summary>
    public Dictionary<AttackBuff, RoleBaseDebuff> CurPlayerDeBuff = new Dictionary<AttackBuff, RoleBaseDebuff>();
    private RoleBaseDebuff curPlayerDebuff = new RoleBaseDebuff();
    /// <summary>
    /// Snapshot of CurPlayerDeBuff values that setCheckCurDebuff walks, so SetHideBuff can remove
    /// dictionary entries during the walk.
    /// </summary>
    private List<RoleBaseDebuff> listDebuff = new List<RoleBaseDebuff>();
    /// <summary>
    /// Pool parent of the first spawned debuff effect; SetHideBuff puts effects back under it.
    /// </summary>
    private Transform DebuffParentTF;
    private GameObject debuffObj;
    /// <summary>
    /// Assigned in Awake; the last Player to wake becomes the shared reference.
    /// </summary>
    public static Player Instance;
    /// <summary>
    /// Blocks a new double-tap sequence in SetRushAttackTm until the direction input is released.
    /// </summary>
    private bool isCanStart = true;
    private Vector3 curMoveV3;
    private Vector3 lastPositionV3;
    private int checkGroundI;
    /// <summary>
    /// Position saved before a parabolic move or a plot move; bind deaths restore its x and the
    /// divorce drop tweens back to its x and y.
    /// </summary>
    [System.NonSerialized]public Vector3 SpecialTypeOriPos;
    public bool isPlayerDivorce;
    [System.NonSerialized]public Transform gijiela;
    public float GiJiLaDivorceDropTm = 0.5f;
    private RaycastHit hitinfo;
    /// <summary>
    /// Updated each FlyShoot frame by CheckVehicle's short downward ray.
    /// </summary>
    public bool isOnVehicle;
    private DataManager.BuffEffect[] thisDebuffEffects;

    [System.NonSerialized] public bool willDoSkill;

    [HideInInspector]
    public float backjumptime;
    /// <summary>
    /// Set when attack is pressed during BackJump; cleared by jump input, heavy hurts and
    /// opposite-direction jumps.
    /// </summary>
    public bool BeBackAttack;
    /// <summary>
    /// A positive value makes the next attack from Move a RushAttack, after which it is set to -1.
    /// </summary>
    public float RushAttackTime;
    public NormalSkill playerBackJump;
    public NormalSkill playerRushAttack;
    [VisibilityWithEnum("roleType", true, (int)RolesId.WolfMan)]
    public AdsorbSkill adsorbSkillObj;
    public NormalSkill[] playerJumpUp;
    public bool willBeBackJump;

    [HideInInspector]
    public float jumpMoveZ;
    public float jump1FlyTm;
    public AnimationCurve gravityCureDown;
    [HideInInspector]
    public AnimationCurve gravityCureUp;
    [HideInInspector]
    public bool AfterJumpAttack;
    /// <summary>
    /// 0 on the ground, 1 after the first jump; SetJump refuses a third jump, and hurts, skills and
    /// special states reset it.
    /// </summary>
    public int jumpCount;
    [System.NonSerialized]
    public bool willJumpAttack;
    /// <summary>
    /// Attack input queued during an attack; nextAttack clears it.
    /// </summary>
    public bool willAttack;
    /// <summary>
    /// Set by SetMove during Attack or Skill when input points against the current facing;
    /// nextAttack applies the turn, and any SetAnimation into a non-Attack state clears it.
    /// </summary>
    public bool BeChangeAttackDir;
    public bool ChangeAttackRight;
    [System.NonSerialized]
    public bool isNextJump;
    [System.NonSerialized]
    public bool isSkillEnter;

    /// <summary>
    /// Last direction passed to SetMove; getIsJumpFront compares it with the facing.
    /// </summary>
    float MovekeyDir;
    [System.NonSerialized]
    public bool isLookRight;
    public bool isRun;
    public bool isWalk;
    public bool isGround;
    [System.NonSerialized]
    public bool bePointMoveRight;
    [System.NonSerialized]
    public bool bePointMoveLeft;
    /// <summary>
    /// Master movement switch; false zeroes input speed, knock-back and skill or jump starts.
    /// </summary>
    bool beMove;
    public float drag;
    /// <summary>
    /// Knock-back z velocity set by AddForce; DoForceMove decays it by curDrag and zeroes it below
    /// 0.5.
    /// </summary>
    private float curForceZ;
    public bool isHaveUpSky;
    public Enemy catchEnemy;
    public Transform[] catchLightingTfs;
    /// <summary>
    /// Only its y component is used, as the vertical displacement for the current frame in Move.
    /// </summary>
    private Vector3 constSpeed;
    public PlayerStateType stateType;
    /// <summary>
    /// SetDead sets it true, so the Dead state plays Dead2.
    /// </summary>
    public bool BeDeadByHp;
    [System.NonSerialized]
    public bool IsInit;
    [System.NonSerialized]
    public Vehicle vehicle;
    [System.NonSerialized]
    public float flyShootSpeed;
    public bool isOnBridge;
    public QTESkills qteSkills;
    [VisibilityWithEnum("petType", true, (int)PetType.BlackRoger)]
    public int minKickNum = 5;
    /// <summary>
    /// Rebuilt by GetLeastHpEnemy with kickable enemies in ascending HP.
    /// </summary>
    [System.NonSerialized] public List<Enemy> leastHpEnemies;
    [System.NonSerialized]
    public Enemy kickTarget;
    public bool isRaceModeDown;
    public bool isRaceModeRight;
    public bool isRaceModeNoEnter;
    [System.NonSerialized]
    public int curKickNum;
    /// <summary>
    /// While set, damage and fire or toxic ticks hit the shield first and the hurt reaction is
    /// skipped.
    /// </summary>
    public PetShield petShield;
    [System.NonSerialized]
    public bool isHavePartner;
    [System.NonSerialized] public Transform adsorptionTF;
    public GameObject adsorptionEffect;

    private bool isRushLeft;
    private bool isFirstClickOver;
    private bool isClick;
    /// <summary>
    /// Time of the last direction release in SetRushAttackTm.
    /// </summary>
    private float DoubleClickIntervalTm = 0;
    /// <summary>
    /// Time of the first press of a possible double tap.
    /// </summary>
    private float fastDownTm = 0f;
    /// <summary>
    /// Struggle presses within the current one-second window; CheckCorrespondingClickNum resets it
    /// each second.
    /// </summary>
    private int clickNum;
    /// <summary>
    /// Total struggle presses in the current special state; ice ends once it reaches
    /// curSpecialAttack.maxClickNum.
    /// </summary>
    public int CurMaxClickNum = 0;
    private int timeAddClickNum = 0;
    /// <summary>
    /// Countdown UI spawned by SpawnTimeReduce; bitten and bind presses count toward CurMaxClickNum
    /// only while it exists.
    /// </summary>
    private TimeReduce tr;
    private float lastClickTm;
    /// <summary>
    /// Shake speed sampled once per second from the click rate by GetSpeedAdd.
    /// </summary>
    [System.NonSerialized] public float clickSpeedAdd;
    /// <summary>
    /// Extra seconds subtracted from the special-state timer for a single frame, then reset to 0.
    /// </summary>
    public float clickTimeAdd;
    [System.NonSerialized]
    public float biteStartTm;
    /// <summary>
    /// Set when the hand ray meets a SokobanBox in state 0; ChangeRotation then starts the push if
    /// the facing already matches.
    /// </summary>
    [System.NonSerialized] public bool isToSokoban;
    private RaycastHit hitinfo1;
    public bool isNoSokoban;
    private int rollLoopI;
    public float delayGiJiLaDivorceTm;
    public Transform[] SwordTfs;
    public Transform SwordTfFa;
    [System.NonSerialized] public bool isSwordShow;
    public PlotMoveType plotMoveType;
    public Vector3 plotGoal;
    private int OpenDoorI;
    public bool isOrganPosition;
    public bool IsPlayerAlreadUp;
    public GameObject CoinAddEffect;
    //是否在活动组件上
    [System.NonSerialized] public bool isOnMovePlane;
    public Transform movePlaneTF;
    public bool isOnOrgan;
    private RaycastHit RealPosHit;

    /// <summary>
    /// RoleID as set by SetInit, which is the pet index in pet mode when no role is appointed.
    /// </summary>
    public int GetRoleID()
    {
        return RoleID;
    }
    /// <summary>
    /// Runs before Start; it fills the collider sizes, the QTE hit sound and the baseline gravity
    /// and drag that ice later doubles and restores.
    /// </summary>
    void Awake()
    {

        curTransform = transform;
        Instance = this;
        if (moveControl == null)
        {
            moveControl = GetComponent<CharacterController>();
        }
        animator = GetComponentInChildren<Animator>();
        //获取控制器碰撞属性
        characterControllerCenter = moveControl.center * curTransform.localScale.x;
        characterControllerHeight = moveControl.height * curTransform.localScale.x;
        characterControllerRadius = moveControl.radius * curTransform.localScale.x;
        // The QTE hit sound is resolved once here from its configured type.
        qteDamage.hitAC = DataManager.Instance.GetHitAc(qteDamage.hitACType);
        isLookRight = true;
        curGravity = gravity;
        curDrag = drag;
    }
    /// <summary>
    /// SetInit runs last so that stats load after the movement flags and modes are reset.
    /// </summary>
    void Start()
    {
        SetBody(false);
        isGround = false;
        isGravity = true;
        beMove = true;
        // Each Start sets the level mode to Attack, so FlyShoot has to be set after this for
        // Update's vehicle branch to run.
        LevelManger.Instance.curGameMode = GameMode.Attack;
        moveMode = PlayerMoveMode.RunMode;
        isOnBridge = false;
        IsInit = true;
        SetInit();
    }
    /// <summary>
    /// ComeIn plays on every enable, and ComeIn is one of the states CheckCanReceiveAttack refuses
    /// hits in.
    /// </summary>
    void OnEnable()
    {
        SetAnimation(PlayerStateType.ComeIn);
    }
    void Update()
    {
        // Pressing L sends a 50-point normal hit through the full ReceiveAttack path.
        if (Input.GetKeyDown(KeyCode.L))
        {
            AttackParam AP = new AttackParam();
            AP.SetDamage(50f);
            AP.SetHurtType(HurtType.NormalHurt);
            ReceiveAttack(AP, null);
        }
        // The state is read before Move and the input handlers, so all of them check this frame's
        // clip; isOnGround runs after Move, so Move sees the previous frame's isGround.
        animaInfo = animator.GetCurrentAnimatorStateInfo(0);
        Move();
        isOnGround();
        // The FlyShoot branch skips keyboard movement, timers, debuffs, QTE, bind and click
        // handling.
        if (LevelManger.Instance.curGameMode == GameMode.FlyShoot)
        {
            if (!isCanFlyMove)
            {
                return;
            }
            if (Input.GetKey(KeyCode.P))
            {
                Shoot();
            }
            CheckVehicle();
            CheckOnBridge();
            // On a vehicle, SetFlyShootSpeed first adjusts the vehicle and its resulting speed
            // becomes the player's; otherwise the camera's speed is used.
            if (vehicle)
            {
                SetFlyShootSpeed();
                flyShootSpeed = vehicle.speed;
            }
            else
            {
                flyShootSpeed = CameraManager.Instance.flyShootSpeed;
            }
            // The player is pinned to the vehicle while standing on it, while it is about to die,
            // or while grounded off a bridge; otherwise only the constant forward push moves them.
            if (vehicle != null && (isOnVehicle || vehicle.isWillDead || (isGround && !isOnBridge)))
            {
                curTransform.position = vehicle.thisTF.position;
            }
            else
            {
                moveControl.Move((new Vector3(0, 0, flyShootSpeed) * Time.deltaTime));
            }
        }
        else
        {
            getKey();//测试模式下可以操作角色
            checkBoard();
            Timetick();
            CheckLockScene();
            setCheckCurDebuff();
            UpdatePos();
            UpdateQTE();
            UpdateBindTime();
            CheckCorrespondingClickNum();
            UpdateInterruptTM();
            SetShadow(groundPoint.position);
        }
        // At 0 HP outside pet mode, the game state is set to Failed on every frame.
        if (curHp <= 0f && !LevelManger.Instance.CurIsUsePet)
        {
            GameManager.Instance.gamestate = GameState.Failed;
        }
        if (GameManager.Instance.gamestate == GameState.Failed || GameManager.Instance.gamestate == GameState.Win) { return; }
    }

    /// <summary>
    /// Chooses the shooting variant for the current stance; other states ignore the call.
    /// </summary>
    public void Shoot()
    {
        if (stateType == PlayerStateType.Jump)
        {
            SetAnimation(PlayerStateType.JumpShoot);
        }
        else if(stateType == PlayerStateType.Stand)
        {
            SetAnimation(PlayerStateType.Shoot);
        }
        else if(stateType == PlayerStateType.RaceRun)
        {
            SetAnimation(PlayerStateType.RunShoot);
        }
        else if(stateType == PlayerStateType.Down)
        {
            SetAnimation(PlayerStateType.DownShoot);
        }
    }
    /// <summary>
    /// Arrow keys set the race flags with left taking priority over right and down; with no key
    /// held, the previous flags stay.
    /// </summary>
    private void SetFlyShootSpeed()
    {
        if (vehicle.isDiscontrol)
        {
            return;
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            SetRaceModeDir(false,false,false);
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            SetRaceModeDir(false, false, true);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            SetRaceModeDir(false, true, false);
        }
        // SetRaceModeDir is called here with isNoEnter false. On the vehicle, left or down slows
        // it unless it is blocked on the left, right speeds it up unless it is blocked on the
        // right, and off the vehicle the speed returns to normal.
        if (!isRaceModeNoEnter && isOnVehicle)
        {
            if (!isRaceModeRight)
            {
                if (!vehicle.isColliderLeft)
                {
                    vehicle.isColliderRight = false;
                    vehicle.SetReduceSpeed();
                }
            }
            else
            {
                if (!vehicle.isColliderRight)
                {
                    vehicle.isColliderLeft = false;
                    vehicle.SetAddSpeed();
                }
            }
        }
        else
        {
            vehicle.SetNormalSpeed();
        }
    }
    /// <summary>
    /// Coroutine that hides the model by zero scale, places the player 3 units above the vehicle
    /// and one second of travel ahead, and suspends gravity and fly movement for a second before
    /// restoring them and running.
    /// </summary>
    public IEnumerator SetDeliver()
    {
        Vector3 oriScale = animator.transform.localScale;
        animator.transform.localScale = Vector3.zero;

        curTransform.position = new Vector3(curTransform.position.x, vehicle.thisTF.position.y + 3f, curTransform.position.z + flyShootSpeed);
        isGravity = false;
        isCanFlyMove = false;
        yield return new WaitForSeconds(1f);
        animator.transform.localScale = oriScale;
        isGravity = true;
        isCanFlyMove = true;
        SetAnimation(PlayerStateType.RaceRun);
    }
    /// <summary>
    /// Per-frame displacement read through getMoveV3; it runs only in the non-FlyShoot branch, so
    /// the value is not updated during fly shooting.
    /// </summary>
    void UpdatePos()
    {
        curMoveV3 = curTransform.position - lastPositionV3;
        lastPositionV3 = curTransform.position;
    }
    public Vector3 getMoveV3()
    {
        return curMoveV3;
    }
    /// <summary>
    /// These counters keep falling below zero; their users only test whether they are positive.
    /// </summary>
    public void Timetick()
    {
        curatkTime -= Time.deltaTime;
        backjumptime -= Time.deltaTime;
        curJumpAtkTime -= Time.deltaTime;
    }

    public float CurSpeedZ
    {
        set { curSpeedZ = value; }
    }
    public float CurSpeedY
    {
        get { return curSpeedY; }
    }

    //a,d 控制移动  j 攻击
    void getKey()
    {
        // Keyboard input is ignored outside GameRun.
        if (GameManager.Instance.gamestate != GameState.GameRun) { return; }
        if (Input.GetKeyDown(KeyCode.J))
        {
            SetAttack();
        }
        if (Input.GetKeyDown(KeyCode.Y))
        {
            SetSkill(0);
        }
        // D wins over A; each held direction also feeds the double-tap rush detection through
        // SetMoveControlDir.
        if (Input.GetKey(KeyCode.D))
        {
            SetMove(1);
            SetMoveControlDir(true,false);
        }
        else if (Input.GetKey(KeyCode.A))
        {
            SetMove(-1);
            SetMoveControlDir(false,true);
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            SetJump();
        }
        if (Input.GetKeyUp(KeyCode.Alpha1))
        {
            SetAnimation(PlayerStateType.Win);
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
            SetAttackQTEBoss();
        }
    }
    /// <summary>
    /// Horizontal speed is curSpeedZ times deltaTime, so the Move calls below receive
    /// displacements, not velocities.
    /// </summary>
    void Move()
    {
        float speed = curSpeedZ * Time.deltaTime;

        // Because && binds tighter than ||, input speed is zeroed when movement is off or when any
        // special state other than Attract is active.
        if (!beMove || curSpecialType != SpecialType.None && curSpecialType != SpecialType.Attract)
        {
            speed = 0;
        }
        if (speed != 0 && CurPlayerDeBuff.ContainsKey(AttackBuff.AttackSlowDown))
        {
            // Example: a SlowDownSpeedValue of 0.3 leaves 70% of the input speed.
            speed *= (1 - CurPlayerDeBuff[AttackBuff.AttackSlowDown].SlowDownSpeedValue);//SlowDown
        }
        // Speed scaled by attractSpeedRate is added after the zeroing above, so it can still move
        // a player who cannot walk.
        speed += moveSpeed * attractSpeedRate * Time.deltaTime;

        if ((!isGround) || curSpeedY > 0)
        {
            if (isGravity)
            {
                // Trapezoid integration: at curSpeedY 10, gravity 20 and dt 0.05, the new speed is
                // 9 and the frame rises (10 + 9) / 2 × 0.05 = 0.475.
                nextSpeedY = curSpeedY - curGravity * Time.deltaTime;
                // Vertical speed is clamped to ±RoleMaxSpeeY in either direction.
                if (Mathf.Abs(nextSpeedY) > ConstData.RoleMaxSpeeY)
                {
                    if (nextSpeedY > 0)
                    {
                        nextSpeedY = ConstData.RoleMaxSpeeY;
                    }
                    else
                    {
                        nextSpeedY = -ConstData.RoleMaxSpeeY;
                    }
                }
                constSpeed.y = (nextSpeedY + curSpeedY) * 0.5f * Time.deltaTime;
            }
            else
            {
                constSpeed.y = 0;
            }
            speed += jumpMoveZ * Time.deltaTime;
            moveControl.Move((new Vector3(0, constSpeed.y, speed)));

            curSpeedY = nextSpeedY;
        }
        else
        {
            // On the ground with no upward speed, leftover downward speed is cleared so the next
            // jump starts from rest.
            if (curSpeedY < 0)
            {
                curSpeedY = 0;
            }
            moveControl.Move((new Vector3(0, 0, speed)));
        }
        // The pushed box follows at a fixed z offset, so it moves exactly as far as the player
        // each frame.
        if (SokobanBox != null && !SokobanBox.isNeedClimb && stateType == PlayerStateType.Sokoban)
        {
            SokobanBox.curTransform.position = new Vector3(curTransform.position.x,SokobanBox.curTransform.position.y, curTransform.position.z + distanceBetweenBoxAndPlayer);
        }
    }

    public void attackMove(float speed)
    {
        if (!beMove || (int)curSpecialType != 0)
        {
            return;
        }
        if (speed != 0 && CurPlayerDeBuff.ContainsKey(AttackBuff.AttackSlowDown))
        {
            speed *= (1 - CurPlayerDeBuff[AttackBuff.AttackSlowDown].SlowDownSpeedValue);//SlowDown
        }
    }
    /// <summary>
    /// Starts from the controller's isGrounded and can only turn it true, using three 0.15-unit
    /// downward rays at the foot point and one collider radius in front and behind.
    /// </summary>
    private void isOnGround()
    {
        isGround = moveControl.isGrounded;
        if (Physics.Raycast(groundPoint.position, Vector3.down, .15f, (int)ConstData.GroundLayerMask | (int)ConstData.DefaultLayerMask | (int)ConstData.BoardLayerMask | (int)ConstData.VehicleLayerMask | (int)ConstData.ShieldLayerMask))
        {
            isGround = true;
        }
        else
        {
            Vector3 point = new Vector3(groundPoint.position.x, groundPoint.position.y, groundPoint.position.z + characterControllerRadius);
            if (Physics.Raycast(point, Vector3.down, .15f, (int)ConstData.GroundLayerMask | (int)ConstData.DefaultLayerMask | (int)ConstData.BoardLayerMask | (int)ConstData.VehicleLayerMask | (int)ConstData.ShieldLayerMask))
            {
                isGround = true;
            }
            else
            {
                point = new Vector3(groundPoint.position.x, groundPoint.position.y, groundPoint.position.z - characterControllerRadius);
                if (Physics.Raycast(point, Vector3.down, .15f, (int)ConstData.GroundLayerMask | (int)ConstData.DefaultLayerMask | (int)ConstData.BoardLayerMask | (int)ConstData.VehicleLayerMask | (int)ConstData.ShieldLayerMask))
                {
                    isGround = true;
                }
            }
        }
    }
    /// <summary>
    /// 使用动画库的动画播放
    /// </summary>
    public void PlayAnimation(string anima)
    {
        animator.Play(anima, -1, 0f);
    }
    /// <summary>
    /// Parameter-driven variant: instead of Play, it writes the state's integer into the parameter
    /// s (callers pass "StateI") and lets animator transitions choose the clip.
    /// </summary>
    public void SetAnimation(string s,PlayerStateType Type)
    {
        if (!CheckCanChageState(Type)) { return; }
        stateType = Type;
        if ((int)stateType == 0)
        {
            animator.SetFloat("WalkSpeed", 0);
        }
        if(stateType != PlayerStateType.Attack)
        {
            BeChangeAttackDir = false;
        }
        animator.SetInteger(s, (int)Type);
    }
    /// <summary>
    /// Chains the ground combo from state 0 or Attack; CurAttack wraps, so with three attacks 2
    /// becomes 0.
    /// </summary>
    public void nextAttack()
    {
        if ((int)stateType != 0 && stateType != PlayerStateType.Attack)
        {
            return;
        }
        CurAttack++;
        if (CurAttack >= attacks.Length)
        {
            CurAttack = 0;
        }
        curatkTime = AttackBreakTime;
        willAttack = false;
        animator.SetInteger("NormalAttackI", CurAttack);
        SetAnimation("StateI",PlayerStateType.Attack);
        // The state is Attack by this point, so SetAnimation has kept BeChangeAttackDir and a turn
        // requested during the previous swing is applied now.
        if (BeChangeAttackDir)
        {
            if (ChangeAttackRight)
            {
                curTransform.rotation = Quaternion.LookRotation(Vector3.forward);
                if (animator.transform.localScale.x < 0f)
                {
                    animator.transform.localScale = new Vector3(-animator.transform.localScale.x, animator.transform.localScale.y, animator.transform.localScale.z);
                }
                isLookRight = true;
            }
            else
            {
                curTransform.rotation = Quaternion.LookRotation(-Vector3.forward);
                if (animator.transform.localScale.x > 0f)
                {
                    animator.transform.localScale = new Vector3(-animator.transform.localScale.x, animator.transform.localScale.y, animator.transform.localScale.z);
                }
                isLookRight = false;
            }
        }
    }
    /// <summary>
    /// Invulnerability test shared by ReceiveAttack and GiJiaLaSetPlayerStopMoving.
    /// </summary>
    private bool CheckCanReceiveAttack()
    {
        if (stateType == PlayerStateType.FatalSkill || stateType == PlayerStateType.WakeUp || stateType == PlayerStateType.Win || stateType == PlayerStateType.Relive || stateType == PlayerStateType.ComeIn ||
                    stateType == PlayerStateType.Dead || beDead() || stateType == PlayerStateType.QTE || stateType == PlayerStateType.Skill || stateType == PlayerStateType.JumpAttack ||
            stateType == PlayerStateType.BackJump || animaInfo.IsName("BindDrop") || animaInfo.IsName("BindOver") || stateType == PlayerStateType.ClimbWall ||
            stateType == PlayerStateType.Adsorption || LevelManger.Instance.CurIsUsePet || isInvincible || animaInfo.IsName("BindDivorce") || (DataManager.Instance.savePassChapterI < 1 && curHp <= 0.8f * HP) || (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave ||
            GameManager.Instance.gamestate == GameState.Failed || stateType == PlayerStateType.ChangeWolfMan || stateType == PlayerStateType.WolfToNormal))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Order matters: the gate and dodge come before any HP change, the shield or HP loss comes
    /// before the death check, and the debuff and hurt reaction only run while the player survives.
    /// </summary>
    public override void ReceiveAttack(AttackParam attackParam, SpecialAttack specialAttack = null)
    {
        if (!CheckCanReceiveAttack()) { return; }
        if (BeDodgeAttack())//闪避系统
        {
            // Only plain attacks can be dodged; a special attack lands even when the dodge roll
            // succeeds.
            if (specialAttack == null || (int)specialAttack.type == 0)
            {
                Miss tempMiss = DataManager.Instance.UIPool.SetSpawn(DataManager.Instance.TipsPrefab, (this.transform.position + UIStart.instance.transform.position), Quaternion.identity, null, true).GetComponent<Miss>();
                tempMiss.SetInit();
                return;
            }
        }
        if (petShield != null)
        {
            // Overflow passes through: a shield with 30 life hit for 50 ends at -20, which is
            // added to curHp.
            petShield.curLife -= attackParam.damage;
            petShield.SetPlayHitAc(false);
            if (petShield.curLife <= 0f)
            {
                if (curSpecialType != SpecialType.BindStart)
                {
                    curHp += petShield.curLife;
                }
                petShield.SetPlayHitAc(true);
                petShield.gameObject.SetActive(false);
            }
        }
        else
        {
            if (curSpecialType != SpecialType.BindStart)
            {
                curHp -= attackParam.damage;
            }
        }
        // The racing-mode check reads levelInfors only when a chapter index is selected.
        if (DataManager.Instance.selectChapterI >= 0)
        {
            if (LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].IsRacingMode)
            {
                attackParam.force = Vector3.zero;
            }
        }
        Transform hurtTF = DataManager.Instance.UIPool.SetSpawn(DataManager.Instance.getHurtPrefab, (this.transform.position + UIStart.instance.transform.position), Quaternion.identity, null, true).transform;
        hurtTF.GetComponent<GetHurt>().SetImaNum((int)attackParam.damage);
        if (curHp <= 0)
        {
            if(curSpecialType != SpecialType.BeBitten && curSpecialType != SpecialType.Bind)// 被咬或被绑时不会死
            {
                SetDead(true);
            }
        }
        else
        {
            // A controlled player takes the damage but gets no debuff and no hurt reaction.
            if (stateType == PlayerStateType.Controlled) { return; }
            if (attackParam.attackbuff != AttackBuff.NUll && attackParam.buffLevel != 0)
            {
                setDebuff(attackParam.buffLevel, attackParam.attackbuff);
            }
            if (CheckStateCanBeChange(attackParam, specialAttack))
            {
                if ((int)curSpecialType != 0 && curSpecialType != SpecialType.BindStart)
                {
                    RemoveSpecialAttack();
                }
                if (specialAttack != null && (int)specialAttack.type != 0 && !LevelManger.Instance.CurIsUsePet)
                {
                    SetSpecialAttack(specialAttack);
                }
                else
                {
                    // With FlyHurtForce 10 and FlyRollHurtForce 20, a z force of 5 gives level 0,
                    // 15 gives level 1 and 25 gives level 2.
                    if (Mathf.Abs(attackParam.force.z) < FlyHurtForce)
                    {
                        curHurtI = 0;
                    }
                    else if (Mathf.Abs(attackParam.force.z) < FlyRollHurtForce)
                    {
                        curHurtI = 1;
                    }
                    else
                    {
                        curHurtI = 2;
                    }
                    if (CheckCanBeHurt() && Mathf.Abs(attackParam.force.z) > 0)
                    {
                        Instance.jumpCount = 0;
                        // Heavier hurts also cancel the jump-attack, back-attack and ground
                        // combos.
                        if (curHurtI == 1 || curHurtI == 2)
                        {
                            Instance.CurJumpAttack = 0;
                            BeBackAttack = false;
                            CurAttack = 0;
                        }
                        // From state 0 the hurt goes through the animator parameters with HurtI;
                        // from other states the clip is played by name.
                        if ((int)stateType == 0)
                        {
                            animator.SetInteger("HurtI", curHurtI);
                            SetAnimation("StateI", PlayerStateType.Hurt);
                        }
                        else
                        {
                            SetAnimation(PlayerStateType.Hurt);
                        }
                        AddForce(attackParam.force);
                    }
                }
            }
        }

    }
    /// <summary>
    /// Decides whether a hit may replace the current special state: ice, bitten and bind hold,
    /// attract holds only during the WindMiddle clip, and BindStart gives way only to a Bind
    /// special attack.
    /// </summary>
    private bool CheckStateCanBeChange(AttackParam ap, SpecialAttack type)
    {
        switch (curSpecialType)
        {
            case SpecialType.Ice:
                return false;
            case SpecialType.BeBitten:
                return false;
            case SpecialType.Stun:
                // While stunned, the hit's damage, not its force, is compared with
                // FlyRollHurtForce.
                if (ap.damage < FlyRollHurtForce)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            case SpecialType.Bind:
                return false;
            case SpecialType.Attract:
                if (stateType == PlayerStateType.WindAttract && animaInfo.IsName("WindMiddle"))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            case SpecialType.BindStart:
                if (type != null && type.type == SpecialType.Bind)
                {
                    return true;
                }
                return false;
            default:
                return true;
        }
    }
    /// <summary>
    /// A hurt of the same level does not restart itself: level 0 is blocked by any Hurt state, and
    /// levels 1 and 2 only while Hurt2 or Hurt3 is playing, so a heavier hit can cut into a lighter
    /// hurt.
    /// </summary>
    private bool CheckCanBeHurt()
    {
        if(petShield != null)
        {
            return false;
        }
        if (stateType == PlayerStateType.RushAttack)
        {
            return false;
        }
        switch (curHurtI)
        {
            case 0:
                if (stateType == PlayerStateType.Hurt)
                {
                    return false;
                }
                break;
            case 1:
                if (stateType == PlayerStateType.Hurt && animaInfo.IsName("Hurt2"))
                {
                    return false;
                }
                break;
            case 2:
                if (stateType == PlayerStateType.Hurt && animaInfo.IsName("Hurt3"))
                {
                    return false;
                }
                break;
            case 3:
                break;
        }
        return true;
    }
    /// <summary>
    /// Enters a special state and loads its countdown from the attack's continueTm; ice also
    /// freezes the animator, doubles drag and gravity, and makes enemies ignore their cooldowns.
    /// </summary>
    private void SetSpecialAttack(SpecialAttack specialAttack)
    {
        curSpecialAttack = specialAttack;
        switch (curSpecialAttack.type)
        {
            case SpecialType.Ice:
                for (int i = 0; i < IceBody.Length; i++)
                {
                    IceBody[i].gameObject.SetActive(true);
                }
                curDrag = 2 * drag;
                curGravity = 2 * gravity;
                animator.speed = 0f;
                LevelManger.Instance.SetEnemyIgnoreCd(true);
                curSpecialType = SpecialType.Ice;
                IceShakeAnimator.enabled = true;
                IceShakeAnimator.speed = 0;

                curSpecialStateContinueTm = specialAttack.continueTm;
                SoundManager.self.SetEffectAC(beIceAudioClip);
                UIManager.mInstance.panelGame.SetStruggleTip(true);

                break;
            case SpecialType.Stun:
                curSpecialType = SpecialType.Stun;
                SetAnimation(PlayerStateType.Stun);
                curSpecialStateContinueTm = specialAttack.continueTm;
                Instance.jumpCount = 0;
                break;
            case SpecialType.Bind:
                curSpecialType = SpecialType.Bind;
                if (BindObjEffect)
                {
                    BindObjEffect.SetActive(true);
                }
                curSpecialStateContinueTm = specialAttack.continueTm;
                CurMaxClickNum = 0;
                isPlayerDivorce = false;
                break;
            case SpecialType.BeBitten:
                curSpecialType = SpecialType.BeBitten;
                SetAnimation(PlayerStateType.BeBitten);

                curSpecialStateContinueTm = specialAttack.continueTm;
                // Faces the biter: true (face +z) when the biting object is at a larger z.
                ChangeRotation(curSpecialAttack.specialObj.transform.position.z > curTransform.position.z);
                CurMaxClickNum = 0;
                Instance.jumpCount = 0;
                break;
            case SpecialType.Attract:
                curSpecialType = SpecialType.Attract;
                SetAnimation(PlayerStateType.WindAttract);
                curSpecialStateContinueTm = specialAttack.continueTm;
                Instance.jumpCount = 0;
                break;
        }

    }
    /// <summary>
    /// Clears the special state and returns to Move through the normal state gate.
    /// </summary>
    public void RemoveSpecialAttack()
    {
        InitSpecialAttack();
        SetAnimation(PlayerStateType.Move);
    }
    /// <summary>
    /// Reverses what each special type changed; attract also moves the player to the attracting
    /// object, and types without a case only get the common reset below.
    /// </summary>
    public void InitSpecialAttack()
    {
        switch (curSpecialType)
        {
            case SpecialType.Ice:
                for (int i = 0; i < IceBody.Length; i++)
                {
                    IceBody[i].gameObject.SetActive(false);
                }
                curDrag = drag;
                curGravity = gravity;
                animator.speed = 1f;
                LevelManger.Instance.SetEnemyIgnoreCd(false);
                IceShakeAnimator.enabled = false;
                IceShakeAnimator.speed = 0;
                SoundManager.self.SetEffectAC(removeIceAudioClip);
                UIManager.mInstance.panelGame.SetStruggleTip(false);
                jumpCount = 0;
                break;
            case SpecialType.Stun:
                break;
            case SpecialType.Bind:
                if (BindObjEffect)
                {
                    BindObjEffect.SetActive(false);
                }
                ChangeRotation(true);
                break;
            case SpecialType.Attract:
                CameraManager.Instance.SetStopCamera(false);
                ChangeRotation(true);
                curTransform.position = curSpecialAttack.specialObj.transform.position;
                break;
        }
        curSpecialType = SpecialType.None;
        curSpecialStateContinueTm = 0;
        CurMaxClickNum = 0;
    }
    public void SetPlayerMoveToMonsterMouth(bool isParabola,Transform speacialObj)
    {
        gijiela = speacialObj;
        if (isParabola)
        {
            SpecialTypeOriPos = curTransform.position;
            ParabolaMoveTF.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Returns whether a skill started; indexes above 2 skip the state check but not the dead,
    /// special-state, immobile and win guard.
    /// </summary>
    public bool SetSkill(int skill)
    {

        if (beDead() || (int)curSpecialType != 0 || !beMove || GameManager.Instance.gamestate == GameState.Win) { return false; }
        if ((int)stateType == 0 || stateType == PlayerStateType.Jump || stateType == PlayerStateType.Attack || stateType == PlayerStateType.Hurt || skill > 2)
        {
            CurSkill = getPetSkillId(skill);
            jumpCount = 0;
            
            // Skills that start with the pet call the pet's SetSkillStart instead of entering
            // Skill here.
            if (skills[CurSkill].isSetPetSkillWhenStart)
            {
                Pet.Instance.SetSkillStart();
            }
            else
            {
                SetAnimation(PlayerStateType.Skill);
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Enters Skill and, unless the skill is marked isPetQStart, triggers the pet's part through
    /// PlayerManager.
    /// </summary>
    public void SetPetSkill()
    {
        SetAnimation(PlayerStateType.Skill);
       if(!skills[CurSkill].isPetQStart)
        {
            PlayerManager.Instance.SetWithPetSkill(skills[CurSkill].petSkillIndex, skills[CurSkill].petDir, skills[CurSkill].isPetQStart);
        }
    }
    /// <summary>
    /// For slot 2 it returns the first skill from index 2 onward that starts with the pet and
    /// matches the current pet; if skills[2] fits another pet and skills[3] fits this one, it
    /// returns 3. Other ids pass through.
    /// </summary>
    private int getPetSkillId(int id)
    {
        if(id == 2)
        {
            for (int i = id; i < skills.Length; i++)
            {
                if (skills[i].isSetPetSkillWhenStart && (int)skills[i].petType == DataManager.Instance.curPetI)
                {
                    return i;
                }
            }
        }
        return id;
    }
    /// <summary>
    /// Empties the dodge bar, clears the chance-based permission and counts the use for the level.
    /// </summary>
    public void SetFatalSkill()
    {
        if (beDead() || (int)curSpecialType != 0 || !beMove || GameManager.Instance.gamestate == GameState.Win) { return; }
        if ((int)stateType == 0 || stateType == PlayerStateType.Jump || stateType == PlayerStateType.ComeIn)
        {
            LevelManger.Instance.CurDodgeRate = 0f;
            useFatalOnRate = false;
            jumpCount = 0;
            SetAnimation(PlayerStateType.FatalSkill);
            LevelManger.Instance.KOCounts++;
            LevelManger.Instance.curLevelUseFatalSkillCnt++;
            LevelManger.Instance.isCurUseFatalSkill = true;
        }
    }

    public void SetChangeWolfMan(bool isConsumeDodge)
    {
        SetAnimation(PlayerStateType.ChangeWolfMan);
        if(isConsumeDodge)
        {
            LevelManger.Instance.CurDodgeRate = 0f;
        }
    }
    public void SetWolfToNormal()
    {
        SetAnimation(PlayerStateType.WolfToNormal);
    }
    /// <summary>
    /// Allows two jumps. The first needs ground and raises jumpCount before the Jump state plays,
    /// so SetAnimation picks JumpUp1; a second press during JumpUp1, or during JumpFly0 while high
    /// enough, only sets isNextJump.
    /// </summary>
    public void SetJump()
    {
        if (beDead() || (int)curSpecialType != 0 || !beMove) { return; }

        if ((int)stateType == 0 || stateType == PlayerStateType.Stand || stateType == PlayerStateType.RaceRun ||stateType == PlayerStateType.Jump || stateType == PlayerStateType.Shoot || stateType == PlayerStateType.RunShoot ||(stateType == PlayerStateType.Attack && (bePointMoveRight || bePointMoveLeft)) || stateType == PlayerStateType.Sokoban)
        {
            if (jumpCount < 2)
            {
                AfterJumpAttack = false;
                if (jumpCount < 1)
                {
                    if (isGround)
                    {
                        
                        jumpCount++;
                        SetAnimation(PlayerStateType.Jump);
                    }
                }
                else if(animaInfo.IsName("JumpUp1") || (animaInfo.IsName("JumpFly0") && IsCanJumpAttack()))
                {
                    isNextJump = true;
                }
                // jumpCount is 1 right after a first jump as well, so dodge timing is checked on
                // both the first and the second jump.
                if(jumpCount == 1)
                {
                    SetDodgeAction(true);
                }
                SetRemoveSokobanBox();
            }
        }
        else if (stateType == PlayerStateType.Attack)
        {
            CurAttack = 0;
            SetAnimation(PlayerStateType.BackJump);
            SetDodgeAction(true);
        }
        else if(stateType == PlayerStateType.BackJump)
        {
            // During a back jump, holding the direction opposite to the facing queues another back
            // jump and cancels a queued back attack.
            if (bePointMoveLeft && base.transform.forward.z > 0 || bePointMoveRight && base.transform.forward.z < 0)
            {
                willBeBackJump = true;
                BeBackAttack = false;
            }
        }
    }
    /// <summary>
    /// Each state has its own attack route: start or continue the ground combo from Move, queue
    /// during Attack, jump-attack when high enough, queue during a jump attack, or switch a back
    /// jump to a back attack.
    /// </summary>
    public void SetAttack()
    {
        if (beDead()||!beMove ) { return; }
        if ((int)curSpecialType != 0 )
        {
            return;
        }
        if ((int)stateType == 0 && animaInfo.IsName("Move"))
        {
            if (RushAttackTime > 0f)
            {
                SetAnimation(PlayerStateType.RushAttack);
                RushAttackTime = -1f;
            }
            else
            {
                // With three attacks, CurAttack 1 and an open window gives 2; at 2, or once the
                // window has closed, the combo restarts at 0.
                if (curatkTime > 0 && CurAttack + 1 < attacks.Length)
                {
                    CurAttack++;
                    curatkTime = AttackBreakTime;
                }
                else
                {
                    CurAttack = 0;
                    curatkTime = AttackBreakTime;
                }
                animator.SetInteger("NormalAttackI", CurAttack);
                SetAnimation("StateI", PlayerStateType.Attack);
            }
        }
        else if (stateType == PlayerStateType.Attack)
        {
            willAttack = true;
        }
        else if (stateType == PlayerStateType.Jump && IsCanJumpAttack())
        {
            if (curJumpAtkTime > 0f && CurJumpAttack + 1 < Jumpattacks.Length)
            {
                CurJumpAttack++;
            }
            else
            {
                CurJumpAttack = 0;
            }
            curJumpAtkTime = AttackBreakTime;
            SetAnimation(PlayerStateType.JumpAttack);
        }
        else if (stateType == PlayerStateType.JumpAttack)
        {
            if (CurJumpAttack + 1 < Jumpattacks.Length)
            {
                willJumpAttack = true;
            }
            else
            {
                willJumpAttack = false;
            }
        }
        else if(stateType == PlayerStateType.BackJump)
        {
            BeBackAttack = true;
            willBeBackJump = false;
        }
    }
    /// <summary>
    /// The stored direction is kept even when movement is blocked and speed is zeroed.
    /// </summary>
    public void SetMove(float dir)
    {
        MovekeyDir = dir;
        if (beDead() || ((int)curSpecialType != 0 && curSpecialType != SpecialType.Attract) || !beMove)
        {
            curSpeedZ = 0;
            return;
        }

        // During Attack or Skill, the direction only records a pending turn for nextAttack; Skill
        // also stops horizontal motion.
        if (stateType == PlayerStateType.Attack || stateType == PlayerStateType.Skill)
        {
            if (dir < 0)
            {
                if (curTransform.forward.z > 0)
                {
                    BeChangeAttackDir = true;
                    ChangeAttackRight = false;
                }
                else
                {
                    BeChangeAttackDir = false;
                    ChangeAttackRight = false;
                }
            }
            else if (dir > 0)
            {
                if (curTransform.forward.z < 0)
                {
                    BeChangeAttackDir = true;
                    ChangeAttackRight = true;
                }
                else
                {
                    BeChangeAttackDir = false;
                    ChangeAttackRight = false;
                }
            }
            else
            {
                BeChangeAttackDir = false;
                ChangeAttackRight = false;
            }
            if (stateType == PlayerStateType.Skill)
            {
                curSpeedZ = 0;
                isSkillEnter = true;
            }
        }
        else if (stateType == PlayerStateType.JumpAttack && CurJumpAttack < Jumpattacks.Length - 1)
        {
            if (dir < 0)
            {
                curTransform.rotation = Quaternion.LookRotation(-Vector3.forward);
                if (animator.transform.localScale.x > 0f)
                {
                    animator.transform.localScale = new Vector3(-animator.transform.localScale.x, animator.transform.localScale.y, animator.transform.localScale.z);
                }
                isLookRight = false;
            }
            else
            {
                curTransform.rotation = Quaternion.LookRotation(Vector3.forward);
                if (animator.transform.localScale.x < 0f)
                {
                    animator.transform.localScale = new Vector3(-animator.transform.localScale.x, animator.transform.localScale.y, animator.transform.localScale.z);
                }
                isLookRight = true;
            }
            curSpeedZ = 0;
        }
        else if (!LevelManger.Instance.CurIsUsePet && animaInfo.IsName("Skill" + CurSkill + "Middle") && skills[CurSkill].MidSkill.isCanMove)
        {
            if (dir < 0)
            {
                curSpeedZ = -moveSkillSpeed;
            }
            else
            {
                curSpeedZ = moveSkillSpeed;
            }
        }
        else if (((int)stateType == 0 && animaInfo.IsName("Move")) || stateType == PlayerStateType.RunShoot || stateType == PlayerStateType.ShowTime || (stateType == PlayerStateType.Jump && jumpCount != 2 && !isGround) || stateType == PlayerStateType.JumpShoot || (stateType == PlayerStateType.WindAttract && !animaInfo.IsName("WindMiddle")))
        {
            if (dir < 0)
            {
                isRun = true;
                curSpeedZ = moveMode == PlayerMoveMode.RunMode ? -moveSpeed : -walkSpeed;
                ChangeRotation(false);
            }
            else
            {
                isRun = true;
                curSpeedZ = moveMode == PlayerMoveMode.RunMode ? moveSpeed : walkSpeed;
                ChangeRotation(true);
            }
        }
        else if (stateType == PlayerStateType.Sokoban)
        {
            if (base.curTransform.forward.z > 0)
            {
                if (dir > 0)
                {
                    isRun = true;
                    curSpeedZ = walkSpeed;
                }
                else
                {
                    ChangeRotation(false);
                    SetRemoveSokobanBox();
                    SetAnimation(PlayerStateType.Move);
                }
            }
            else
            {
                if (dir < 0)
                {
                    isRun = true;
                    curSpeedZ = -walkSpeed;
                }
                else
                {
                    ChangeRotation(true);
                    SetRemoveSokobanBox();
                    SetAnimation(PlayerStateType.Move);
                }
                
            }
        }
        else if (stateType == PlayerStateType.ClimbWall)
        {
            isRun = false;
            curSpeedZ = 0f;
        }

        else
        {
            curSpeedZ = 0;
        }
    }
    /// <summary>
    /// Facing the requested side while a box is pending starts the push; turning away cancels the
    /// pending push. The model is then mirrored by flipping the animator's x scale to match.
    /// </summary>
    public void ChangeRotation(bool isRight)
    {
        if (isRight)
        {
            if (isLookRight)
            {
                if (isToSokoban)
                {
                    SetToSokoban();
                }
            }
            else
            {
                if (isToSokoban)
                {
                    isToSokoban = false;
                }
            }
            curTransform.rotation = Quaternion.LookRotation(Vector3.forward);
            isLookRight = true;
            if (animator.transform.localScale.x < 0f)
            {
                animator.transform.localScale = new Vector3(-animator.transform.localScale.x, animator.transform.localScale.y, animator.transform.localScale.z);
            }
        }
        else
        {
            if (!isLookRight)
            {
                if (isToSokoban)
                {
                    SetToSokoban();
                }
            }
            else
            {
                if (isToSokoban)
                {
                    isToSokoban = false;
                }
            }
            curTransform.rotation = Quaternion.LookRotation(-Vector3.forward);
            isLookRight = false;
            if (animator.transform.localScale.x > 0f)
            {
                animator.transform.localScale = new Vector3(-animator.transform.localScale.x, animator.transform.localScale.y, animator.transform.localScale.z);
            }
        }
    }
    /// <summary>
    /// Feeds rush-attack double-tap detection first, then stores the held directions that SetJump
    /// reads.
    /// </summary>
    public void SetMoveControlDir(bool right, bool left)
    {
        SetRushAttackTm(left || right, left);
        bePointMoveLeft = left;
        bePointMoveRight = right;
    }
    /// <summary>
    /// The z part becomes knock-back velocity; the y part replaces the vertical speed, which Move
    /// then integrates with gravity.
    /// </summary>
    public override void AddForce(Vector3 dir)
    {
        curForceZ = dir.z;
        curSpeedY = dir.y;
    }
    /// <summary>
    /// Moves by the current knock-back and vertical speed without decay; knock-back is dropped
    /// while immobile or in a special state.
    /// </summary>
    public override void ConstSpeedMove()
    {
        if (!beMove || curSpecialType != SpecialType.None)
        {
            curForceZ = 0;
        }
        if (curForceZ != 0 && CurPlayerDeBuff.ContainsKey(AttackBuff.AttackSlowDown))
        {
            curForceZ *= (1 - CurPlayerDeBuff[AttackBuff.AttackSlowDown].SlowDownSpeedValue);//SlowDown
        }
        moveControl.Move((new Vector3(0, curSpeedY * Time.deltaTime, curForceZ * Time.deltaTime)));
    }
    /// <summary>
    /// Decays knock-back toward zero by curDrag per second and moves along world z by the average
    /// speed: at 10 with drag 20 and dt 0.05, speed becomes 9 and the move is 0.475.
    /// </summary>
    public override void DoForceMove()
    {
        if (Mathf.Abs(curForceZ) > 0.5f)
        {
            float curForceZ1;
            if (curForceZ > 0)
            {
                curForceZ1 = curForceZ - curDrag * Time.deltaTime;
            }
            else
            {
                curForceZ1 = curForceZ + curDrag * Time.deltaTime;
            }

            float speed1 = (curForceZ1 + curForceZ) * 0.5f * Time.deltaTime;
            if (speed1 != 0 && CurPlayerDeBuff.ContainsKey(AttackBuff.AttackSlowDown))
            {
                speed1 *= (1 - CurPlayerDeBuff[AttackBuff.AttackSlowDown].SlowDownSpeedValue);//SlowDown
            }
            curForceZ = curForceZ1;
            // The force keeps decaying while movement is blocked; only the displacement is
            // skipped.
            if (beMove && curSpecialType == SpecialType.None)
            {
                moveControl.Move(Vector3.forward.normalized * speed1);
            }
        }
        else
        {
            curForceZ = 0;
        }
    }
    public void ClimbTheWall(Vector3 moveSpeed)
    {
        moveControl.Move(moveSpeed * Time.deltaTime);
    }


    /// <summary>
    /// Also run by SetRelive, so a revive reloads stats, refills HP and clears dodge and kick
    /// tracking.
    /// </summary>
    private void SetInit()
    {
        if (LevelManger.Instance.isUseAppointRole)
        {
            RoleID = LevelManger.Instance.AppointRolePropertys.RoleID;
            level = LevelManger.Instance.AppointRolePropertys.level;
            weaponID = LevelManger.Instance.AppointRolePropertys.weaponID;
            roleStageI = LevelManger.Instance.AppointRolePropertys.roleStageI;
            weaponLv = LevelManger.Instance.AppointRolePropertys.weaponLv;
            weaponStageI = LevelManger.Instance.AppointRolePropertys.weaponStageI;
        }
        else
        {
            RoleID = DataManager.Instance.curPlayerI;
            level = DataManager.Instance._savePlayers[RoleID].level;
            weaponID = DataManager.Instance._savePlayers[RoleID].weaponI;
            roleStageI = DataManager.Instance._savePlayers[RoleID].stageI;
            weaponLv = DataManager.Instance._savePlayers[RoleID].saveWeapons[weaponID].weaponLevel;
            weaponStageI = DataManager.Instance._savePlayers[RoleID].saveWeapons[weaponID].weaponStageI;
            // RoleID switches to the pet index only after the weapon values above were read with
            // the player's index.
            if (LevelManger.Instance.CurIsUsePet)
            {
                RoleID = DataManager.Instance.curPetI;
            }
        }
        if (!LevelManger.Instance.CurIsUsePet)
        {
        curKOSkill = KOSkills[0];
        }
        // ReadData must run before HP is filled, since HP comes from HpBase.
        ReadData();
        HP = HpBase;
        curHp = HP;

        beMove = true;
        isDead = false;
        CurDodgeEnemyInfos.Clear();
        curAttackCnt = 0;
        leastHpEnemies = new List<Enemy>();
        kickTarget = null;
        CurMoveState = MoveState.Idle;
        curSpecialType = SpecialType.None;
        SetWeapon();
        if (!BeSpecialPlayerOnPet)
        {
            SetShowSword(true);
        }
    }

    /// <summary>
    /// Shows only the sword matching the current save slot's weapon, even when an appointed role
    /// supplies weaponID.
    /// </summary>
    private void SetWeapon()
    {
        for (int i = 0; i < SwordTfs.Length; i++)
        {
            if(i == DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI)
            {
                SwordTfs[i].gameObject.SetActive(true);
            }
            else
            {
                SwordTfs[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Builds the final stats in order: table base, weapon bonus, pet-mode doubling, then the
    /// level's strong multiplier. An atk of 100 with +20 from the weapon becomes 120, 240 in pet
    /// mode, and 360 with a strongMultiple of 1.5.
    /// </summary>
    private void ReadData()
    {
        roleAiID = LevelManger.Instance.CurIsUsePet ? (int)petType : (int)roleType;
        //角色基础数值
        int statRoleI = LevelManger.Instance.isUseAppointRole ? RoleID : DataManager.Instance.curPlayerI;
        HpBase = ConfigData.Instance().roleConfigData[statRoleI][level].life;
        AttackBase = ConfigData.Instance().roleConfigData[statRoleI][level].atk;
        CritRate = ConfigData.Instance().roleConfigData[statRoleI][level].critRate;
        CritDamage = ConfigData.Instance().roleConfigData[statRoleI][level].critDamage;
        DodgeRate = 0f;
        if (LevelManger.Instance.CurIsUsePet)
        {
            moveSpeed = ConfigData.Instance().petConfigData[roleAiID][level].moveSpeed;
        }
        else
        {
            moveSpeed = ConfigData.Instance().roleConfigData[roleAiID][level].moveSpeed;
            KillRate = ConfigData.Instance().roleConfigData[roleAiID][level].killRate;
        }
        //武器加成
        SetWeaponDataAdd();
        //暗杀模式需要增加玩家属性
        if (LevelManger.Instance.CurIsUsePet)
        {
            HpBase *= 2;
            AttackBase *= 2;
            CritRate *= 2;
            CritDamage *= 2;
        }
        if (LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].isStrongPlayer)
        {
            float mult = LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].strongMultiple;
            HpBase *= mult;
            AttackBase *= mult;
            CritRate *= mult;
            CritDamage *= mult;
            DodgeRate *= mult;
            DodgeBonus *= mult;
        }
    }
    /// <summary>
    /// Sums percentage bonuses over owned hallows, then applies each sum once: atk 100 with two
    /// hallows at 0.1 and 0.05 becomes 115.
    /// </summary>
    private void SetHallowDataAdd()
    {
        float HallowAtkAdd = 0f;
        float HallowHpAdd = 0f;
        float HallowCritRateAdd = 0f;
        float HallowCritDamageAdd = 0f;
        float HallowDodgeRateAdd = 0f;
        for (int i = 0; i < ConfigData.Instance().hallowConfigData.Count; i++)
        {
            if ((bool)DataManager.Instance._saveHallows[i].isHave)
            {
                HallowAtkAdd += ConfigData.Instance().hallowConfigData[i][DataManager.Instance._saveHallows[i].hallowLevel].atkAddPercent;
                HallowHpAdd += ConfigData.Instance().hallowConfigData[i][DataManager.Instance._saveHallows[i].hallowLevel].lifeAddPercent;
                HallowCritRateAdd += ConfigData.Instance().hallowConfigData[i][DataManager.Instance._saveHallows[i].hallowLevel].critRateAddPercent;
                HallowCritDamageAdd += ConfigData.Instance().hallowConfigData[i][DataManager.Instance._saveHallows[i].hallowLevel].critDamageAddPercent;
                HallowDodgeRateAdd += ConfigData.Instance().hallowConfigData[i][DataManager.Instance._saveHallows[i].hallowLevel].dodgeRateAddPercent;
            }
        }
        AttackBase += AttackBase * HallowAtkAdd;
        HpBase += HpBase * HallowHpAdd;
        CritRate += CritRate * HallowCritRateAdd;
        CritDamage += CritDamage * HallowCritDamageAdd;
        DodgeRate += DodgeRate * HallowDodgeRateAdd;
        DebugUtil.Info("圣器增益加成：hallowAtk=" + HallowAtkAdd + ";  hallowHp=" + HallowHpAdd + ";  hallowCritRate=" + HallowCritRateAdd + ";  hallowCritDamage=" + HallowCritDamageAdd + ";  hallowDodgeRate=" + HallowDodgeRateAdd, true);
    }
    /// <summary>
    /// Adds only when the weapon is owned. Life, atk, crit rate and dodge are flat additions, while
    /// crit damage is scaled: 0.5 with critDamageAdd 0.2 becomes 0.6.
    /// </summary>
    private void SetWeaponDataAdd()
    {
        weaponAiID = DataManager.Instance.curPlayerI * DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons.Length + weaponID; if ((bool)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[weaponID].isHave) { HpBase += ConfigData.Instance().equipConfigData[weaponAiID][weaponStageI][weaponLv].lifeAdd; AttackBase += ConfigData.Instance().equipConfigData[weaponAiID][weaponStageI][weaponLv].atkAdd; CritRate += ConfigData.Instance().equipConfigData[weaponAiID][weaponStageI][weaponLv].critRateAdd; CritDamage += CritDamage * ConfigData.Instance().equipConfigData[weaponAiID][weaponStageI][weaponLv].critDamageAdd; DodgeRate += ConfigData.Instance().equipConfigData[weaponAiID][weaponStageI][weaponLv].dodgeRateAdd; }
    }
    /// <summary>
    /// Each owned pet adds a tenth of its table life and atk at its saved level.
    /// </summary>
    private void SetPetDataAdd()
    {
        for (int i = 0; i < DataManager.Instance._savePets.Length; i++)
        {
            if ((bool)DataManager.Instance._savePets[i].isHave)
            {
                int sltemp = i;
                HpBase += ConfigData.Instance().petConfigData[sltemp][DataManager.Instance._savePets[i].petLevel].life / 10; AttackBase += ConfigData.Instance().petConfigData[sltemp][DataManager.Instance._savePets[i].petLevel].atk / 10;
            }
        }
    }
    /// <summary>
    /// Passes per-step damage values to each skill step's RoleSpawn. "1.2,30;0.8,10" gives step 0
    /// (1.2, 30) and step 1 (0.8, 10), while a single "1.2,30" reaches step 0 only. The first skill
    /// with no config row stops the whole loop.
    /// </summary>
    private void SetSkillAttackData()
    {
        for (int i = 0; i < skills.Length; i++)
        {
            int skillID = (int)skills[i].MidSkill.skillTypeId;
            if (skillID >= ConfigData.Instance().skillDamageConfigData.Count)
            {
                DebugUtil.Error("找不到技能" + skillID + ",技能xml表有问题，策划请检查配置表", true);
                break;
            }
            int skillLevel = DataManager.Instance._savePlayers[RoleID].saveSkills[i].skillLevel;
            if (ConfigData.Instance().skillDamageConfigData[skillID][skillLevel] == null || ConfigData.Instance().skillDamageConfigData[skillID].Count == 0)
            {
                DebugUtil.Error(ConfigData.Instance().skillDamageConfigData[skillID][skillLevel].name + ",技能xml表有问题，策划请检查配置表,找不到技能等级" + skillLevel + "的数值", true);
                break;
            }
            string damagePointAmountTemp = ConfigData.Instance().skillDamageConfigData[skillID][skillLevel].damagePointAmount;
            if (damagePointAmountTemp == null)
            {
                DebugUtil.Error(ConfigData.Instance().skillDamageConfigData[skillID][skillLevel].name + ",等级" + skillLevel + "没有配置DamagePoints", true);
            }
            else if (damagePointAmountTemp.Contains(";"))
            {
                string[] amouAttrs = damagePointAmountTemp.Split(';');
                for (int j = 0; j < skills[i].MidSkill.SkillSteps.Length; j++)
                {
                    if (j < amouAttrs.Length && amouAttrs[j].Contains(","))
                    {
                        string[] amouAttr = amouAttrs[j].Split(',');
                        if (skills[i].MidSkill.SkillSteps[j].skillStepTF.GetComponent<RoleSpawn>() != null)
                        {
                            // InvariantCulture makes "1.2" parse as one point two whatever the
                            // device locale.
                            skills[i].MidSkill.SkillSteps[j].skillStepTF.GetComponent<RoleSpawn>().setParma(float.Parse(amouAttr[0], CultureInfo.InvariantCulture), float.Parse(amouAttr[1], CultureInfo.InvariantCulture));
                        }
                    }
                }
            }
            else if (skills[i].MidSkill.SkillSteps.Length >= 1 && damagePointAmountTemp.Contains(","))
            {
                string[] amouAttr = damagePointAmountTemp.Split(',');
                if (skills[i].MidSkill.SkillSteps[0].skillStepTF.GetComponent<RoleSpawn>() != null)
                {
                    skills[i].MidSkill.SkillSteps[0].skillStepTF.GetComponent<RoleSpawn>().setParma(float.Parse(amouAttr[0], CultureInfo.InvariantCulture), float.Parse(amouAttr[1], CultureInfo.InvariantCulture));
                }
            }
        }
    }


    /// <summary>
    /// Gate for every state change. Dead may only go to WillDead or Relive, WillDead only to
    /// Relive, and Relive only to state 0. Leaving Sokoban (except into ClimbWall), Attack or
    /// RushAttack also clears the box, attack hitboxes or rush objects, including when the same
    /// state is re-entered.
    /// </summary>
    private bool CheckCanChageState(PlayerStateType type)
    {
        switch (stateType)
        {
            case PlayerStateType.Dead:
                if (type != PlayerStateType.WillDead && type != PlayerStateType.Relive)
                {
                    return false;
                }
                break;
            case PlayerStateType.WillDead:
                if (type != PlayerStateType.Relive)
                {
                    return false;
                }
                break;
            case PlayerStateType.Relive:
                if ((int)type != 0)
                {
                    return false;
                }
                break;
            case PlayerStateType.Sokoban:
                if (type != PlayerStateType.ClimbWall)
                {
                    SetRemoveSokobanBox();
                }
                break;
            case PlayerStateType.Attack:
                for (int i = 0; i < attacks.Length; i++)
                {
                    attacks[i].gameObject.SetActive(false);
                }
                break;
            case PlayerStateType.RushAttack:
                playerRushAttack.gameObject.SetActive(false);
                if (adsorbSkillObj)
                {
                    adsorbSkillObj.SetAdsorbEnd();
                }
                break;
        }
        return true;
    }
    /// <summary>
    /// Maps each state to a clip name and plays it from the start; states without a case change
    /// stateType but play nothing.
    /// </summary>
    public void SetAnimation(PlayerStateType type)
    {
        if (!CheckCanChageState(type)) { return; }
        stateType = type;
        string aniStr = string.Empty;
        switch (type)
        {
            case PlayerStateType.ComeIn:
                aniStr = "ComeIn";
                CurMoveState = MoveState.Idle;
                break;
            case PlayerStateType.Move:
                aniStr = "Move";
                break;
            // With jumpCount 0 (for example when falling) it plays JumpFly0 and counts one jump;
            // SetJump raises the count before calling, so a pressed first jump plays JumpUp1 and a
            // second JumpUp2.
            case PlayerStateType.Jump:
                if (jumpCount == 0)
                {
                    aniStr = "JumpFly0";
                    Instance.IsPlayerAlreadUp = true;
                    jumpCount++;
                }
                else
                {
                    aniStr = AfterJumpAttack ? "JumpFly0" : "JumpUp" + (jumpCount);
                    if (AfterJumpAttack)
                    {
                        Instance.IsPlayerAlreadUp = true;
                    }
                }
                break;
            case PlayerStateType.BackJump:
                aniStr = "BackJump";
                break;
            case PlayerStateType.JumpAttack:
                aniStr = "JumpAttack" + Instance.CurJumpAttack;
                break;
            case PlayerStateType.Attack:
                aniStr = "Attack" + CurAttack;
                break;
            case PlayerStateType.RushAttack:
                aniStr = "RushAttack";
                break;
            case PlayerStateType.Hurt:
                aniStr = "Hurt" + (curHurtI + 1);
                break;
            case PlayerStateType.WakeUp:
                aniStr = "WakeUp";
                break;
            case PlayerStateType.Skill:
                if (skills[CurSkill].isHavePre)
                {
                    aniStr = "Skill" + CurSkill + "Pre";
                }
                else
                {
                    aniStr = "Skill" + CurSkill;
                }
                break;
            case PlayerStateType.FatalSkill:
                aniStr = "FatalSkill";
                break;
            case PlayerStateType.Win:
                aniStr = "Win0";
                break;
            case PlayerStateType.Dead:
                if (BeDeadByHp)
                {
                    aniStr = "Dead2";
                }
                else
                {
                    aniStr = "Dead1";
                }
                isDead = true;
                break;
            case PlayerStateType.Relive:
                aniStr = "Relive";
                break;
            case PlayerStateType.RunShoot:
                aniStr = "RunShoot";
                break;
            case PlayerStateType.JumpShoot:
                aniStr = "JumpShoot";
                break;
            case PlayerStateType.ShowTime:
                aniStr = "ShowTime";
                break;
            case PlayerStateType.CG1:
                aniStr = "CG1";
                break;
            case PlayerStateType.CG2:
                aniStr = "CG2";
                break;
            case PlayerStateType.WillDead:
                aniStr = "WillDead";
                break;
            case PlayerStateType.QTE:
                if (CurQTEState == QTEStateType.QTEStart)
                {
                    aniStr = "QTEStart";
                }
                else if (CurQTEState == QTEStateType.QTEEnd)
                {
                    aniStr = "QTEEnd";
                }
                else
                {
                    aniStr = "QTERun" + CurQTERun.ToString();
                }
                break;
            case PlayerStateType.Bind:
                aniStr = "BindStart";
                break;
            case PlayerStateType.Stand:
                aniStr = "Stand";
                break;
            case PlayerStateType.Down:
                aniStr = "Down";
                break;
            case PlayerStateType.Shoot:
                aniStr = "Shoot";
                break;
            case PlayerStateType.DownShoot:
                aniStr = "DownShoot";
                break;
            case PlayerStateType.RaceRun:
                aniStr = "RaceRun";
                break;
            case PlayerStateType.BackFly:
                aniStr = "BackFly";
                break;
            case PlayerStateType.SpecialSkill:
                aniStr = "SpecialSkill";
                break;
            case PlayerStateType.Adsorption:
                aniStr = "Adsorption";
                break;
            case PlayerStateType.Controlled:
                aniStr = "Controlled";
                break;
            case PlayerStateType.BeBitten:
                aniStr = "BittenStart";
                break;
            case PlayerStateType.Stun:
                aniStr = "Stun";
                break;
            case PlayerStateType.WindAttract:
                aniStr = "WindIdle";
                break;
            case PlayerStateType.Sokoban:
                aniStr = "SokobanReady";
                break;
            case PlayerStateType.ClimbWall:
                // Picks the low climb when the box top is at most ClimbWallPropertys[1].ClimbHight
                // above the ground under the player; SokobanBox must be set.
                if((SokobanBox.TheHighPointPos - GetPlayerRealStandPos().y) <= ClimbWallPropertys[1].ClimbHight)
                {
                    aniStr = "ClimbWallLow";
                }
                else
                {
                    aniStr = "ClimbWallHigh";
                }
                break;
            case PlayerStateType.Plot:
                switch (plotMoveType)
                {
                    case PlotMoveType.PlotRun:
                        aniStr = "PlotRun";
                        break;
                    case PlotMoveType.PlotWalk:
                        aniStr = "PlotWalk";
                        break;
                    case PlotMoveType.PlotRollLoop:
                        aniStr = "PlotRollLoop";
                        break;
                    case PlotMoveType.PlotClimbH:
                        aniStr = "PlotClimbH";
                        break;
                    case PlotMoveType.PlotClimbL:
                        aniStr = "PlotClimbL";
                        break;
                }
                break;
            case PlayerStateType.OpenDoor:
                if (OpenDoorI == 0)
                {
                    aniStr = isOrganPosition ? "Open0_Open" : "Open0_Close";
                }
                else
                {
                    aniStr = "Open" + OpenDoorI;
                }
                break;
            case PlayerStateType.RollLoop:
                aniStr = "RollLoop" + rollLoopI;
                break;
            case PlayerStateType.ChangeWolfMan:
                aniStr = "ChangeWolfMan";
                break;
            case PlayerStateType.WolfToNormal:
                aniStr = "WolfToNormal";
                break;
        }
        // Entering Move also resets StateI and WalkSpeed, so parameter-driven transitions start
        // again from idle.
        if (!string.IsNullOrEmpty(aniStr))
        {
            PlayAnimation(aniStr);
            if (aniStr == "Move")
            {
                animator.SetInteger("StateI", 0);
                animator.SetFloat("WalkSpeed", 0);
            }
        }
        if (stateType != PlayerStateType.Attack)
        {
            BeChangeAttackDir = false;
        }
    }
    /// <summary>
    /// Counts WillDead as dead even while HP is still positive.
    /// </summary>
    public bool beDead()
    {
        if (curHp <= 0 || stateType == PlayerStateType.WillDead)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// beHp is not read: BeDeadByHp is set true every time, so Dead2 plays. A bound player is first
    /// moved back to the x saved in SpecialTypeOriPos.
    /// </summary>
    public void SetDead(bool beHp)
    {
        if (curSpecialType == SpecialType.Bind)
        {
            Tool.SetPositionX(curTransform, SpecialTypeOriPos.x);
        }

        BeDeadByHp = true;
        SetAnimation(PlayerStateType.Dead);
    }
    /// <summary>
    /// Relive is set first because only Dead or WillDead accept it; SetInit then refills HP, every
    /// debuff effect is hidden, and the game resumes.
    /// </summary>
    public void SetRelive()
    {
        SetAnimation(PlayerStateType.Relive);
        SetInit();
        SetHideBuff(AttackBuff.AttackFire);
        SetHideBuff(AttackBuff.AttackIce);
        SetHideBuff(AttackBuff.AttackSlowDown);
        SetHideBuff(AttackBuff.AttackThunder);
        SetHideBuff(AttackBuff.AttackTosic);
        CurPlayerDeBuff.Clear();

        listDebuff.Clear();
        LevelManger.Instance.curReviveNum++;
        GameManager.Instance.gamestate = GameState.GameRun;
    }
    /// <summary>
    /// AttackBase 200, argument 1.5 and value 20 give 320; a crit with CritDamage 0.5 gives 480.
    /// </summary>
    public override float GetDamage(float AttackArgument, float Value, bool isCritical)
    {
        float damage = AttackBase * AttackArgument + Value;
        if (isCritical)
        {
            damage += damage * CritDamage;
        }
        return damage;
    }
    public override bool GetDamageIsCritical()
    {
        if (CritRate > 0)
        {
            // The integer roll runs from 1 to 99, so a CritRate of 0.25 succeeds on 1 through 24.
            int rateTemp = Random.Range(1, 100);
            if (rateTemp < CritRate * 100)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Turning movement off also ends the run flag.
    /// </summary>
    public void SetMove(bool beMove)
    {
        this.beMove = beMove;
        if (!beMove)
        {
            isRun = false;
        }
    }
    /// <summary>
    /// Allowed when the dodge bar is full, the chance permission is active, or no dodge is
    /// consumed, and only while no special state is active.
    /// </summary>
    public bool BeCanUseFatalSkill(bool isConsumeDodge)
    {
        if (LevelManger.Instance.CurDodgeRate >= LevelManger.Instance.MaxDodgeNum || useFatalOnRate || !isConsumeDodge)
        {
            if ((int)curSpecialType == 0)
            {
                return true;
            }
        }
        return false;
    }
    public void SetInitFatalSkill()
    {
        useFatalOnRate = false;
        LevelManger.Instance.CurDodgeRate = 0f;
    }
    /// <summary>
    /// The permission timer runs only while the bar is below max. The scan then stops at the first
    /// on-screen living enemy below UseFatalOnEnemyHpRate and rolls once: a KillRate of 0.2
    /// succeeds on rolls 1 to 19.
    /// </summary>
    public void CheckUseFatalOnRate()
    {
        if (LevelManger.Instance.CurDodgeRate < LevelManger.Instance.MaxDodgeNum && useFatalOnRate)
        {
            curFatalOnRateShowTime -= Time.deltaTime;
            if (curFatalOnRateShowTime <= 0)
            {
                useFatalOnRate = false;
            }
        }
        if (LevelManger.Instance.CurDodgeRate >= LevelManger.Instance.MaxDodgeNum || useFatalOnRate)
        {
            return;
        }
        for (int i = 0; i < LevelManger.Instance.LevelEnemys.Count; i++)
        {
            if(CameraManager.Instance.CheckIsInCamera(LevelManger.Instance.LevelEnemys[i].transform) && LevelManger.Instance.LevelEnemys[i].curHp > 0f && (LevelManger.Instance.LevelEnemys[i].curHp / LevelManger.Instance.LevelEnemys[i].HP) < UseFatalOnEnemyHpRate)
            {
                float rateTemp = Random.Range(1, 100);
                if (rateTemp < KillRate * 100)
                {
                    useFatalOnRate = true;
                    curFatalOnRateShowTime = FatalOnRateShowTime;
                }
                return;
            }
        }
    }
    /// <summary>
    /// Hit test for the player's attacks. Distance is 3D, except for QiJieLa, which uses the signed
    /// z gap. A shield closer than the enemy along the facing blocks the hit (AlaDuoSi ignores
    /// shields). Otherwise a hit lands within damageR if the enemy is under 0.5 away, within 90° of
    /// the facing, or the attack is round.
    /// </summary>
    public bool BeAttackEnemy(Enemy enemy, float damageR, bool isAttackRound)
    {
        float DistanceTemp = 0f;
        if (enemy.enemyType != EnemyType.QiJieLa)
        {
            DistanceTemp = Vector3.Distance(curTransform.position, enemy.curTransform.position);
        }
        else
        {
            DistanceTemp = enemy.curTransform.position.z - curTransform.position.z;
        }
        if (enemy.enemyType != EnemyType.AlaDuoSi && Physics.Raycast(curTransform.position, curTransform.forward, out Hit1, damageR, (int)ConstData.ShieldLayerMask))
        {
            if (Mathf.Abs(DistanceTemp) > Mathf.Abs(Hit1.transform.position.z - curTransform.position.z))
            {
                return false;
            }
        }
        if (Mathf.Abs(DistanceTemp) < damageR)
        {
            if (Mathf.Abs(DistanceTemp) < 0.5f || Vector3.Angle(curTransform.forward, (enemy.curTransform.position - curTransform.position)) < 90f || isAttackRound)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Pet mode never dodges; a DodgeRate of 0.1 succeeds on integer rolls 1 to 10.
    /// </summary>
    private bool BeDodgeAttack()
    {
        if (DodgeRate == 0 || LevelManger.Instance.CurIsUsePet)
        {
            return false;
        }
        float DodgeRateTemp = Random.Range(1, 100);
        if (DodgeRateTemp <= DodgeRate * 100)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Under LockScreen, z is clamped between the camera limits; then any active door pushes the
    /// player back to 1 unit inside it, and this needs at least two door entries.
    /// </summary>
    private void CheckLockScene()
    {
        //锁场景
        if (CameraManager.Instance.followType == CameraFollowType.LockScreen)
        {
            float LockLeftX = CameraManager.Instance.LimitminZ.position.z;
            float LockRightX = CameraManager.Instance.LimitmaxZ.position.z;
            if (base.transform.position.z < LockLeftX)
            {
                base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, LockLeftX);
            }
            else if (base.transform.position.z > LockRightX)
            {
                base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, LockRightX);
            }
        }
        //门的x移动
        if (LevelManger.Instance.doorTFs == null || LevelManger.Instance.doorTFs.Length < 2)
        {
            return;
        }
        if (LevelManger.Instance.doorTFs[0] != null && LevelManger.Instance.doorTFs[0].gameObject.activeSelf)
        {
            if (LevelManger.Instance.doorTFs[0].position.z + 1f > base.transform.position.z)
            {
                base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, LevelManger.Instance.doorTFs[0].position.z + 1f);
            }
        }
        if (LevelManger.Instance.doorTFs[1] != null && LevelManger.Instance.doorTFs[1].gameObject.activeSelf)
        {
            if (LevelManger.Instance.doorTFs[1].position.z - 1f < base.transform.position.z)
            {
                base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, LevelManger.Instance.doorTFs[1].position.z - 1f);
            }
        }
    }
    /// <summary>
    /// Opens dodge tracking for an enemy at the start of its attack with the radius the player must
    /// leave; a repeated start leaves the existing entry unchanged, and a stop only ends the timing
    /// window.
    /// </summary>
    public void SetDodge(bool beStart, RoleBase enemy, float dodgeR = 0)
    {
        if (CurDodgeEnemyInfos.ContainsKey(enemy.name))
        {
            if (!beStart)
            {
                CurDodgeEnemyInfos[enemy.name].beStartDodgeTime = false;
            }
        }
        else
        {
            if (beStart)
            {
                DodgeEnemyInfo info = new DodgeEnemyInfo();
                info.beDodgeActionStart = true;
                info.beDodgeActionSuccess = false;
                info.beStartDodgeTime = true;
                info.dodgeTargetEnemy = (Enemy)enemy;
                info.needDodgeR = dodgeR;
                CurDodgeEnemyInfos.Add(enemy.name, info);
            }
        }
    }
    /// <summary>
    /// Grants DodgeBonus when the escape finished in time, or when it started and the player is
    /// still airborne or back-jumping; the entry is removed either way.
    /// </summary>
    public void SetDodgeSuccess(bool success, RoleBase enemy)
    {
        if (!CurDodgeEnemyInfos.ContainsKey(enemy.name))
        {
            return;
        }
        if (success)
        {
            if (CurDodgeEnemyInfos[enemy.name].beDodgeActionSuccess || (CurDodgeEnemyInfos[enemy.name].beDodgeActionStart && (stateType == PlayerStateType.Jump || stateType == PlayerStateType.JumpAttack || stateType == PlayerStateType.BackJump)))
            {
                LevelManger.Instance.CurDodgeRate += DodgeBonus;
                LevelManger.Instance.curLevelDodgeAttackCnt++;
                DebugUtil.Debug("闪避成功  闪避值增加：" + DodgeBonus + "，---当前闪避值：" + LevelManger.Instance.CurDodgeRate, true);
            }
        }
        CurDodgeEnemyInfos[enemy.name].beStartDodgeTime = false;
        CurDodgeEnemyInfos[enemy.name].beDodgeActionStart = false;
        CurDodgeEnemyInfos[enemy.name].beDodgeActionSuccess = false;
        CurDodgeEnemyInfos.Remove(enemy.name);
    }
    public void SetDodgeAction(bool beStart)
    {
        // Assigning fields through the indexer compiles only for a reference type, so the stored
        // objects change in place and enumerating Keys stays valid.
        foreach (string key in CurDodgeEnemyInfos.Keys)
        {
            if (CurDodgeEnemyInfos[key].beStartDodgeTime)
            {
                float DistanceBetween = Vector3.Distance(base.transform.position, CurDodgeEnemyInfos[key].dodgeTargetEnemy.transform.position);
                // A dodge starts only when the enemy faces the player (player at or past its z in
                // the direction it looks) and is within needDodgeR; otherwise the start flag is
                // cleared.
                if (CurDodgeEnemyInfos[key].dodgeTargetEnemy.IsLookRight)
                {
                    if (CurDodgeEnemyInfos[key].dodgeTargetEnemy.transform.position.z <= base.transform.position.z && Mathf.Abs(DistanceBetween) <= CurDodgeEnemyInfos[key].needDodgeR)
                    {
                        CurDodgeEnemyInfos[key].beDodgeActionStart = true;
                        continue;
                    }
                }
                else if (!CurDodgeEnemyInfos[key].dodgeTargetEnemy.IsLookRight)
                {
                    if (CurDodgeEnemyInfos[key].dodgeTargetEnemy.transform.position.z >= base.transform.position.z && Mathf.Abs(DistanceBetween) <= CurDodgeEnemyInfos[key].needDodgeR)
                    {
                        CurDodgeEnemyInfos[key].beDodgeActionStart = true;
                        continue;
                    }
                }
                CurDodgeEnemyInfos[key].beDodgeActionStart = false;
            }
        }
    }
    /// <summary>
    /// A started dodge succeeds once the player is farther from the enemy than needDodgeR.
    /// </summary>
    public void SetDodgeActionEnd()
    {
        foreach (string key in CurDodgeEnemyInfos.Keys)
        {
            if (CurDodgeEnemyInfos[key].beStartDodgeTime && CurDodgeEnemyInfos[key].beDodgeActionStart)
            {
                float DistanceBetween = Vector3.Distance(base.transform.position, CurDodgeEnemyInfos[key].dodgeTargetEnemy.transform.position);
                if (CurDodgeEnemyInfos[key].beDodgeActionStart && Mathf.Abs(DistanceBetween) > CurDodgeEnemyInfos[key].needDodgeR)
                {
                    CurDodgeEnemyInfos[key].beDodgeActionSuccess = true;
                    CurDodgeEnemyInfos[key].beDodgeActionStart = false;
                }
            }
        }
    }
    /// <summary>
    /// With DodgeAddAttackCnt 3 and attackDodgeAddNum 10, every third call adds 10 to the bar,
    /// capped at MaxDodgeNum.
    /// </summary>
    public void SetAddDodge()
    {
        curAttackCnt++;
        if (curAttackCnt >= DodgeAddAttackCnt)
        {
            LevelManger.Instance.CurDodgeRate += attackDodgeAddNum;
            if (LevelManger.Instance.CurDodgeRate >= LevelManger.Instance.MaxDodgeNum)
            {
                LevelManger.Instance.CurDodgeRate = LevelManger.Instance.MaxDodgeNum;
            }
            curAttackCnt = 0;
        }
    }
    /// <summary>
    /// The integer roll from 0 to 99 is divided by 100, so a rate of 0.25 succeeds on 25 of 100
    /// values.
    /// </summary>
    public bool BeAttackBuff(float attackBuffRate)
    {
        float rateTemp = Random.Range(0, 100);
        if (rateTemp / 100 < attackBuffRate)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Spawns one-shot effects at the player and shows persistent ones, passing the animation name
    /// to any AdsorbSkill among them.
    /// </summary>
    public void CheckEffectPoint(string aniName,EffectPoint effectPoint)
    {
        for(int i = 0;i < effectPoint.effectIns.Length;i++)
        {
            ResourcePool.Instance.Spawn(effectPoint.effectIns[i], Instance.curTransform.position, Quaternion.identity);
        }
        for(int i = 0;i < effectPoint.effectShow.Length;i++)
        {
            effectPoint.effectShow[i].SetActive(true);
            if (effectPoint.effectShow[i].GetComponent<AdsorbSkill>())
            {
                effectPoint.effectShow[i].GetComponent<AdsorbSkill>().SetAdsorbFunction(aniName);
            }
        }
    }
    /// <summary>
    /// Uses the first player debuff config entry for this type; the value is numBase plus
    /// numAddWithLevel times level, so 5 + 2 × 3 = 11 at level 3.
    /// </summary>
    private void setDebuff(int buffLV, AttackBuff debuff)
    {
        thisDebuffEffects = DataManager.Instance.getDebuffEffects(BiontType.Player);
        if (thisDebuffEffects == null) { return; }
        for (int i = 0; i < thisDebuffEffects.Length; i++)
        {
            if (thisDebuffEffects[i].attackBuff == debuff)
            {
                curPlayerDebuff = new RoleBaseDebuff();
                curPlayerDebuff.ab = debuff;
                curPlayerDebuff.DebuffTm = thisDebuffEffects[i].debuffTm;
                DebugUtil.Warning("主角受buff攻击伤害" + debuff.ToString(), true);
                debuffObj = thisDebuffEffects[i].effect;
                switch (debuff)
                {
                    case AttackBuff.AttackFire:
                        curPlayerDebuff.ReducingIntervalTm = thisDebuffEffects[i].intervalTm;
                        curPlayerDebuff.ReducingValue = thisDebuffEffects[i].numBase + thisDebuffEffects[i].numAddWithLevel * buffLV;
                        break;
                    case AttackBuff.AttackThunder:
                        curPlayerDebuff.ReducingValue = thisDebuffEffects[i].numBase + thisDebuffEffects[i].numAddWithLevel * buffLV;
                        break;
                    case AttackBuff.AttackTosic:
                        curPlayerDebuff.ReducingIntervalTm = thisDebuffEffects[i].intervalTm;
                        curPlayerDebuff.ReducingValue = thisDebuffEffects[i].numBase + thisDebuffEffects[i].numAddWithLevel * buffLV;
                        break;
                    case AttackBuff.AttackSlowDown:
                        curPlayerDebuff.SlowDownSpeedValue = thisDebuffEffects[i].numBase + thisDebuffEffects[i].numAddWithLevel * buffLV;
                        break;
                }
                // Starting the tick clock now makes the first fire or toxic damage land one
                // interval later.
                curPlayerDebuff.ReducingTm = Time.time;
                // Reapplying keeps and reactivates the existing effect object; a new type spawns
                // one, remembers its pool parent and attaches it to the player.
                if (CurPlayerDeBuff.ContainsKey(debuff))
                {
                    curPlayerDebuff.DebuffTFObj = CurPlayerDeBuff[debuff].DebuffTFObj;
                    if (!curPlayerDebuff.DebuffTFObj.gameObject.activeSelf)
                    {
                        curPlayerDebuff.DebuffTFObj.gameObject.SetActive(true);
                    }
                    CurPlayerDeBuff[debuff] = curPlayerDebuff;
                }
                else
                {
                    if (debuffObj)
                    {
                        curPlayerDebuff.DebuffTFObj = ResourcePool.Instance.Spawn(debuffObj, curTransform.position, Quaternion.identity);
                        if (curPlayerDebuff.DebuffTFObj.parent)
                        {
                            DebuffParentTF = curPlayerDebuff.DebuffTFObj.parent;
                        }
                        curPlayerDebuff.DebuffTFObj.SetParent(base.transform);
                    }
                    CurPlayerDeBuff.Add(debuff, curPlayerDebuff);

                }
                break;
            }
        }
        // The list is rebuilt even when no config entry matched.
        listDebuff.Clear();
        foreach (AttackBuff dbf in CurPlayerDeBuff.Keys)
        {
            listDebuff.Add(CurPlayerDeBuff[dbf]);
        }
    }
    /// <summary>
    /// Fire and toxic deal ticks, and thunder and slowdown only expire; list items are the same
    /// objects as the dictionary values, so lowering DebuffTm here affects both.
    /// </summary>
    private void setCheckCurDebuff()
    {
        if (isDead)
        {
            return;
        }
        for (int i = 0; i < listDebuff.Count; i++)
        {
            switch (listDebuff[i].ab)
            {
                case AttackBuff.AttackFire:
                    SetCheckFireBuff(listDebuff[i].ab);
                    break;
                case AttackBuff.AttackThunder:
                    break;
                case AttackBuff.AttackTosic:
                    SetCheckTosicBuff(listDebuff[i].ab);
                    break;
                case AttackBuff.AttackSlowDown:
                    break;
            }
            if (listDebuff[i].DebuffTm > 0)
            {
                listDebuff[i].DebuffTm -= Time.deltaTime;
            }
            else
            {
                SetHideBuff(listDebuff[i].ab);
            }
        }
        // Expired entries were removed from the dictionary inside the loop, so the list is rebuilt
        // when the counts differ.
        if (listDebuff.Count != CurPlayerDeBuff.Count)
        {
            listDebuff.Clear();
            foreach (AttackBuff dbf in CurPlayerDeBuff.Keys)
            {
                listDebuff.Add(CurPlayerDeBuff[dbf]);
            }
        }

    }
    /// <summary>
    /// At interval 1 and value 11, HP 100 falls to 89 after one second; a shield absorbs ticks with
    /// the same overflow rule as ReceiveAttack.
    /// </summary>
    private void SetCheckFireBuff(AttackBuff ab)
    {
        // Death here needs HP strictly below 0.
        if (curHp < 0)
        {
            SetDead(true);
        }
        else
        {
            if (Time.time >= (CurPlayerDeBuff[ab].ReducingTm + CurPlayerDeBuff[ab].ReducingIntervalTm))
            {
                if (petShield != null)
                {
                    petShield.curLife -= CurPlayerDeBuff[ab].ReducingValue;
                    if (petShield.curLife <= 0f)
                    {
                        if (curSpecialType != SpecialType.BindStart)
                        {
                            curHp += petShield.curLife;
                        }
                        petShield.SetPlayHitAc(true);
                        petShield.gameObject.SetActive(false);
                    }
                }
                else
                {
                    curHp -= CurPlayerDeBuff[ab].ReducingValue;
                }
                CurPlayerDeBuff[AttackBuff.AttackFire].ReducingTm = Time.time;
            }
        }
    }
    /// <summary>
    /// Same tick rule as fire, applied to the toxic entry.
    /// </summary>
    private void SetCheckTosicBuff(AttackBuff ab)
    {
        if (curHp < 0)
        {
            SetDead(true);
        }
        else
        {
            if (Time.time >= (CurPlayerDeBuff[ab].ReducingTm + CurPlayerDeBuff[ab].ReducingIntervalTm))
            {
                if (petShield != null)
                {
                    petShield.curLife -= CurPlayerDeBuff[ab].ReducingValue;
                    if (petShield.curLife <= 0f)
                    {
                        if (curSpecialType != SpecialType.BindStart)
                        {
                            curHp += petShield.curLife;
                        }
                        petShield.SetPlayHitAc(true);
                        petShield.gameObject.SetActive(false);
                    }
                }
                else
                {
                    curHp -= CurPlayerDeBuff[ab].ReducingValue;
                }
                CurPlayerDeBuff[AttackBuff.AttackTosic].ReducingTm = Time.time;
            }
        }
    }
    /// <summary>
    /// The effect goes back to the pool parent and is hidden only if a parent was recorded; the
    /// entry is removed either way.
    /// </summary>
    private void SetHideBuff(AttackBuff ab)
    {
        if (CurPlayerDeBuff.ContainsKey(ab))
        {
            if (DebuffParentTF != null)
            {
                CurPlayerDeBuff[ab].DebuffTFObj.SetParent(DebuffParentTF);
                CurPlayerDeBuff[ab].DebuffTFObj.gameObject.SetActive(false);
            }
            CurPlayerDeBuff.Remove(ab);
        }
    }
    private void SetDebuffState(AttackBuff attackBuff)
    {
    }


    #region 医生的QTE部分
    /// <summary>
    /// CurQTEs.CurQTEBoss must be set through SetQTEBoss before starting. The start saves the
    /// position and rotation that QteMove restores, stops knock-back, freezes the camera and
    /// switches music. Both start and end reset the QTE speed and re-enter QTE with the clip chosen
    /// by CurQTEState.
    /// </summary>
    public void SetQTEStart(bool beStart)
    {
        BeStartQTE = beStart;
        if (BeStartQTE)
        {
            CurQTEState = QTEStateType.QTEStart;
            GetQTEBoss();
            isSetQteUp = false;
            pointBeforeQte = curTransform.position;
            rotationBeforeQte = curTransform.rotation;
            AddForce(Vector3.zero);
            CameraManager.Instance.SetStopCamera(true);
            SoundManager.self.SetPlayBgAC(SoundManager.self.bg_Qte);
        }
        else
        {
            CurQTEState = QTEStateType.QTEEnd;
            qteCamera.GetComponent<Animator>().Play("qteEnd", -1, 0f);
            if (CurQTEs.CurQTEBoss)
            {
                CurQTEs.CurQTEBoss.SetQte(false);
            }
        }
        specialAnimatorSpeed = 1.0f;
        SetAnimation(PlayerStateType.QTE);
    }
    /// <summary>
    /// Adds to or replaces the speed, with a floor of 1: 1.0 + 0.3 gives 1.3, and setting 0.5 gives
    /// 1. The boss receives the raw value and mode.
    /// </summary>
    public void SetQTEAniSpeed(float addSpeed, bool isAdd = true)
    {
        if (isAdd)
        {
            specialAnimatorSpeed += addSpeed;
        }
        else
        {
            specialAnimatorSpeed = addSpeed;

        }
        if (specialAnimatorSpeed < 1f)
        {
            specialAnimatorSpeed = 1f;
        }
        if (CurQTEs.CurQTEBoss)
        {
            CurQTEs.CurQTEBoss.SetAnimatorSpeedAdd(addSpeed, isAdd);
        }
    }
    private void UpdateQTE()
    {
        if (!BeStartQTE || !BeQTERun())
        {
            return;
        }
        curDamageTM += Time.deltaTime;
        if (curDamageTM > CurQTEs.DamageIntervalTime)
        {
            curDamageTM = 0;
        }
    }
    /// <summary>
    /// Builds a hit from qteDamage with no knock-back; one crit roll feeds both the damage and the
    /// crit flag.
    /// </summary>
    public void SetAttackQTEBoss()
    {
        if (CurQTEs.CurQTEBoss)
        {
            AttackParam attackParam = new AttackParam();
            attackParam.setBound(qteDamage.isBound);
            attackParam.SetForce(Vector3.zero);
            bool isCrit = GetDamageIsCritical();
            attackParam.setAttackBuff(qteDamage.attackbuff);
            attackParam.SetHurtType(qteDamage.hurtType);
            attackParam.SetDamage(GetDamage(qteDamage.AttackArgument, qteDamage.Value, isCrit));
            attackParam.SetCrit(isCrit);
            attackParam.SetHurtEffectType(qteDamage.hurtEffectType);
            attackParam.SetHurtEffectI(qteDamage.hurtEffectI);
            attackParam.SetIsSkill(qteDamage.isSkill);
            attackParam.isPercentDamage = qteDamage.isPercentDamage;
            attackParam.percentDamage = qteDamage.percentDamage;
            CurQTEs.CurQTEBoss.ReceiveAttack(attackParam);
            if (qteDamage.hitAC != null)
            {
                SoundManager.self.SetEffectAC(qteDamage.hitAC);
            }
            if (qteCameraAnimator != null)
            {
                qteCameraAnimator.Shake();
            }
        }
    }
    public bool BeQTERun()
    {
        if (CurQTEState == QTEStateType.QTERun)
        {
            return true;
        }
        return false;
    }
    private void GetQTEBoss()
    {
        CurQTEs.CurQTEBoss.SetQte(true);
    }
    public void SetQTEBoss(Enemy boss)
    {
        CurQTEs.CurQTEBoss = boss;
    }
    /// <summary>
    /// Starting arms a timer checked by UpdateBindTime. Ending kills the player if HP is gone,
    /// otherwise plays a normal hurt.
    /// </summary>
    public void SetBind(bool bestart, float bindTm)
    {
        if (bestart)
        {
            BeBinded = true;
            curBindTm = 0;
            bindTM = bindTm;
            SetAnimation(PlayerStateType.Bind);
            if (BindObjEffect)
            {
                BindObjEffect.SetActive(true);
            }

        }
        else
        {
            BeBinded = false;
            if (curHp <= 0)
            {
                SetDead(true);
            }
            else
            {
                CurHurtType = HurtType.NormalHurt;
                SetAnimation(PlayerStateType.Hurt);
            }
            if (BindObjEffect)
            {
                BindObjEffect.SetActive(false);
            }
        }

    }
    private void UpdateBindTime()
    {
        if (!BeBinded)
        {
            return;
        }
        curBindTm += Time.deltaTime;
        if (curBindTm > bindTM)
        {
            SetBind(false, 0);
        }
    }
    /// <summary>
    /// Freezes the character by disabling the animator; UpdateInterruptTM re-enables it.
    /// </summary>
    public override void SetInterrupt(float interruptTm, bool isStart = true)
    {
        if (isStart)
        {
            curInterruptTm = Time.time;
            InterruptTime = interruptTm;
            animator.enabled = false;
            BeInterruptTime = true;
        }
        else
        {
            animator.enabled = true;
            BeInterruptTime = false;
        }
    }
    private void UpdateInterruptTM()
    {
        // After the window has passed this runs every frame, keeping the animator enabled.
        if (Time.time > (curInterruptTm + InterruptTime))
        {
            SetInterrupt(0, false);
        }
    }
    /// <summary>
    /// Returning to the ground restores the main camera and hides the QTE camera before both player
    /// and boss move.
    /// </summary>
    public void SetQteMove(bool isMoveToSky)
    {
        if (!isMoveToSky)
        {
            CameraManager.Instance.SetStopCamera(isMoveToSky);
            if (qteCamera)
            {
                qteCamera.gameObject.SetActive(isMoveToSky);
            }
        }
        QteMove(isMoveToSky);
        CurQTEs.CurQTEBoss.QteMove(isMoveToSky);
    }
    /// <summary>
    /// Going up lifts the player by qteHeight with gravity off and zero speed, facing +z. Coming
    /// down returns to the saved point plus qteDownHeight with the saved rotation.
    /// </summary>
    public override void QteMove(bool isMoveToSky)
    {
        if (isMoveToSky)
        {
            Vector3 pos = curTransform.position; pos.y += qteHeight; isGravity = false; curSpeedZ = 0; curTransform.position = pos; curTransform.rotation = Quaternion.LookRotation(Vector3.forward);
            Debug.Log("PLAYER位置：" + curTransform.position);
        }
        else
        {
            curTransform.position = pointBeforeQte + new Vector3(0, qteDownHeight, 0); curTransform.rotation = rotationBeforeQte; isGravity = true; pointBeforeQte = Vector3.zero;

        }
    }
    public void SetBossPos()
    {
        curTransform.rotation = Quaternion.LookRotation(Vector3.forward);

        CurQTEs.CurQTEBoss.SetBossPos();
    }
    /// <summary>
    /// Pauses the speed-line animator and re-enables it after 0.8 seconds.
    /// </summary>
    public void QteSpeedLine()
    {
        whiteLine.GetComponent<Animator>().enabled = false;
        Tool.SetCoroutine(this, delegate
        {
            whiteLine.GetComponent<Animator>().enabled = true;
        }, 0.8f, true);
    }
    #endregion
    /// <summary>
    /// Checks that the animator is really playing the clip expected for Attack or QTE; other states
    /// always pass.
    /// </summary>
    public override bool isNameWithCurStateStype()
    {
        switch(stateType)
        {
            case PlayerStateType.Attack:
                if(!animaInfo.IsName("Attack" + Instance.CurAttack))
                {
                    return false;
                }
                break;
            case PlayerStateType.QTE:
                if (CurQTEState == QTEStateType.QTEStart && !animaInfo.IsName("QTEStart"))
                {
                    return false;
                }
                else if (CurQTEState == QTEStateType.QTEEnd && !animaInfo.IsName("QTEEnd"))
                {
                    return false;
                }
                else if (CurQTEState == QTEStateType.QTERun && !animaInfo.IsName("QTERun" + Instance.CurQTERun))
                {
                    return false;
                }
                break;
        }
        return true;
    }
    public void SetDynamicBuilding(DynamicBuilding db)
    {
        if (!dynamicBuildings.Contains(db))
        {
            dynamicBuildings.Add(db);
        }
    }
    public void DestroyDynamicBuilding(DynamicBuilding db)
    {
        if (dynamicBuildings.Contains(db))
        {
            dynamicBuildings.Remove(db);
        }
    }
    public void SetWinCameraHide()
    {
        if(WinCameraTF != null)
        {
            WinCameraTF.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Jump attacks need ground more than theJumpAttackLowHeight below the feet; with no ground
    /// within 100 units they are refused.
    /// </summary>
    public bool IsCanJumpAttack()
    {
        if (Physics.Raycast(groundPoint.position, Vector3.down, out Hit, 100.0f, (int)ConstData.GroundLayerMask))
        {
            if (Mathf.Abs(groundPoint.position.y - Hit.point.y) <= theJumpAttackLowHeight)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// HP is capped at max, but the popup shows the requested amount: 950 of 1000 plus 100 ends at
    /// 1000 and shows 100.
    /// </summary>
    public void SetAddHp(int hpAdd)
    {
        curHp += hpAdd;
        if(curHp >= HP)
        {
            curHp = HP;
        }
        Transform hurtTF = DataManager.Instance.UIPool.SetSpawn(DataManager.Instance.HpAddPrefab, (this.transform.position + UIStart.instance.transform.position), Quaternion.identity, null, true).transform;
        hurtTF.GetComponent<GetHurt>().SetImaNum(hpAdd);
    }
    /// <summary>
    /// True when the last input direction matches the facing; a direction of 0 counts as right.
    /// </summary>
    private bool getIsJumpFront()
    {
        if(MovekeyDir < 0)
        {
            return curTransform.forward.z < 0 ? true : false;
        }
        else
        {
            return curTransform.forward.z > 0 ? true : false;
        }
    }
    public bool isCanBeInterrupt()
    {
        if(stateType == PlayerStateType.Skill || stateType == PlayerStateType.FatalSkill || stateType == PlayerStateType.RushAttack || stateType == PlayerStateType.QTE || stateType == PlayerStateType.Bind || stateType == PlayerStateType.SpecialSkill)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Offers the pet switch once HP is above 0 and at most 20% of max (1000 max, 150 now) and the
    /// pet attack is unused; a biting dog is released first and the pet tip is flagged once.
    /// </summary>
    public void SetCheckChangePlayer()
    {
        if (curHp > 0 && curHp <= HP * 0.2f && !LevelManger.Instance.HaveUsePetAttack)
        {
            if (!LevelManger.Instance.CurIsUsePet && curSpecialType != SpecialType.Bind && isCanChangePlayer() && Time.timeScale == 1f && GameManager.Instance.gamestate != GameState.Failed)
            {
                if (curSpecialType == SpecialType.BeBitten)
                {
                    Instance.curSpecialAttack.specialObj.GetComponent<Dog>().SetBiteOver();
                }
                if (UIManager.mInstance.panelGame != null)
                {
                    UIManager.mInstance.panelGame.SetChangePlayer(true);
                }
                if ((bool)DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave && !(bool)DataManager.Instance.isNoHpChangePet && !DataManager.Instance.isCanSetPetTip)
                {
                    DataManager.Instance.isCanSetPetTip = true;
                }
            }
        }
    }
    public void ChangeAllEffect()
    {
        for (int i = 0; i < NeedHideEffect.Length; i++)
        {
            NeedHideEffect[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Refuses at 0 HP and in states that must finish.
    /// </summary>
    public bool isCanChangePlayer()
    {
        if (curHp <= 0)
        {
            return false;
        }
        switch (stateType)
        {
            case PlayerStateType.Skill:
                return false;
            case PlayerStateType.FatalSkill:
                return false;
            case PlayerStateType.QTE:
                return false;
            case PlayerStateType.RollLoop:
                return false;
            case PlayerStateType.OpenDoor:
                return false;
            case PlayerStateType.SpecialSkill:
                return false;
        }
        return true;
    }
    public void SetRaceModeDir(bool isNoEnter, bool isDown, bool isRight)
    {
        isRaceModeDown = isDown;
        isRaceModeRight = isRight;
        isRaceModeNoEnter = isNoEnter;
    }
    /// <summary>
    /// Collects kickable enemies, sorts them by rising HP and targets the weakest that
    /// JudgeIsCanBeKicked accepts within 4 units, turning the player to the opposite facing.
    /// </summary>
    public void GetLeastHpEnemy()
    {
        kickTarget = null;
        leastHpEnemies.Clear();
        for (int i = 0; i < LevelManger.Instance.LevelEnemys.Count; i++)
        {
            if (LevelManger.Instance.LevelEnemys[i].GetIsCanBeKicked())
            {
                leastHpEnemies.Add(LevelManger.Instance.LevelEnemys[i]);
            }
        }
        leastHpEnemies.Sort((Enemy a, Enemy b) => a.curHp.CompareTo(b.curHp));

        for (int i = 0; i < leastHpEnemies.Count; i++)
        {
            if (leastHpEnemies[i].JudgeIsCanBeKicked(isLookRight, 4f))
            {
                ChangeRotation(!isLookRight);
                kickTarget = leastHpEnemies[i];
                kickTarget.isKickTarget = true;
                break;
            }
        }

    }
    public void AddShield(PetShield petShield)
    {
        this.petShield = petShield;
    }
    public void RemoveShield()
    {
        if(petShield != null)
        {
            petShield = null;
        }
    }
    /// <summary>
    /// The target is stored even when isStart is false.
    /// </summary>
    public void SetAdsorption(bool isStart, Transform target)
    {
        adsorptionTF = target;
        if(isStart)
        {
            SetAnimation(PlayerStateType.Adsorption);
        }
    }
    /// <summary>
    /// Movement is switched off here, and the 1-second DOTween slide to the target's z does not
    /// switch it back on.
    /// </summary>
    public void SetPlayerAdsorptionMove()
    {
        SetMove(false);
        curTransform.DOMove(new Vector3(curTransform.position.x, curTransform.position.y, Instance.adsorptionTF.position.z), 1.0f).OnComplete(() => {
            if (Instance.adsorptionEffect)
            {
                Instance.adsorptionEffect.gameObject.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Double-tap rush detection, fed with whether a direction is held. A press records its time,
    /// and a release records the release time. A second press in the same direction within 0.5 s of
    /// that release, in state 0 with enough energy, starts RushAttack. Holding the first press 0.2
    /// s, or waiting over 0.5 s, cancels. After a cancel or a rush, isCanStart blocks new sequences
    /// until the input is released.
    /// </summary>
    private void SetRushAttackTm(bool isDown, bool isLeft)
    {
        if(!isDown && !isCanStart)
        {
            isCanStart = true;
        }
        if(stateType == PlayerStateType.RushAttack || !isCanStart || stateType == PlayerStateType.Jump || (int)curSpecialType != 0 || !beMove || GameManager.Instance.gamestate == GameState.Win)
        {
            return;
        }
        if(isClick == isDown)
        {
            if(!isClick)
            {
                if (isFirstClickOver && (Time.time - DoubleClickIntervalTm > 0.5f))
                {
                    isClick = false;
                    isFirstClickOver = false;
                    isCanStart = false;
                }
            }
            else
            {
                if(Time.time - fastDownTm >= 0.2f)
                {
                    isClick = false;
                    isFirstClickOver = false;
                    isCanStart = false;
                }
            }
            return;
        }
        isClick = isDown;
        if(isClick)
        {
            if(!isFirstClickOver)
            {
                fastDownTm = Time.time;
                isFirstClickOver = true;
            }
            else
            {
                if (isRushLeft == isLeft && (Time.time - DoubleClickIntervalTm <= 0.5f) && (int)stateType == 0 && UIManager.mInstance.panelGame.isEnergyEnough())
                {
                    SetAnimation(PlayerStateType.RushAttack);
                }
                isClick = false;
                isFirstClickOver = false;
                isCanStart = false;
            }
            isRushLeft = isLeft;
        }
        else
        {
            DoubleClickIntervalTm = Time.time;
        }
    }
    /// <summary>
    /// Ice ends here when its time runs out; the other special types only count down here.
    /// clickTimeAdd is used for one frame and then cleared.
    /// </summary>
    private void SetCorrespondingState()
    {
        if (curSpecialStateContinueTm <= 0)
        {
            curSpecialStateContinueTm = 0;
            if(curSpecialType == SpecialType.Ice)
            {
                RemoveSpecialAttack();
            }
        }
        else
        {
            switch (curSpecialType)
            {
                case SpecialType.Ice:
                    // Shake speed follows the click rate, so no presses in the last second leaves
                    // the ice still.
                    IceShakeAnimator.speed = clickSpeedAdd;
                    if (clickSpeedAdd == 0f)
                    {
                        curSpecialStateContinueTm -= Time.deltaTime;
                    }
                    else
                    {
                        curSpecialStateContinueTm -= Time.deltaTime + clickTimeAdd;
                    }
                    // Reaching the click quota ends ice at once, whatever time is left.
                    if(CurMaxClickNum >= curSpecialAttack.maxClickNum)
                    {
                        curSpecialStateContinueTm = 0f;
                    }
                    break;
                case SpecialType.BeBitten:
                    curSpecialStateContinueTm -= Time.deltaTime + clickTimeAdd;
                    if (tr)
                    {
                        tr.showTimeNum(curSpecialStateContinueTm, curSpecialAttack.continueTm);
                    }
                    break;
                case SpecialType.Bind:
                    curSpecialStateContinueTm -= Time.deltaTime + clickTimeAdd;
                    if (tr)
                    {
                        tr.showTimeNum(curSpecialStateContinueTm, curSpecialAttack.continueTm);
                    }
                    break;
                case SpecialType.Stun:
                    curSpecialStateContinueTm -= Time.deltaTime;
                    break;
                case SpecialType.Attract:
                    curSpecialStateContinueTm -= Time.deltaTime;
                    break;
            }
            clickTimeAdd = 0f;
        }
    }
    public void QuickClick()
    {
        if (curSpecialType == SpecialType.Ice || curSpecialType == SpecialType.BeBitten || curSpecialType == SpecialType.Bind)
        {
            CountEnterCnt(true);
        }
    }
    /// <summary>
    /// Bitten and bind presses count toward the quota only while the countdown UI exists; bind
    /// presses also hit the binding Gijiela.
    /// </summary>
    private void CountEnterCnt(bool isAttack)
    {
        if (isAttack)
        {
            clickNum++;
            timeAddClickNum++;
            getTimeAdd(timeAddClickNum);
            if (curSpecialType == SpecialType.BeBitten || curSpecialType == SpecialType.Bind)
            {
                if (tr)
                {
                    CurMaxClickNum++;
                }
            }
            else
            {
                CurMaxClickNum++;
            }
            if (curSpecialType == SpecialType.Bind)
            {
                curSpecialAttack.specialObj.GetComponent<Gijiela>().ReceiveAttack(new AttackParam(), null);
            }
        }
    }
    /// <summary>
    /// Every timeClickAddNum presses queues timeAdd extra seconds off the timer for the next
    /// countdown frame.
    /// </summary>
    private void getTimeAdd(int cnt)
    {
        if(cnt >= curSpecialAttack.timeClickAddNum)
        {
            clickTimeAdd = curSpecialAttack.timeAdd;
            timeAddClickNum = 0;
        }
    }
    /// <summary>
    /// Samples the click rate once per second, then runs the special-state countdown every frame.
    /// </summary>
    private void CheckCorrespondingClickNum()
    {
        if ((Time.time - lastClickTm) >= 1f)
        {
            lastClickTm = Time.time;
            clickSpeedAdd = GetSpeedAdd();
            clickNum = 0;
        }
        SetCorrespondingState();
    }
    /// <summary>
    /// Tiers are read as ascending bands: with tiers at 0, 3 and 6 clicks, 4 clicks gives tier 1's
    /// speed and 10 the last tier's. An empty tier list gives 0.
    /// </summary>
    private float GetSpeedAdd()
    {
        float speed = 0f;
        for(int i = 0; i < curSpecialAttack.specialAttackClicks.Length; i++)
        {
            if (i < curSpecialAttack.specialAttackClicks.Length - 1)
            {
                if (clickNum >= curSpecialAttack.specialAttackClicks[i].clickNum && clickNum < curSpecialAttack.specialAttackClicks[i + 1].clickNum)
                {
                    speed = curSpecialAttack.specialAttackClicks[i].addSpeed;
                    break;
                }
            }
            else
            {
                speed = curSpecialAttack.specialAttackClicks[i].addSpeed;
                break;
            }
        }
        return speed;
    }
    /// <summary>
    /// Updates the cached GroundBoard only when the ground object under the feet changes; it is
    /// null if that object has no GroundBoard.
    /// </summary>
    private void checkBoard()
    {
        if(isGround && Physics.Raycast(groundPoint.position, Vector3.down, out hitinfo, 0.8f, (int)ConstData.GroundLayerMask))
        {
            if(curGroundBoard == null || curGroundBoard.gameObject != hitinfo.collider.gameObject)
            {
                curGroundBoard = hitinfo.collider.gameObject.GetComponent<GroundBoard>();
            }
        }
        SetSokoban();
    }
    /// <summary>
    /// First contact with a vehicle binds Vehicle.Instance, starts it and aligns the player's z
    /// with it.
    /// </summary>
    private void CheckVehicle()
    {
        if (Physics.Raycast(groundPoint.position, Vector3.down, out hitinfo, 0.15f, (int)ConstData.VehicleLayerMask))
        {
            isOnVehicle = true;
            if (vehicle == null)
            {
                vehicle = Vehicle.Instance;
                vehicle.SetCanMove();
                Vector3 pos = curTransform.position;
                pos.z = vehicle.transform.position.z;
                curTransform.position = pos;
            }
        }
        else
        {
            isOnVehicle = false;
        }
    }
    private void CheckOnBridge()
    {
        if(Physics.Raycast(groundPoint.position, Vector3.down, out hitinfo, 0.15f, (int)ConstData.BridgeLayerMask))
        {
            isOnBridge = true;
        }
        else
        {
            isOnBridge = false;
        }
    }
    /// <summary>
    /// A short ray from the hand along the facing marks a pending push when it meets a box in state
    /// 0; hitting anything else leaves the flags unchanged.
    /// </summary>
    private void SetSokoban()
    {
        if (Physics.Raycast(HandPoint.position, curTransform.forward, out hitinfo1, characterControllerRadius + 0.1f, (int)ConstData.GroundLayerMask))
        {
            if ((int)stateType == 0 && hitinfo1.transform.GetComponent<SokobanBox>() != null)
            {
                isToSokoban = true;
                isNoSokoban = false;
            }
        }
        else
        {
            isNoSokoban = true;
        }
    }
    public void SetRemoveSokobanBox()
    {
        isToSokoban = false;
        SokobanBox = null;
    }
    /// <summary>
    /// Enters Sokoban and takes the box from the last hand ray if it is tagged Box, recording its z
    /// offset for Move.
    /// </summary>
    private void SetToSokoban()
    {
        if ((int)stateType == 0 && isToSokoban)
        {
            SetAnimation(PlayerStateType.Sokoban);
            if (SokobanBox == null)
            {
                if (hitinfo1.transform.CompareTag("Box"))
                {
                    SokobanBox = hitinfo1.transform.GetComponent<SokobanBox>();
                    distanceBetweenBoxAndPlayer = SokobanBox.curTransform.position.z - curTransform.position.z;
                }
            }
        }
    }
    /// <summary>
    /// Returns false while hits are refused or during a rush; otherwise BindStart makes
    /// ReceiveAttack skip HP loss and refuse every special state except Bind.
    /// </summary>
    public bool GiJiaLaSetPlayerStopMoving()
    {
        if (!CheckCanReceiveAttack())
        {
            return false;
        }
        if (stateType == PlayerStateType.RushAttack)
        {
            return false;
        }
        curSpecialType = SpecialType.BindStart;
        SetAnimation(PlayerStateType.Bind);
        Instance.jumpCount = 0;
        return true;
    }
    /// <summary>
    /// Re-entry is ignored while already rolling, so rollLoopI cannot change mid-roll.
    /// </summary>
    public void SetRollLoopState(int i)
    {
        if(stateType != PlayerStateType.RollLoop)
        {
            rollLoopI = i;
            SetAnimation(PlayerStateType.RollLoop);
            jumpCount = 0;
        }
    }
    /// <summary>
    /// After delayGiJiLaDivorceTm, plays the drop and tweens x and y back to SpecialTypeOriPos,
    /// keeping z, with gravity off until the tween completes.
    /// </summary>
    public void SetPlayerGiJiLaDivorce()
    {
        Tool.SetCoroutine(this, delegate
        {
            PlayAnimation("BindDrop");
            isGravity = false;
            curTransform.DOMove(new Vector3(SpecialTypeOriPos.x, SpecialTypeOriPos.y, curTransform.position.z), GiJiLaDivorceDropTm).OnComplete(()=>
            {
                isGravity = true;
            });
        }, delayGiJiLaDivorceTm, false);
    }
    public void SetShowSword(bool isShow)
    {
        if (!BeSpecialPlayerOnPet)
        {
            isSwordShow = isShow;
            SwordTfFa.gameObject.SetActive(isShow);
        }
    }
    /// <summary>
    /// The plot clip is chosen from plotMoveType, so the type must be stored before SetAnimation;
    /// the origin is saved after.
    /// </summary>
    public void SetPlayerPlotMove(PlotMoveType type, Vector3 goalPosition)
    {
        plotMoveType = type;
        plotGoal = goalPosition;
        SetAnimation(PlayerStateType.Plot);
        SpecialTypeOriPos = curTransform.position;
    }
    public void SetOpenDoor(int openI,bool isPositive)
    {
        OpenDoorI = openI;
        isOrganPosition = isPositive;
        SetAnimation(PlayerStateType.OpenDoor);
        jumpCount = 0;
    }
    /// <summary>
    /// The in-game coin counter rises by one per call, while the payment item gets num.
    /// </summary>
    public void SetAddCoin(int num)
    {
        DataManager.Instance.coinsGetInGame++;
        Payment.Instance.AddItem(ItemIdEnum.JinBi, num);
        ResourcePool.Instance.Spawn(CoinAddEffect, curTransform.position + new Vector3(0, characterControllerHeight, 0), Quaternion.identity);
    }

    /// <summary>
    /// Ground point under the feet within 100 units, or the transform position if none is found.
    /// </summary>
    public Vector3 GetPlayerRealStandPos()
    {
        Vector3 pos = Instance.curTransform.position;
        if (Physics.Raycast(groundPoint.position, Vector3.down, out RealPosHit, 100.0f, (int)ConstData.GroundLayerMask))
        {
            pos = RealPosHit.point;
        }
        return pos;
    }
    /// <summary>
    /// Restarts the countdown from the full continueTm of the current special attack and records
    /// when the bite started.
    /// </summary>
    public void SpawnTimeReduce()
    {
        tr = DataManager.Instance.UIPool.SetSpawn(DataManager.Instance.timeReduceObj.gameObject, Vector3.zero, Quaternion.identity, null, true).GetComponent<TimeReduce>();
        curSpecialStateContinueTm = curSpecialAttack.continueTm;
        if (tr)
        {
            tr.showTimeNum(curSpecialStateContinueTm, curSpecialAttack.continueTm);
        }
        biteStartTm = Time.time;
        specialAnimatorSpeed = 1f;
    }
    /// <summary>
    /// Clearing tr also stops bitten and bind presses from counting toward the quota.
    /// </summary>
    public void HideTimeReduce()
    {
        if (tr)
        {
            tr.gameObject.SetActive(false);
            tr = null;
        }
    }
}
