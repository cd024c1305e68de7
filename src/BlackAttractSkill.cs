/*
 * Pulls enemies toward this object's transform during a time window after each enable. Update
 * counts time, and once DelayAttractTime has passed it marks every level enemy in range that
 * allows adsorption, each one once. Past AttractEndTime, or when the object is disabled, every
 * marked enemy is released. Start fills the inspector's damage points from the skill damage table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class BlackAttractSkill : MonoBehaviour
{

    public int skillIndex;
    public float DelayAttractTime;
    public float AttractEndTime;

    private string animaName;
    private float attractTime;
    private bool beStopAttract = false;

    /// <summary>
    /// Inclusive radius, measured from the enemy's curTransform to this transform.
    /// </summary>
    public float attractDistance;

    public List<AnimaPoint> DamagePoints;
    private List<AnimaPoint> damagePoints = new List<AnimaPoint>();

    /// <summary>
    /// Enemies currently pulled; it keeps SetAdsorption from being called twice on one enemy and
    /// lists who must be released.
    /// </summary>
    List<Enemy> attractEnemyList = new List<Enemy>();

    // Use this for initialization
    void Start()
    {
        int curSkillType = (int)Player.Instance.skills[skillIndex].MidSkill.skillTypeId;
        int skillLevel = (int)DataManager.Instance._savePlayers[Player.Instance.GetRoleID()].saveSkills[skillIndex].skillLevel;

        string damagePointAmount = ConfigData.Instance().skillDamageConfigData[curSkillType][skillLevel].damagePointAmount;

        // Segments map to DamagePoints by index. With two points, 1.2,10;2,30 sets point 0 to
        // (1.2,10) and point 1 to (2,30), and segments past the count or without a comma are
        // skipped. Setting fields through the list indexer compiles only if AnimaPoint is a
        // reference type, so the inspector's objects themselves change.
        if (damagePointAmount.Contains(";"))
        {
            string[] f = damagePointAmount.Split(';');
            for (int i = 0; i < DamagePoints.Count; i++)
            {
                if (i < f.Length && f[i].Contains(","))
                {
                    string[] s1 = f[i].Split(',');
                    DamagePoints[i].AttackArgument = float.Parse(s1[0], CultureInfo.InvariantCulture);
                    DamagePoints[i].Value = float.Parse(s1[1], CultureInfo.InvariantCulture);
                }
            }
        }
        else if (DamagePoints.Count >= 1 && damagePointAmount.Contains(","))
        {
            string[] s = damagePointAmount.Split(',');
            DamagePoints[0].AttackArgument = float.Parse(s[0], CultureInfo.InvariantCulture);
            DamagePoints[0].Value = float.Parse(s[1], CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Each enable restarts the timer and rebuilds damagePoints from DamagePoints.
    /// </summary>
    void OnEnable()
    {
        damagePoints.Clear();
        for (int i = 0; i < DamagePoints.Count; i++)
        {
            damagePoints.Add(DamagePoints[i]);
        }
        beStopAttract = false;
        attractTime = 0;
        attractEnemyList.Clear();
    }


    void OnDisable()
    {
        // Releasing here means disabling the skill early never leaves enemies bound to this
        // transform.
        StopAttractEnemy();
    }


    // Update is called once per frame
    void Update()
    {
        attractTime += Time.deltaTime;
        if (attractTime < DelayAttractTime)
        {
            return;
        }

        // This runs every frame after the delay, so enemies that come into range later are caught
        // too. With a delay of 0.5 and an end of 2, pulling runs from 0.5 to 2 seconds.
        AttactEnemy();

        if (!beStopAttract && attractTime > AttractEndTime)
        {
            beStopAttract = true;
            StopAttractEnemy();
        }
    }

    void AttactEnemy()
    {
        if (beStopAttract)
        {
            return;
        }
        for (int i = 0; i < LevelManger.Instance.LevelEnemys.Count; i++)
        {
            if (!attractEnemyList.Contains(LevelManger.Instance.LevelEnemys[i]) && LevelManger.Instance.LevelEnemys[i].GetIsCanBeAdsorption() && isInAttractDistance(LevelManger.Instance.LevelEnemys[i]))
            {
                LevelManger.Instance.LevelEnemys[i].SetAdsorption(true, transform);
                attractEnemyList.Add(LevelManger.Instance.LevelEnemys[i]);
                DebugUtil.Info("小怪受到吸引力", true);
            }
        }
    }

    void StopAttractEnemy()
    {
        // Iterates backward because each entry is removed while looping.
        for (int i = attractEnemyList.Count - 1; i >= 0; i--)
        {
            attractEnemyList[i].SetAdsorption(false, null);
            attractEnemyList.RemoveAt(i);
            DebugUtil.Info("小怪受到吸引力消失", true);
        }
        attractEnemyList.Clear();
    }
    bool isInAttractDistance(Enemy enemy)
    {
        if (Vector3.Distance(enemy.curTransform.position, transform.position) <= attractDistance)
        {
            return true;
        }
        return false;
    }

}
