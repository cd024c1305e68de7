/*
 * Turns a trigger box into a moving hit volume that deals damage and then hides or stops itself.
 * SubInit picks the target layer from selfType, may aim the box, and calls EffectInit, which
 * resets timers, speed and the collider state. After that, Update moves the box and handles the
 * Loop cooldown and auto-despawn, and the trigger callbacks send contacts into SetTriggerOperate.
 * In Loop mode, curIsPauseAttack, curAttackCdTime and loopEnemyCnt together let through one wave
 * of hits per attackCd. Despawning means deactivating the object rather than destroying it.
 */
using UnityEngine;
using System.Globalization;

[RequireComponent(typeof(BoxCollider))]
public class EffectCollider : RoleSpawn {
    protected Transform CurTransform;
    protected int attackTargetLayer;
    /// <summary>
    /// Unity calls Reset when the component is added in the editor. Trigger events need a Rigidbody
    /// on one side of the contact, so one is added here with gravity off so the box does not fall.
    /// </summary>
    private void Reset() {
        GetComponent<BoxCollider>().isTrigger = true;
        if (GetComponent<Rigidbody>() == null) {
            gameObject.AddComponent<Rigidbody>();
        }
        GetComponent<Rigidbody>().useGravity = false;
    }
    public enum SelfType
    {
        Player,
        Enemy,
        Pet
    }
    public SelfType selfType;

    [Tooltip("是否是技能，需要读取主角技能表")]
    public bool IsSkill;
    [VisibilityWithBool("IsSkill", true)]
    public int CurSkillId;

    /// <summary>
    /// Pets share the Player side: SubInit gives both of them the enemy layer as their target.
    /// </summary>
    [VisibilityWithEnum("selfType", true, new int[] { (int)SelfType.Pet })]
    public PetType petType;

    private BoxCollider myBoxCollider;
    public bool isAutoDestroy;
    [VisibilityWithBool("isAutoDestroy", true)]
    public float autoDestroyDelayTime;
    private float curAutoDestroyDelayTime;
    public AudioClip bornAC;
    public GameObject hitBiontEffectObj;
    public bool isAllAttack;
    [VisibilityWithBool("isAllAttack", true)]
    public int attackBase;
    [VisibilityWithBool("isAllAttack", true)]
    public int attackAddWithLevel;
    private int attack;
    public bool isPenetrateTarget;
    public enum SceneAffectMode
    {
        Null,
        Destroy,
        Stay
    }
    public SceneAffectMode sceneAffectMode;
    public enum AttackMode
    {
        Once,
        Loop,
        Collider
    }
    public AttackMode attackMode;
    [VisibilityWithEnum("attackMode", true, new int[] { (int)AttackMode.Loop })]
    public float attackCd;
    public float triggerDelayTime;
    [VisibilityWithEnum("attackMode", false, new int[] { (int)AttackMode.Once })]
    public bool isAutoStopTrigger;
    [VisibilityWithBoolAndEnum("isAutoStopTrigger", true, "attackMode", false, new int[] { (int)AttackMode.Once })]
    public float autoStopTriggerTime;
    /// <summary>
    /// Absolute Time.time at which the next Loop wave may open; Update compares against it.
    /// </summary>
    private float curAttackCdTime;
    private bool curIsPauseAttack;
    public bool isHorizontal;
    public float speed;
    private float curSpeed;

    #region AttackBuff
    private float AttackBase;//基础攻击力
    private float CritRate;//暴击几率
    private float CritDamage;//暴击伤害
    #endregion
    public enum ForceType
    {
        RelativeWorld,//相对世界
        RelativeSelf,//相对自身
        RandomZ//Z轴上随机
    }
    public ForceType forceType;
    public GameObject destroyEffectObj;
    private int cnt = 0;

    private int loopEnemyCnt;
    private void Awake() {
        CurTransform = transform;
        myBoxCollider = GetComponent<BoxCollider>();
    }
    /// <summary>
    /// A Pet attacks enemies just like the Player does. An Enemy attacks the player layer.
    /// </summary>
    protected override void SubInit() {
        if (selfType == SelfType.Player || selfType == SelfType.Pet) {
            attackTargetLayer = ConstData.EnemyLayer;
        } else if (selfType == SelfType.Enemy) {
            attackTargetLayer = ConstData.PlayerLayer;
        }

        if (!isHorizontal && target != null) {
            // Casts spawnParent to Enemy, so this aiming step needs the spawner to have an Enemy
            // component. The box faces the target's character-controller center, offset by the
            // spawner's attackPoint.
            CurTransform.rotation = Quaternion.LookRotation(spawnParent.GetComponent<Enemy>().attackPoint + target.characterControllerCenter - CurTransform.position);
        }
        // BulletMoveWithCamera runs only in FlyShoot mode. In every other mode it is switched off,
        // so the component can stay on the prefab.
        if(GetComponent<BulletMoveWithCamera>()!=null)
        {
            if (LevelManger.Instance.curGameMode == GameMode.FlyShoot)
            {
                GetComponent<BulletMoveWithCamera>().enabled = true;
            }
            else
            {
                GetComponent<BulletMoveWithCamera>().enabled = false;
            }
        }

        EffectInit();
        cnt = 0;
    }
    void EffectInit() {
        if (bornAC != null) {
            SoundManager.self.SetEffectAC(bornAC);
        }
        if (isAllAttack) {
            if (DataManager.Instance.selectChapterI < 0) {
                // A negative chapter index falls back to chapter 0. For example, attackBase 10,
                // attackAddWithLevel 2 and ChapterLevel 3 give attack 16.
                attack = attackBase + attackAddWithLevel * LevelManger.Instance.levelInfors[0].ChapterLevel;
            } else {
                attack = attackBase + attackAddWithLevel * LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].ChapterLevel;
            }
        } else if (IsSkill)
        {
            ReadSkillData();
        }
        // The collider stays off until the callback handed to Tool.SetCoroutine turns it back on
        // after triggerDelayTime, so nothing can be hit during the delay.
        if (triggerDelayTime > 0) {
            myBoxCollider.enabled = false;
            Tool.SetCoroutine(this, () => { myBoxCollider.enabled = true; }, triggerDelayTime, false);
        } else {
            myBoxCollider.enabled = true;
        }
        if (isAutoStopTrigger) {
            Tool.SetCoroutine(this, () => { myBoxCollider.enabled = false; }, autoStopTriggerTime, false);
        }

        // Stored as an absolute deadline. Born at 5 s with a 2 s delay, the object despawns in the
        // first Update at or after 7 s.
        curAutoDestroyDelayTime = autoDestroyDelayTime + Time.time;
        if (attackMode == AttackMode.Loop) {
            // Loop mode starts paused so that Update opens the first wave. This also resets
            // loopEnemyCnt before any hit is counted.
            curIsPauseAttack = true;
        } else {
            curIsPauseAttack = false;
        }
        curSpeed = speed;
    }
    void Update() {
        if (curSpeed != 0) {
            // The box moves along its own forward axis in world space. A Stay ground contact sets
            // curSpeed to 0, which halts it.
            CurTransform.Translate(CurTransform.forward * curSpeed * Time.deltaTime, Space.World);
        }
        if (attackMode == AttackMode.Loop) {
            // A wave opens only when the cooldown has passed and the previous wave has finished.
            // For example, opening at 10 s with attackCd 0.5 means the next wave can open at 10.5
            // s at the earliest.
            if (curAttackCdTime <= Time.time && curIsPauseAttack) {
                curAttackCdTime = attackCd + Time.time;
                curIsPauseAttack = false;
                loopEnemyCnt = 0;
            }
        }
        if (isAutoDestroy && curAutoDestroyDelayTime <= Time.time) {
            if(destroyEffectObj!=null)
            {
                ResourcePool.Instance.Spawn(destroyEffectObj, CurTransform.position, Quaternion.identity);
            }
           
            gameObject.SetActive(false);

        }
    }

    private void OnTriggerStay(Collider other) {    
        // Only Loop mode reacts to continuous contact, and only while its wave is open. Once mode
        // does not pass through either trigger callback here.
        if (attackMode != AttackMode.Loop) {
            return;
        } else if (curIsPauseAttack) {
            return;
        } else if (attackMode == AttackMode.Once) {
            return;
        }
        SetTriggerOperate(other.gameObject);
    }
    private void OnTriggerEnter(Collider other) {
        // Enter reacts only in Collider mode, so each body entering the box is handled one time.
        if (attackMode == AttackMode.Loop) {
            return;
        } else if (attackMode == AttackMode.Once) {
            return;
        }
        SetTriggerOperate(other.gameObject);
    }


    private void SetTriggerOperate(GameObject other) {
        if (other.layer == attackTargetLayer) {
            if (attackTargetLayer == ConstData.EnemyLayer) {
                if (other.gameObject.GetComponent<Enemy>() == null) {
                    return;
                }
				AttackEnemy(other.gameObject.GetComponent<Enemy> ());
                // The state is read after the hit lands, so a killing blow does not add to
                // loopEnemyCnt.
                if (other.GetComponent<Enemy>().curStateType != Enemy.StateType.Dead)
                {
                    ++loopEnemyCnt;
                }
            } else {
                AttackToPlayer();
            }
            if (hitBiontEffectObj != null) {
                ResourcePool.Instance.Spawn(hitBiontEffectObj, other.transform.position, Quaternion.identity);
            }

            // A non-penetrating box despawns after its first valid target, so a single contact
            // ends it.
            if (!isPenetrateTarget) {
                if (destroyEffectObj != null)
                {
                    ResourcePool.Instance.Spawn(destroyEffectObj, CurTransform.position, Quaternion.identity);
                }
                gameObject.SetActive(false);
            }

            if (attackMode == AttackMode.Loop) {
                if (attackTargetLayer == ConstData.EnemyLayer) {
                    // The wave closes once this many living enemies have been hit, which is the
                    // estimate from getLoopAttackEnemyCount. Against the player, one hit closes
                    // the wave.
                    if (loopEnemyCnt >= getLoopAttackEnemyCount()) {
                        curIsPauseAttack = true;
                    }
                } else {
                    curIsPauseAttack = true;
                }
            }
        } else if (other.layer == ConstData.GroundLayer && sceneAffectMode != SceneAffectMode.Null) {
            if (sceneAffectMode == SceneAffectMode.Destroy) {
                if (destroyEffectObj != null) {
                    ResourcePool.Instance.Spawn(destroyEffectObj, CurTransform.position, Quaternion.identity);
                }
                gameObject.SetActive(false);

            } else if (sceneAffectMode == SceneAffectMode.Stay) {
                // Stay keeps the box alive where it touched the ground but stops its movement.
                curSpeed = 0;
            }
        }
    }

    private Vector3 GetForceV3() {
        switch (forceType) {
            case ForceType.RelativeSelf:
                return CurTransform.TransformDirection(damagePoint.force);
            case ForceType.RandomZ:
                // Only Z is randomized. For example, a force of (0,2,3) gives a Z value between -3
                // and 3.
                return new Vector3(damagePoint.force.x, damagePoint.force.y, Random.Range(-damagePoint.force.z, damagePoint.force.z));
            default:
                return damagePoint.force;
        }
    }
    public void SetSpeed()
    {
        curSpeed = 0;
    }

    void ReadSkillData()
    {
        // Pets get placeholder values here, and the lines below replace them. This keeps the
        // player's skill tables from being indexed for a pet.
        int skillTypeID = selfType == SelfType.Pet ? 0 : (int)Player.Instance.skills[CurSkillId].MidSkill.skillTypeId;
        int levelIndex = selfType == SelfType.Pet ? 0 : (int)DataManager.Instance._savePlayers[Player.Instance.GetRoleID()].saveSkills[CurSkillId].skillLevel;
        if (selfType == SelfType.Pet)
        {
            skillTypeID = (int)spawnParent.skills[CurSkillId].MidSkill.skillTypeId;
            levelIndex = (int)DataManager.Instance._savePets[DataManager.Instance.curPetI].saveSkills[CurSkillId].skillLevel;
        }

        string Strings = ConfigData.Instance().skillDamageConfigData[skillTypeID][levelIndex].damagePointAmount;
        if (Strings == null)
        {
            return;
        }
        // With ';' present, damagePointAmount holds one "argument,value" pair per damage node. For
        // example, "1.2,30;1.5,40" with nodeId 1 gives AttackArgument 1.5 and Value 40. A string
        // without ';' or ',' leaves damagePoint unchanged.
        if (Strings.Contains(";"))
        {
            string[] nodeIds = Strings.Split(';');
            string[] args = nodeIds[damagePoint.nodeId].Split(',');
            // The invariant culture makes '.' the decimal separator whatever the device locale is.
            damagePoint.AttackArgument = float.Parse(args[0], CultureInfo.InvariantCulture);
            damagePoint.Value = float.Parse(args[1], CultureInfo.InvariantCulture);
        }
        else if (Strings.Contains(","))
        {
            string[] nodeIds = Strings.Split(',');
            damagePoint.AttackArgument = float.Parse(nodeIds[0], CultureInfo.InvariantCulture);
            damagePoint.Value = float.Parse(nodeIds[1], CultureInfo.InvariantCulture);
        }
    }
    void AttackEnemy(Enemy enemy) {

        if (enemy == null) {
            return;
        }

        Vector3 force;

        // The push direction comes from the player's facing, not from this box. With
        // isForceAround, an enemy within 90° of that facing is pushed forward and one behind the
        // player is pushed backward, so in both cases the push is away from the player. force.y
        // always adds lift.
        if (damagePoint.isForceAround) {
            if (Vector3.Angle(Player.Instance.curTransform.forward, enemy.curTransform.position - Player.Instance.curTransform.position) < 90) {
                force = Player.Instance.curTransform.forward.normalized * damagePoint.force.z + Vector3.up * damagePoint.force.y;
            } else {
                force = -Player.Instance.curTransform.forward.normalized * damagePoint.force.z + Vector3.up * damagePoint.force.y;
            }
        } else {
            force = Player.Instance.curTransform.forward.normalized * damagePoint.force.z + Vector3.up * damagePoint.force.y;
        }

        float damage = 0;
        bool isCritical = false;
        isCritical = Player.Instance.GetDamageIsCritical();
        damage = Player.Instance.GetDamage(damagePoint.AttackArgument, damagePoint.Value, isCritical);
        // Adds a random spread of ±5% to the damage.
        damage = Random.Range(0.95f, 1.05f) * damage;

        Player.Instance.SetAddDodge();

        // The integer overload returns 0–99. For example, an attackBuffRate of 0.3 applies the
        // buff when the roll is 0–29, which is a 30% chance.
        float percent = Random.Range(0, 100);
        AttackParam attackParam = new AttackParam();
        attackParam.setBound(damagePoint.isBound);
        attackParam.SetForce(force);
        attackParam.setAttackBuff(damagePoint.attackBuffRate > percent / 100 ? damagePoint.attackbuff : AttackBuff.NULL);
        attackParam.SetHurtType(damagePoint.hurtType);
        attackParam.SetDamage(damage);
        attackParam.SetCrit(isCritical);

    
            attackParam.SetIsSkill(false);
            attackParam.SetIsAttackDown(false);
        

        attackParam.SetBuffLevel(0);
        attackParam.SetHurtEffectType(HurtEffectType.None);
        attackParam.isPercentDamage = damagePoint.isPercentDamage;
        attackParam.percentDamage = damagePoint.percentDamage;

        var specialType = specialAttack.type;
        if (Random.Range(0, 100) >= specialAttack.specialTypeRate * 100)
        {
            specialAttack.type = SpecialType.None;
        }
        enemy.ReceiveAttack(attackParam, specialAttack);
        specialAttack.type = specialType;
        if (damagePoint.hitAC != null) {
            SoundManager.self.SetEffectAC(damagePoint.hitAC);
        }
        if (damagePoint.IsCameraShake) {
            CameraManager.Instance.CameraShake(damagePoint.cameraShakeType, damagePoint.shakeNowStrength,
                damagePoint.nowAttenuation, damagePoint.nowMinStrehgth, damagePoint.durtion);
        }
    }
    public float GetDamage(float AttackArgument, float Value, bool isCritical)
    {
        // For example, AttackBase 100, AttackArgument 1.5 and Value 40 give 190. With a crit and
        // CritDamage 0.5, that becomes 285.
        float damage = AttackBase * AttackArgument + Value;

        if (isCritical)
        {
            damage += damage * CritDamage;
        }

        return damage;
    }

    public bool GetDamageIsCritical()
    {
        if (CritRate > 0)
        {
            // The integer roll is 1–99. A CritRate of 0.2 crits on 1–19, which is 19 of 99
            // outcomes.
            int percent = Random.Range(1, 100);
            if (percent < CritRate * 100)
            {
                return true;
            }
        }
        return false;
    }
    void AttackToPlayer() {
        AttackParam attackParam = new AttackParam(spawnParent, damagePoint);

		if (target.GetComponent<Player>() != null) {
			// Casts spawnParent to Enemy, so this path needs an enemy spawner. The spawner's
			// skillRadius is passed to the dodge logic.
			target.GetComponent<Player>().SetDodge(false,(Enemy)spawnParent,((Enemy)spawnParent).skillRadius);
		}

        var specialType = specialAttack.type;
        if (Random.Range(0, 100) >= specialAttack.specialTypeRate * 100)
        {
            specialAttack.type = SpecialType.None;
        }
        target.ReceiveAttack(attackParam, specialAttack);
        specialAttack.type = specialType;
    }

    void OnceAttack() {
        // The layer mask 1 << attackTargetLayer limits the sphere to bodies on the target layer,
        // within a radius of damagePoint.damageR.
        Collider[] hitColliders = Physics.OverlapSphere(CurTransform.position, damagePoint.damageR, 1 << attackTargetLayer);
        if (hitColliders.Length > 0) {
            for (int i = 0; i < hitColliders.Length; i++) {
                if (attackTargetLayer == ConstData.EnemyLayer) {
                    AttackEnemy(hitColliders[i].gameObject.GetComponent<Enemy>());
                } else {
                    AttackToPlayer();
                }
                if (hitBiontEffectObj != null) {
                    ResourcePool.Instance.Spawn(hitBiontEffectObj,hitColliders[i].transform.position, Quaternion.identity);
                }
            }

            if (!isPenetrateTarget) {
                if (destroyEffectObj != null)
                {
                    ResourcePool.Instance.Spawn(destroyEffectObj, CurTransform.position, Quaternion.identity);
                }
                // Unlike the trigger path, this one recycles through Pool, and it does so only
                // when at least one body was found.
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
    }

    int getLoopAttackEnemyCount() {
        int targetCnt = 0;
        int direction = 0;

        // A zero rotation counts as facing +Z. Any other rotation mirrors the box's center Z
        // offset, as if the box faced -Z.
        if (CurTransform.eulerAngles == Vector3.zero) {
            direction = 1;
        } else {
            direction = -1;
        }
        for (int i = 0; i < LevelManger.Instance.LevelEnemys.Count; i++) {
            // Depth test: the tolerance is half the scaled box depth plus half the enemy radius.
            // For example, box size 4 at scale 1 with radius 1 gives a tolerance of 2.5.
            if (Mathf.Abs(LevelManger.Instance.LevelEnemys[i].curTransform.position.z - (CurTransform.position.z + direction * myBoxCollider.center.z)) <= CurTransform.lossyScale.z * myBoxCollider.size.z * 0.5f + LevelManger.Instance.LevelEnemys[i].characterControllerRadius * 0.5f) {
                // Height test: the tolerance is half the scaled box height plus the enemy's full
                // height.
                if (Mathf.Abs(LevelManger.Instance.LevelEnemys[i].curTransform.position.y - (CurTransform.position.y + myBoxCollider.center.y)) <= CurTransform.lossyScale.y * myBoxCollider.size.y * 0.5f + LevelManger.Instance.LevelEnemys[i].characterControllerHeight) {
                    ++targetCnt;
                }
            }
        }
        return targetCnt;
    }
}
