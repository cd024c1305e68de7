/*
 * Deals damage from a trigger volume to colliders tagged Enemy, either once when they enter or
 * again at a set interval while they stay inside. Update ends the active window, either when the
 * player's animation passes a set point or after a set number of seconds. Damage inputs come from
 * an AnimaPoint. That point is read from the skill damage table when BeSkill is set, can be passed
 * in through SetCollider, or can be set in the inspector. Pet attacks use pet stats read in Start,
 * and other attacks ask the player for damage and crit. Each hit builds an AttackParam and passes
 * it to the enemy's ReceiveAttack.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class AttackCollider : MonoBehaviour
{

    [Tooltip("是否是宠物攻击")]
    public bool BePetAttack = false;
    [VisibilityWithBool("BePetAttack")]
    public PetType petType;


    public bool bePositionOnPlayer = false;
    [VisibilityWithBool("bePositionOnPlayer")]
    public Vector3 disPosition;

    public bool beTimeOnPlayer;
    [VisibilityWithBool("beTimeOnPlayer", true)]
    public float StillAnimaTime;
    [VisibilityWithBool("beTimeOnPlayer", false)]
    public float StillSecondTime;

    public bool beAttackOnPlayer;
    /// <summary>
    /// Read as a fraction from 0 to 1; a value of 1 or more applies attackBuff on every hit.
    /// </summary>
    public float attackBuffRate = 0;
    public AttackBuff attackBuff = AttackBuff.None;
    public AnimaPoint damagePoint;

    [Tooltip("是否是主角技能，需要读取主角技能表")]
    public bool BeSkill;
    [VisibilityWithBool("BeSkill")]
    public int CurSkillId;

    [Tooltip("是否是持续伤害")]
    public bool BeStillAttack;
    [VisibilityWithBool("BeStillAttack")]
    public float StillAttackIntervalTime;

    private GameObject targetObj;

    private float AttackBase;
    private float CritRate;
    private float CritDamage;

    private float curTime = 0;

    private string aniName;

    private float curAttackTime;

    /// <summary>
    /// Time of the last continuous hit for each enemy, cleared on every enable.
    /// </summary>
    private Dictionary<GameObject, float> enemyAttackTimes = new Dictionary<GameObject, float>();

    /// <summary>
    /// True only after SetCollider, and it lets Update deactivate the object when the window ends;
    /// without it the object stays active and only stops dealing damage.
    /// </summary>
    private bool beSetActive;

    /// <summary>
    /// Gates both trigger callbacks; it is true from enable until the time window ends.
    /// </summary>
    private bool beAttackControl = false;

    void Start()
    {
        // Start runs once, after the first OnEnable; on a beAttackOnPlayer collider, SetCollider
        // can later replace the damage point read here.
        if (BeSkill)
        {
            ReadSkillData();
        }

        if (BePetAttack)
        {
            // Stats come from the table row for this pet type at the level of the currently
            // selected saved pet.
            AttackBase = ConfigData.Instance().petConfigData[(int)petType][(int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].atk;
            CritRate = ConfigData.Instance().petConfigData[(int)petType][(int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].critRate;
            CritDamage = ConfigData.Instance().petConfigData[(int)petType][(int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].critDamage;
        }
    }

    void OnEnable()
    {
        curTime = 0;
        if (bePositionOnPlayer)
        {
            // Only the z offset follows the player's facing. With disPosition (0,1,2) and
            // forward.z of -1, the offset is (0,1,-2), while x and y are always added unchanged.
            transform.position = Player.Instance.transform.position + new Vector3(disPosition.x, disPosition.y, disPosition.z * Player.Instance.transform.forward.z);
        }
        // Set one interval before enable time, so an enemy with no entry yet can be hit on its
        // first stay frame.
        curAttackTime = Time.time - StillAttackIntervalTime;
        enemyAttackTimes.Clear();
        beSetActive = false;
        beAttackControl = true;
    }

    void ReadSkillData()
    {
        // The equipped skill in slot CurSkillId gives the type, and the current role's saved data
        // gives the level; together they pick the table row.
        int curSkillType = (int)Player.Instance.skills[CurSkillId].MidSkill.skillTypeId;
        int skillLevel = (int)DataManager.Instance._savePlayers[Player.Instance.GetRoleID()].saveSkills[CurSkillId].skillLevel;

        string damagePointAmount = ConfigData.Instance().skillDamageConfigData[curSkillType][skillLevel].damagePointAmount;

        if (damagePointAmount == null)
        {
            return;
        }

        // Entries read as multiplier,flat value. With several ;-separated entries only the first
        // is used, so 1.5,20;2,40 gives AttackArgument 1.5 and Value 20. A string with neither
        // separator leaves damagePoint unchanged.
        if (damagePointAmount.Contains(";"))
        {
            string[] f = damagePointAmount.Split(';');
            string[] s1 = f[0].Split(',');
            damagePoint.AttackArgument = float.Parse(s1[0], CultureInfo.InvariantCulture);
            damagePoint.Value = float.Parse(s1[1], CultureInfo.InvariantCulture);
        }
        else if (damagePointAmount.Contains(","))
        {
            string[] s = damagePointAmount.Split(',');
            damagePoint.AttackArgument = float.Parse(s[0], CultureInfo.InvariantCulture);
            damagePoint.Value = float.Parse(s[1], CultureInfo.InvariantCulture);
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (beTimeOnPlayer)
        {
            // Live only while the animator is in the clip given to SetCollider and has not passed
            // StillAnimaTime; leaving the clip ends the window at once.
            if (!(Player.Instance.animaInfo.IsName(aniName) && Player.Instance.animaInfo.normalizedTime <= StillAnimaTime))
            {
                if (beSetActive)
                {
                    gameObject.SetActive(false);
                }
                beAttackControl = false;
            }
        }
        else
        {
            curTime += Time.deltaTime;
            if (curTime > StillSecondTime)
            {
                if (beSetActive)
                {
                    gameObject.SetActive(false);
                }
                beAttackControl = false;
            }
        }
    }

    public void SetCollider(string aniName, AttackBuff _attackbuff, AnimaPoint _damagePoint)
    {
        // Activation comes first: on an inactive object, OnEnable resets beSetActive to false, so
        // the flag must be set after this call.
        gameObject.SetActive(true);
        this.aniName = aniName;
        // Only colliders marked beAttackOnPlayer take the caller's buff and damage point; others
        // keep their own.
        if (beAttackOnPlayer)
        {
            attackBuff = _attackbuff;
            damagePoint = _damagePoint;
        }
        beSetActive = true;
    }

    void OnTriggerEnter(Collider other)
    {
        // Single-hit mode strikes once per entry, so an enemy is hit again only after it leaves
        // and re-enters.
        if (!beAttackControl || BeStillAttack)
        {
            return;
        }

        if (other.CompareTag("Enemy"))
        {
            AttackEnemy(other.gameObject.GetComponent<Enemy>());
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (!beAttackControl || !BeStillAttack)
        {
            return;
        }

        if (other.CompareTag("Enemy"))
        {

            // Each enemy in the trigger keeps its own timer, so every one is hit once per interval.
            float lastAttackTime;
            if (!enemyAttackTimes.TryGetValue(other.gameObject, out lastAttackTime))
            {
                // E.g. enabled at 5.0 with an interval of 0.5, a new enemy is hit at 5.02, and
                // next at 5.52 or later.
                lastAttackTime = curAttackTime;
            }
            if (Time.time > lastAttackTime + StillAttackIntervalTime)
            {
                enemyAttackTimes[other.gameObject] = Time.time;
                AttackEnemy(other.gameObject.GetComponent<Enemy>());
            }
        }
    }


    void AttackEnemy(Enemy enemy)
    {
        Vector3 forceTemp = Vector3.zero;

        // The push runs along the player's facing axis, away from the player. An enemy less than
        // 90 degrees off facing goes forward; one behind goes back. With force (0,3,5), an enemy
        // behind gets -forward*5 + up*3, and force.x is ignored.
        if (damagePoint.isForceAround)
        {
            if (Vector3.Angle(Player.Instance.curTransform.forward, enemy.curTransform.position - Player.Instance.curTransform.position) < 90)
            {
                forceTemp = Player.Instance.curTransform.forward.normalized * damagePoint.force.z + (Vector3.up * damagePoint.force.y);
            }
            else
            {
                forceTemp = -Player.Instance.curTransform.forward.normalized * damagePoint.force.z + (Vector3.up * damagePoint.force.y);
            }
        }
        else
        {
            forceTemp = Player.Instance.curTransform.forward.normalized * damagePoint.force.z + (Vector3.up * damagePoint.force.y);
        }

        // Pets roll crit and compute damage with their own stats; otherwise the player's methods
        // do both.
        bool isCrtical = BePetAttack ? GetDamageIsCritical() : Player.Instance.GetDamageIsCritical();

        float damageTemp = BePetAttack ? GetDamage(damagePoint.AttackArgument, damagePoint.Value, isCrtical) : Player.Instance.GetDamage(damagePoint.AttackArgument, damagePoint.Value, isCrtical);

        float attackBuffRateTemp = UnityEngine.Random.Range(0, 100);

        AttackParam param = new AttackParam();
        param.setBound(damagePoint.isBound);
        param.SetForce(forceTemp);
        // The roll is 0.00 to 0.99. A rate of 0.3 applies the buff on rolls under 0.3, which is 30
        // of 100. A rate of 0 never applies it.
        param.setAttackBuff((attackBuffRate) > attackBuffRateTemp / 100f ? attackBuff : AttackBuff.None);
        param.SetHurtType(damagePoint.hurtType);
        param.SetDamage(damageTemp);
        param.SetCrit(isCrtical);
        param.SetIsSkill(false);
        param.SetIsAttackDown(false);
        param.SetBuffLevel(0);
        param.SetHurtEffectType(HurtEffectType.None);
        enemy.ReceiveAttack(param);
    }

    public float GetDamage(float AttackArgument, float Value, bool isCrtical)
    {
        // E.g. AttackBase 100, AttackArgument 1.5 and Value 20 give 170, and a crit with
        // CritDamage 0.5 raises it to 255.
        float finalAtk = AttackBase * AttackArgument + Value;

        if (isCrtical)
        {
            finalAtk = finalAtk + finalAtk * CritDamage;
        }

        return finalAtk;
    }

    public bool GetDamageIsCritical()
    {
        // The roll is an integer from 1 to 99, so CritRate 0.25 crits on 1 to 24, which is 24 of
        // 99 values.
        if (CritRate > 0)
        {
            int i = UnityEngine.Random.Range(1, 100);
            if (i < CritRate * 100f)
            {
                return true;
            }
        }
        return false;
    }
}
