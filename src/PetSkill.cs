/*
 * Controls a summoned pet that performs one skill and then shrinks away. Attack, crit and speed
 * values come from the pet config table, indexed by pet type and by the saved level of the current
 * pet. Each frame it advances a state machine on stateType. Come grows the body and starts the
 * skill; Skill and SpecialSkill play their clip at a speed from the skill's curve; Idle shrinks
 * the body and deactivates the pet after moveTime; BackFly returns to Idle. It then applies
 * gravity, clears any expired interrupt and refreshes the ground flag. Horizontal push comes only
 * through AddForce, ConstSpeedMove and DoForceMove, which callers invoke.
 */
using DG.Tweening;
using MonsterLove.StateMachine;
using UnityEngine;

public class PetSkill : RoleBase
{
    public PetSkillType stateType;

    //玩家与宠物的距离
    public Vector3 DisOnPlayerV3;
    public Transform groundPoint;

    public Vector3[] skillPos = new Vector3[3];
    /// <summary>
    /// Per-second scale change, (original scale − petAnimatorScale) / moveTime. For example, 1 to
    /// 0.4 over 2 seconds gives 0.3 per second, so shrinking for moveTime seconds reaches about the
    /// target size.
    /// </summary>
    private Vector3 reduceScale = Vector3.zero;
    
    //技能动画表现
    public Animator bodySkillAni;

    //移动速度
    public float moveSpeed;
    /// <summary>
    /// Length of the Idle shrink before deactivation, and the divisor used for reduceScale.
    /// </summary>
    public float moveTime;
    private float AttackBase;
    private float CritRate;
    private float CritDamage;
    private CharacterController moveControl;
    public int petID;
    private float curSpeedz;
    private float curMoveTime;


    public PetType petType;

    //地面检测
    public bool isGround;

    //宠物身体大小
    public Vector3 petAnimatorScale;

    //能量球
    public GameObject PetQ;

    private Vector3 oriScale;
    //宠物的特殊技能
    public NormalSkill specialSkill;
    private float curSpeedY;
    private float nextSpeedY;
    public float drag;
    private float curForceZ;
    private bool beInterrupt; //是否被打断
    public bool BeInterruptTime; //技能资源释放后会播放这个技能的动画，如果被打断了这个动画就会暂停，打断时间过后恢复动画
    private float InterruptTime;
    /// <summary>
    /// Time.time at which the current interrupt began; together with InterruptTime it sets when the
    /// animator is re-enabled.
    /// </summary>
    private float curInterruptTm;

    private void Awake()
    {
        if (moveControl == null)
        {
            moveControl = GetComponent<CharacterController>();
        }
        curTransform = transform;
        oriScale = bodySkillAni.transform.localScale;
        // Computed once from the prefab scale; the x sign is applied each frame in
        // CheckUpdateAnimation, so the rate works for both facings.
        reduceScale = (bodySkillAni.transform.localScale - petAnimatorScale) / moveTime;
    }

    private void Start()
    {
        // All three collider measures are scaled by the x component of the local scale alone.
        characterControllerCenter = moveControl.center * curTransform.localScale.x;
        characterControllerHeight = moveControl.height * curTransform.localScale.x;
        characterControllerRadius = moveControl.radius * curTransform.localScale.x;
        // The saved level of the current pet is the second index into petConfigData for this pet
        // type.
        level = (int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel;
        int index = (int)petType;
        AttackBase = ConfigData.Instance().petConfigData[index][level].atk;
        CritRate = ConfigData.Instance().petConfigData[index][level].critRate;
        CritDamage = ConfigData.Instance().petConfigData[index][level].critDamage;
        moveSpeed = ConfigData.Instance().petConfigData[index][level].moveSpeed;
    }

    private void OnEnable()
    {
        petID = DataManager.Instance.curPetI;
        // Mirrors the body on x to match facing: a positive forward z keeps x positive, and a
        // negative one flips it.
        bodySkillAni.transform.localScale = new Vector3(Mathf.Sign(this.transform.forward.z) *
                                                    Mathf.Abs(bodySkillAni.transform.localScale.x),
            bodySkillAni.transform.localScale.y, bodySkillAni.transform.localScale.z);

        // Clears vertical speed so a re-enabled pet does not keep the falling speed from its
        // previous spawn.
        curSpeedY = 0;
    }

    private void OnDisable()
    {
        // Restores the scale captured in Awake so the next spawn starts from full size rather than
        // the shrunk size. That value is the local scale.
        bodySkillAni.transform.localScale = oriScale;
    }

    private void Update()
    {
        CheckUpdateAnimation();
        Move();
        UpdateInterruptTM();
        isOnGround();
    }

    private void Move()
    {
        // Vertical motion runs while airborne, or while grounded but rising so the pet can leave
        // the ground. A grounded pet with downward speed just has that speed zeroed.
        if (!isGround || (curSpeedY > 0 && isGround))
        {
            float curY = 0;
            if (isGravity)
            {
                nextSpeedY = curSpeedY - gravity * Time.deltaTime;
                // Clamped to ±RoleMaxSpeeY in both directions.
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

                // Averages old and new speed over the frame. For example, current 0, gravity 20
                // and dt 0.05 gives next −1 and a move of −0.025.
                curY = (nextSpeedY + curSpeedY) * 0.5f * Time.deltaTime;
            }
            else
            {
                curY = 0;
            }

            moveControl.Move(new Vector3(0, curY, 0));
            curSpeedY = nextSpeedY;
        }
        else if (curSpeedY < 0)
        {
            curSpeedY = 0;
        }
    }

    public override void AddForce(Vector3 dir)
    {
        // Replaces rather than adds: z becomes the horizontal push and y the vertical speed.
        curForceZ = dir.z;
        curSpeedY = dir.y;
    }

    public override void ConstSpeedMove()
    {
        // Moves at the stored speeds without applying drag; gravity is still handled separately by
        // Move in Update.
        moveControl.Move(new Vector3(0, curSpeedY * Time.deltaTime, curForceZ * Time.deltaTime));
    }

    public override void DoForceMove()
    {
        // A push at or below 0.5 in magnitude is treated as stopped and set to zero.
        if (Mathf.Abs(curForceZ) > 0.5f)
        {
            float nextForceZ;
            if (curForceZ > 0)
            {
                // Drag reduces the magnitude whatever the sign. For example, 6 with drag 10 and dt
                // 0.1 becomes 5, and the pet moves (5 + 6) / 2 × 0.1 = 0.55.
                nextForceZ = curForceZ - drag * Time.deltaTime;
            }
            else
            {
                nextForceZ = curForceZ + drag * Time.deltaTime;
            }

            float curZ = (nextForceZ + curForceZ) * 0.5f * Time.deltaTime;

            curForceZ = nextForceZ;
            // Moves along world +Z, so a negative push moves toward −Z whatever the pet's facing.
            moveControl.Move(Vector3.forward.normalized * curZ);
        }
        else
        {
            curForceZ = 0;
        }
    }

    public void SetAnimation(PetSkillType type)
    {
        // Ignores an Idle request while the special skill is running.
        if (stateType == PetSkillType.SpecialSkill && type == PetSkillType.Idle)
        {
            return;
        }

        stateType = type;

        switch (type)
        {
            case PetSkillType.Idle:
                bodySkillAni.Play("Idle", -1, 0);
                break;
            case PetSkillType.Skill:
                // Activates the chosen skill's mid-skill object and plays the clip named "Skill"
                // plus the index; for example, index 2 plays "Skill2".
                skills[CurSkill].MidSkill.gameObject.SetActive(true);
                bodySkillAni.Play("Skill" + CurSkill, -1, 0);
                initSkillDate();
                break;
            case PetSkillType.SpecialSkill:
                // Turning the object off and then on makes it re-enable even if it was still
                // active.
                specialSkill.gameObject.SetActive(false);
                specialSkill.gameObject.SetActive(true);
                bodySkillAni.Play("SpecialSkill", -1, 0);
                initSkillDate();
                break;
            case PetSkillType.BackFly:
                bodySkillAni.Play("BackFly", -1, 0);
                break;
        }
    }

    private void CheckUpdateAnimation()
    {
        animaInfo = bodySkillAni.GetCurrentAnimatorStateInfo(0);

        switch (stateType)
        {
            case PetSkillType.Idle:
                // Shrinks by reduceScale per second, with x's sign matched to the current facing,
                // so a mirrored body also moves toward zero.
                bodySkillAni.transform.localScale = bodySkillAni.transform.localScale - Vector3.Scale(reduceScale, new Vector3(Mathf.Sign(bodySkillAni.transform.localScale.x), 1, 1)) * Time.deltaTime;
                curMoveTime = curMoveTime + Time.deltaTime;
                if (curMoveTime > moveTime)
                {
                    gameObject.SetActive(false);
                }
                break;
            case PetSkillType.Come:
                // Grows at the same rate until z reaches the original z, then starts the skill.
                bodySkillAni.transform.localScale = bodySkillAni.transform.localScale + Vector3.Scale(reduceScale, new Vector3(Mathf.Sign(bodySkillAni.transform.localScale.x), 1, 1)) * Time.deltaTime;
                if (bodySkillAni.transform.localScale.z >= oriScale.z)
                {
                    SetAnimation(PetSkillType.Skill);
                }
                break;
            case PetSkillType.Skill:
                // The playback speed follows the skill's curve, sampled at the clip's normalized
                // time.
                bodySkillAni.speed = skills[CurSkill].MidSkill.SkillAnimSpeed.Evaluate(animaInfo.normalizedTime);
                if (animaInfo.IsName("Skill" + CurSkill) && animaInfo.normalizedTime >= 1)
                {
                    SetAnimation(PetSkillType.Idle);
                    curMoveTime = 0;
                    isGravity = true;
                    bodySkillAni.speed = 1;
                }

                break;
            case PetSkillType.SpecialSkill:
                bodySkillAni.speed = specialSkill.SkillAnimSpeed.Evaluate(animaInfo.normalizedTime);
                if (animaInfo.IsName("SpecialSkill") && animaInfo.normalizedTime >= 1)
                {
                    // Set directly first so that SetAnimation's guard, which ignores Idle during
                    // SpecialSkill, lets this call through.
                    stateType = PetSkillType.Idle;
                    SetAnimation(PetSkillType.Idle);
                    curMoveTime = 0;
                    isGravity = true;
                    bodySkillAni.speed = 1;
                }

                break;
            case PetSkillType.BackFly:
                // Checks only normalized time, not the clip name.
                if (animaInfo.normalizedTime >= 1)
                {
                    SetAnimation(PetSkillType.Idle);
                }

                break;
        }
    }

    //宠物的一般技能
    public void SetSkill(int index)
    {
        // CurSkill must be set before SetAnimation, which uses it to pick the skill object and
        // clip.
        CurSkill = index;
        SetAnimation(PetSkillType.Skill);
    }

    public void SetEnd()
    {
        // Hands this object back to the player manager under the pet index captured in OnEnable.
        PlayerManager.Instance.ReleasePetSkill(petID, gameObject);
    }

    private void initSkillDate()
    {
        beInterrupt = false;
    }

    //打断
    public void SetInterrupt(float interruptTm)
    {
        // Disabling the animator freezes the clip; UpdateInterruptTM re-enables it once Time.time
        // passes start plus duration.
        curInterruptTm = Time.time;
        InterruptTime = interruptTm;
        bodySkillAni.enabled = false;
        BeInterruptTime = true;
    }

    private void UpdateInterruptTM()
    {
        // With no interrupt pending, the condition holds every frame and simply keeps the animator
        // enabled.
        if (Time.time > curInterruptTm + InterruptTime)
        {
            bodySkillAni.enabled = true;
            BeInterruptTime = false;
        }
    }

    public float GetDamage(float AttackArgument, float Value)
    {
        // For example, base 100, argument 1.5 and value 10 gives 160. With CritRate 0.25, the
        // integer roll from 1 to 99 crits on 1 to 24, and a CritDamage of 0.5 then makes it 240.
        float curDamage = AttackBase * AttackArgument + Value;
        if (CritRate > 0)
        {
            int rate = Random.Range(1, 100);

            if (rate < CritRate*100)
            {
                curDamage = curDamage + curDamage * CritDamage;
                DebugUtil.Info("暴击伤害" + curDamage + "，暴击率 " + CritDamage, true);
            }
        }

        return curDamage;
    }

    private void isOnGround()
    {
        // Starts from the CharacterController's own flag; any of the three downward rays below can
        // then set it true.
        isGround = moveControl.isGrounded;
        if (Physics.Raycast(groundPoint.position, Vector3.down, 0.3f, ConstData.GroundLayerMask | ConstData.DefaultLayerMask|ConstData.BoardLayerMask))
        {
            isGround = true;
            return;
        }

        //检查前
        Vector3 tarCenterPoint = moveControl.transform.position + characterControllerCenter;
        // The front and back rays start at the collider's centre shifted by its radius along z.
        // They are half the height long, so they reach the collider's bottom.
        Vector3 startPoint = new Vector3(tarCenterPoint.x, tarCenterPoint.y, tarCenterPoint.z + characterControllerRadius);
        if (Physics.Raycast(startPoint, Vector3.down, characterControllerHeight / 2,
            ConstData.GroundLayerMask | ConstData.BoardLayerMask))
        {
            isGround = true;
            return;
        }

        //检查后
        startPoint = new Vector3(tarCenterPoint.x, tarCenterPoint.y, tarCenterPoint.z - characterControllerRadius);
        if (Physics.Raycast(startPoint, Vector3.down, characterControllerHeight / 2,
            ConstData.GroundLayerMask | ConstData.BoardLayerMask))
        {
            isGround = true;
        }
    }
}
