/*
 * Pulls enemies that touch its trigger onto this object by reparenting them, then later releases
 * them all with a random push along the player's forward direction and upward. An enemy is held
 * only if it reports that it can be adsorbed and is not already in the list. Each frame it reads
 * the player's current animator state and ends itself once the end value is passed. In timer mode
 * that value is compared with elapsed seconds, and in every mode with the animation's normalized
 * time. Ending releases every held enemy and deactivates the object, whose OnDisable then runs on
 * an already emptied list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 吸附技能：触发到范围内可被吸附的敌人时将其吸附到技能节点上，已经被吸附过的敌人不再重复吸附
/// </summary>
public class AdsorbSkill : MonoBehaviour
{
    public bool beTimeOnTime;//是否以时间机制退出吸取
    public float startAnimaTime;//动画基于什么时间开始
    /// <summary>
    /// Used both as seconds, in timer mode, and as a normalized animation time, so one value serves
    /// both checks.
    /// </summary>
    public float endAnimaEnd;//动画基于什么时间结束
    // 吸附力
    public float maxAdsorptionForceY = 15;//最大的y轴吸引力
    public float minAdsorptionForceY = 10;//最小的y轴吸引力
    public float maxAdsorptionForceZ = 20;//最大的z轴吸引力
    public float minAdsorptionForceZ = 10;//最小的z轴吸引力
    private float adsorbForceY;//计算后的y轴吸引力
    private float adsorbForceZ;//计算后的z轴吸引力
    public List<Enemy> adsorbEnemyList;//已经被吸附的敌人
    private AnimatorStateInfo stateInfo;
    private string animaName;
    private float curTime;
    void OnDisable()
    {
        for (int i = 0; i < adsorbEnemyList.Count; i++)
        {
            // Each released enemy gets its own force, because getAdsorbForce rolls new random
            // values on every call.
            adsorbEnemyList[i].SetTriggerAdsorption(false, getAdsorbForce());
        }
        adsorbEnemyList.Clear();
    }

    void OnEnable()
    {
        adsorbEnemyList.Clear();
        curTime = 0;
    }

    /// <summary>
    /// Rolls the Y and Z strengths between their limits. For example, Z 15 and Y 12 with the player
    /// facing +Z gives (0, 12, 15).
    /// </summary>
    Vector3 getAdsorbForce()
    {
        adsorbForceY = Random.Range(minAdsorptionForceY, maxAdsorptionForceY);
        adsorbForceZ = Random.Range(minAdsorptionForceZ, maxAdsorptionForceZ);
        Vector3 dir = Player.Instance.curTransform.forward.normalized * adsorbForceZ +
                      Vector3.up * adsorbForceY; //吸附后的方向
        return dir;
    }

    void Update()
    {
        stateInfo = Player.Instance.animaInfo;
        UpdateAdsorb();
    }

    /// <summary>
    /// 动画播放名称
    /// </summary>
    /// <param name="animaName"></param>
    public void SetAdsorbFunction(string animaName)
    {
        this.animaName = animaName;
    }

    //控制动画结束
    private void UpdateAdsorb()
    {
        curTime += Time.deltaTime;
        // The normalized-time test applies even when beTimeOnTime is false, so the skill ends on
        // whichever condition is met first.
        if ((beTimeOnTime == true && curTime >= endAnimaEnd) || endAnimaEnd <= stateInfo.normalizedTime)
        {
            SetAdsorbEnd();//回收吸取技能
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Enemy"))
        {
            Enemy enemy = other.gameObject.GetComponent<Enemy>();
            SetAdsorbEnemy(enemy);
        }
    }

    /// <summary>
    /// 回收吸取技能
    /// </summary>
    public void SetAdsorbEnd()
    {
        for (int i = 0; i < adsorbEnemyList.Count; i++)
        {
            adsorbEnemyList[i].SetTriggerAdsorption(false, getAdsorbForce());
        }
        adsorbEnemyList.Clear();
        gameObject.SetActive(false);
    }

    private void SetAdsorbEnemy(Enemy enemy)
    {
        // The Contains check stops an enemy that leaves and re-enters the trigger from being
        // captured twice.
        if (enemy.GetIsCanBeAdsorption() && !adsorbEnemyList.Contains(enemy))
        {
            enemy.SetTriggerAdsorption(true, Vector3.zero);
            adsorbEnemyList.Add(enemy);
            // Reparenting and then zeroing the local position snaps the enemy onto this node, so
            // it follows the node while held.
            enemy.transform.SetParent(transform);
            enemy.curTransform.localPosition = Vector3.zero;
        }
    }

}
