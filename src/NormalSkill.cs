/*
 * Steps through a skill's child objects as the owning role's animation plays, and closes the skill
 * when they are done. Each frame, Update does nothing unless roleBase.isNameWithCurStateStype() is
 * true. Otherwise it starts the next SkillStep once normalizedTime reaches that step's
 * StartWithAnim, hides earlier auto-hide steps once they pass HideWithAnim, and then checks
 * whether the whole object should turn off. OnEnable rewinds the step cursor. OnDisable hides all
 * steps, restores isAutoMove and, for catch skills, picks the player's next animation.
 */
using UnityEngine;

public class NormalSkill : MonoBehaviour {

    public RoleBase roleBase;
    public SkillType skillTypeId;

    public ShowEffect[] showEffects;

    public float skillCd;

    //技能范围
    public float skillRadius;

    //技能消耗
    public int CostMp;
    public int CostMpUpWithLevel;

    [System.NonSerialized]
    public float FireTime;

    public SkillStep[] SkillSteps;    //生成器

    protected float curFireTime;
    [System.NonSerialized]
    public float moveSpeed; //移动速度

    [Tooltip("攻击中断点")]
    public float interruptAnima;
    public float interruptTime;
    [Tooltip("受重力时间")]
    public float gravityAnimatime;

    public bool beJumpDownGround;
    [VisibilityWithBool("beJumpDownGround", true)]
    public float downSpeed;
    [VisibilityWithBool("beJumpDownGround", true)]
    public float frontSpeed;

    //可以按方向移动
    public bool isCanMove;
    //是否自动朝向敌人，可以移动
    public bool isAutoMove;

    public bool isCatchSkill;

    /// <summary>
    /// Captured in Awake so that OnDisable can put back any change other code makes to isAutoMove
    /// while the skill runs.
    /// </summary>
    private bool oriAutoMoveValue;

    public AnimationCurve SkillAnimSpeed;       //动画播放速度变化曲线

    [System.Serializable]
    public class RangeLoopAnimClass
    {
        //Animation循环
        public bool isRangeLoop;

        [Range(0, 1)]
        public float start;

        [Range(0, 1)]
        public float end;
    }

    [System.Serializable]
    public class SkillStep
    {
        [Range(0, 1)]
        public float StartWithAnim;

        [Range(0, 5)]
        public float HideWithAnim;

        public bool isAutoHide;

        public Transform skillStepTF;

        //循环窗口
        public RangeLoopAnimClass _rangeLoopAnim;
    }

    [System.Serializable]
    public class ShowEffect
    {
        //预制体
        public Transform targetTF;
        //跟随对象
        public Transform followTF;

        public Vector3 localOffsetV3;
    }

    /// <summary>
    /// CurSkillStep is the last step that was started. CurSkillStepI is the index of the next step
    /// to start, so steps 0 to CurSkillStepI-1 have already been shown.
    /// </summary>
    SkillStep CurSkillStep = null;
    int CurSkillStepI = 0;

    RoleBase[] rolebases;

    void Awake()
    {
        // Binds to the first active and enabled RoleBase on this object or its parents. If none is
        // active, roleBase keeps its inspector value.
        rolebases = GetComponentsInParent<RoleBase>();
        for (int i = 0; i < rolebases.Length; i++)
        {
            if (rolebases[i].isActiveAndEnabled)
            {
                roleBase = rolebases[i];
                break;
            }
        }

        oriAutoMoveValue = isAutoMove;
    }

    void OnEnable()
    {
        // Rewinding here makes each activation replay the steps from the first one.
        CurSkillStep = null;
        CurSkillStepI = 0;
    }

    void Update()
    {
        if (!roleBase.isNameWithCurStateStype())
        {
            return;
        }

        SetCheckAnimState();

        HideSelf();
    }

    private void SetCheckAnimState()
    {
        // Hiding runs before activation, so a step started this frame is not tested for hiding
        // until the next frame.
        CheckHideStep();

        // At most one step starts per frame, and steps must be ordered by StartWithAnim. For
        // example, with starts of 0.2 and 0.4 and normalizedTime jumping from 0.1 to 0.5, step 0
        // starts this frame and step 1 starts on the next.
        if (CurSkillStepI < SkillSteps.Length &&
            roleBase.animaInfo.normalizedTime >= SkillSteps[CurSkillStepI].StartWithAnim)
        {
            CurSkillStep = SkillSteps[CurSkillStepI];

            CurSkillStep.skillStepTF.gameObject.SetActive(true);

            CurSkillStepI++;
        }
    }

    /// <summary>
    /// 检查所有子节点的是否自动隐藏
    /// </summary>
    void CheckHideStep()
    {
        // Only steps that have already started are checked. A step with isAutoHide false stays
        // visible until OnDisable.
        for (int i = 0; i < CurSkillStepI; i++)
        {
            //隐藏窗口
            if (SkillSteps[i].isAutoHide &&
                   SkillSteps[i].skillStepTF.gameObject.activeSelf &&
                   roleBase.animaInfo.normalizedTime >= SkillSteps[i].HideWithAnim)
            {
                SkillSteps[i].skillStepTF.gameObject.SetActive(false);
            }
        }
    }
    public void SetEffectsFollow()
    {
        for (int i = 0; i < showEffects.Length; i++)
        {
            if (showEffects[i].followTF != null)
            {
                // Snaps to the follow object's world position, then adds localOffsetV3 in the
                // target's parent space.
                showEffects[i].targetTF.position = showEffects[i].followTF.position;
                showEffects[i].targetTF.localPosition += showEffects[i].localOffsetV3;
            }
        }
    }

    bool isAllSonHide;
    void HideSelf()
    {
        // isAllSonHide becomes false at the first active step and true only if no step is active.
        // With no steps, it keeps its previous value.
        for (int i = 0; i < SkillSteps.Length; i++)
        {
            if (SkillSteps[i].skillStepTF.gameObject.activeSelf)
            {
                isAllSonHide = false;
                break;
            }
            else
            {
                isAllSonHide = true;
            }
        }

        // After the last step has started, the object closes once all steps are hidden and
        // normalizedTime reaches that step's HideWithAnim, which may exceed 1. Before that, it
        // closes when normalizedTime reaches 1.
        if (SkillSteps.Length > 0 && CurSkillStep == SkillSteps[SkillSteps.Length - 1])
        {
            if (isAllSonHide && roleBase.animaInfo.normalizedTime >= CurSkillStep.HideWithAnim)
            {
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            if (roleBase.animaInfo.normalizedTime >= 1)
            {
                this.gameObject.SetActive(false);
            }
        }
    }

    void OnDisable()
    {
        // Leaves all steps hidden, so the next enable starts from a clean state.
        for (int i = 0; i < SkillSteps.Length; i++)
        {
            SkillSteps[i].skillStepTF.gameObject.SetActive(false);
        }

        isAutoMove = oriAutoMoveValue;

        //抓取抛出
        if (isCatchSkill)
        {
            CatchSkillTest();
        }
    }

    public void CatchSkillTest()
    {
        // With an enemy caught, the jump count is reset and "Skill" + CurSkill + "Middle" plays;
        // for example, CurSkill 2 gives "Skill2Middle". Otherwise the player returns to the Move
        // state.
        if (Player.Instance.catchEnemy != null)
        {
            Player.Instance.jumpCount = 0;//显示被抓回到第二次跳
            Player.Instance.PlayAnimation("Skill" + Player.Instance.CurSkill + "Middle");
        }
        else
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
        }
    }
}
