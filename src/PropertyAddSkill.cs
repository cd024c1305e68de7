/*
 * Heals the player repeatedly for a set duration and sets up a pet shield, using amounts taken
 * from the skill config for the current skill and its saved level. OnEnable sets absolute
 * deadlines and calls ReadSkillData, which applies the first heal at once. Update heals again
 * every IntervalTm and deactivates the object after ContinueTm.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// 回复技能
/// </summary>
public class PropertyAddSkill : MonoBehaviour
{
    //增加生命值
    private int hpAdd;

    //宠物增加
    private float petShieldAdd;
    private float petShieldContinueTm;
    public GameObject shieldObj;

    //持续时间
    public float ContinueTm;
    //间隔时间
    public float IntervalTm;

    private float tempContinueTm;
    private float tempIntervalTm;

    private RoleBase roleBase;

    void Awake()
    {
        roleBase = GetComponentInParent<RoleBase>();
    }

    void OnEnable()
    {
        // Deadlines are stored as absolute Time.time values, so Update only compares against them.
        tempContinueTm = Time.time + ContinueTm;
        tempIntervalTm = Time.time + IntervalTm;

        ReadSkillData();
    }

    void ReadSkillData()
    {
        int skindId = (int)Player.Instance.skills[Player.Instance.CurSkill].MidSkill.skillTypeId;
        int level = (int)DataManager.Instance._savePlayers[Player.Instance.GetRoleID()].saveSkills[Player.Instance.CurSkill].skillLevel;

        // restorePoint has the form "a,b;c,d": the heal is a*AttackBase+b and the shield life is
        // c*AttackBase+d. For example, "0.5,10;0.2,5" with AttackBase 100 gives a heal of 60 and a
        // shield of 25 lasting 20.
        string addrestorePoint = ConfigData.Instance().skillDamageConfigData[skindId][level].restorePoint;

        if (addrestorePoint == null)
        {
            hpAdd = 0;
            petShieldAdd = 0;
            petShieldContinueTm = 0;
        }
        else if (addrestorePoint.Contains(";"))
        {
            string[] addrestorePointStr = addrestorePoint.Split(';');
            //玩家获得
            string[] addrestorePointStr0 = addrestorePointStr[0].Split(',');
            hpAdd = (int)(float.Parse(addrestorePointStr0[0], CultureInfo.InvariantCulture) * Player.Instance.AttackBase + float.Parse(addrestorePointStr0[1], CultureInfo.InvariantCulture));
            //宠物获得
            string[] addrestorePointStr1 = addrestorePointStr[1].Split(',');
            petShieldAdd = (float.Parse(addrestorePointStr1[0], CultureInfo.InvariantCulture)) * Player.Instance.AttackBase + float.Parse(addrestorePointStr1[1], CultureInfo.InvariantCulture);
            petShieldContinueTm = 20;
        }
        Player.Instance.SetAddHp(hpAdd);

        // An existing pet shield is refreshed in place. Otherwise the shield object is configured
        // and switched on.
        if (Player.Instance.petShield != null)
        {
            Player.Instance.petShield.curLife = petShieldAdd;
            Player.Instance.petShield.ShieldContinueTm = petShieldContinueTm;
        }
        else
        {
            PetShield petShield = shieldObj.GetComponent<PetShield>();
            petShield.curLife = petShieldAdd;
            petShield.ShieldContinueTm = petShieldContinueTm;
            shieldObj.SetActive(true);
        }
    }

    void Update()
    {
        // Both checks run in the same frame, so a heal can still land on the frame the object
        // deactivates.
        if (Time.time >= tempContinueTm)
        {
            this.gameObject.SetActive(false);
        }

        if (Time.time >= tempIntervalTm)
        {
            Player.Instance.SetAddHp(hpAdd);
            tempIntervalTm = Time.time + IntervalTm;
        }
    }
}
