/*
 * Keeps enemies that come from behind the player in a line along the z axis around the player.
 * Enemies join through Register. Planning starts only once the number registered equals the count
 * given to SetEnemyCount, as lowered by Dead. While formation is on, Update periodically re-sorts
 * the enemies by z, builds the same number of target z positions around the player, moves any
 * point that lands near a door to the player's other side, and pairs enemies with points in order.
 * When the player has barely moved, it instead waits for every enemy to reach its target, then
 * triggers their skill and ends formation for good.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/************************************************
 * 
 * 后方来的敌人队列管理
 * 
 * ********************************************/
public class AfterEnemyManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other scripts reach.
    /// </summary>
    public static AfterEnemyManager mInstance = null;

    List<AfterEnemy> afterEnemys;       //后方来的敌人队列列表
    List<Vector3> targetPoints;         //敌人们目标点（目标点是根据敌人个数排好序的）

    int enemyCount;                 //总敌人数             
    /// <summary>
    /// Makes SetEnemyCount take effect only once.
    /// </summary>
    bool isSet;

    float thinkCD;                      //中心腾排队敌人目标点位置CD
    bool isCanThink;                    //能否执行计算并重排目标点
    public bool isFormation;            //是否排列

    private Vector3 lastPlayerPos = Vector3.zero;
    void Awake()
    {
        mInstance = this;
        afterEnemys = new List<AfterEnemy>();
        targetPoints = new List<Vector3>();
        lastPlayerPos = Vector3.zero;


        thinkCD = 0.1f;                     //重排目标点间隔时间
        isCanThink = false;
        isFormation = true;
    }
    void Update()
    {
        if (isCanThink)
        {
            if (afterEnemys.Count > 0)
            {
                if (isFormation)
                {
                    thinkCD -= Time.deltaTime;
                    if (thinkCD <= 0)
                    {
                        // The first check runs after 0.1 s, and later ones run every 0.5 s.
                        thinkCD = 0.5f;
                        // Targets are rebuilt only after the player has moved more than one unit
                        // in z since the last rebuild; otherwise the line is treated as settled
                        // and CheckToSkill runs instead.
                        if (Mathf.Abs(Player.Instance.curTransform.position.z - lastPlayerPos.z) > 1)
                        {

                            lastPlayerPos = Player.Instance.curTransform.position;
                            SortEnemy();         //排序敌人队列（按z从小到大）
                            
                            GetTargetPoints(afterEnemys.Count);
                            // Both lists are sorted by ascending z and have the same length, so
                            // the rearmost enemy takes the rearmost point, and so on.
                            for (int i = 0; i < afterEnemys.Count; i++)
                            {
                                afterEnemys[i].SetFormationTarget(targetPoints[i]);
                            }
                        }
                        else
                        {
                            CheckToSkill();
                        }
                    }
                }
            }
        }
    }

    //设置一开始敌人的总数
    public void SetEnemyCount(int count)
    {
        // The first call wins, and later calls are ignored even if their count differs.
        if (!isSet)
        {
            isSet = true;
 
            enemyCount = count;
            
        }
    }

    //排序
    private void GetTargetPoints(int count)
    {
        if (count <= 0)
            return;
        GetSymmetryPoints(count);
        CorrectAndSort();
    }

    //以玩家为中心对称分布，若敌人奇数个，则玩家前面会多排一个位置
    private void GetSymmetryPoints(int count)
    {
        targetPoints.Clear();
        int before;
        if (count == 1)
        {
            before = 0;
        }
        else
        {
            before = count / 2;
        }
        // Example: 5 enemies give before 2 and after 3.
        int after = count - before;
        Vector3 playerPos = Player.Instance.curTransform.position;
        Vector3 temp = playerPos;
        // With zero rotation the larger group goes to lower z; with any other rotation the two
        // groups swap sides. Example: a player at z 10 with zero rotation and 3 enemies gives z 8,
        // 9 and 11.
        if (Player.Instance.curTransform.eulerAngles == Vector3.zero)
        {
            for (int i = after; i > 0; i--)
            {
                temp.z = playerPos.z - i;
                targetPoints.Add(temp);
            }

            for (int i = 0; i < before; i++)
            {
                temp.z = playerPos.z + (i + 1);
                targetPoints.Add(temp);
            }
        }
        else
        {
            for (int i = before; i > 0; i--)
            {
                temp.z = playerPos.z - i;
                targetPoints.Add(temp);
            }

            for (int i = 0; i < after; i++)
            {
                temp.z = playerPos.z + (i + 1);
                targetPoints.Add(temp);
            }
        }
       
        // Pushes every point two more units away from the player, which leaves a gap around them:
        // 8, 9 and 11 become 6, 7 and 13.
        for(int i = 0; i < targetPoints.Count; i ++)
        {
            if(targetPoints[i].z > Player.Instance.curTransform.position.z)
            {
                targetPoints[i] = new Vector3(targetPoints[i].x, targetPoints[i].y, targetPoints[i].z + 2);
            }
            else
            {
                targetPoints[i] = new Vector3(targetPoints[i].x, targetPoints[i].y, targetPoints[i].z - 2);
            }
            
        }
    }

    //根据X矫正并将列表排序
    private void CorrectAndSort()
    {
        for (int i = 0; i < targetPoints.Count; i++)
        {
            targetPoints[i] = CorrectPoint(targetPoints[i]);
        }
        // Mirroring in CorrectPoint can break the order, so the points are sorted by z again for
        // the pairing in Update.
        targetPoints.Sort((Vector3 a, Vector3 b) => { return a.z.CompareTo(b.z); });

    }

    private void SortEnemy()
    {
        afterEnemys.Sort((AfterEnemy a, AfterEnemy b) => { return a.curTransform.position.z.CompareTo(b.curTransform.position.z); });
    }

    private Vector3 CorrectPoint(Vector3 point)
    {
        Vector3 _point = point;
        // Only the nearer of the two doors, measured by z distance, is checked.
        if (Mathf.Abs(_point.z - LevelManger.Instance.doorTFs[0].position.z) < Mathf.Abs(LevelManger.Instance.doorTFs[1].position.z - _point.z))
        {
            //离门小于2距离
            if (_point.z - LevelManger.Instance.doorTFs[0].position.z < 2)
            {
                // Mirrors the original z about the player and adds 0.5. The test also passes for
                // points beyond the door. Example: with the player at z 10, a door at z 5 and a
                // point at z 6, the result is 20 - 6 + 0.5 = 14.5.
                _point.z = GetSymmetryPointAboutPlayer(point.z) + 0.5f;
            }
        }
        else
        {
            //离门小于2距离
            if (LevelManger.Instance.doorTFs[1].position.z - _point.z < 2)
            {
                // Does the same mirroring for the other door, shifted by 0.5 the other way.
                _point.z = GetSymmetryPointAboutPlayer(point.z) - 0.5f;
            }
        }
        return _point;
    }

    //注册后方敌人加入队列
    public void Register(AfterEnemy afterEnemy)
    {
        if (!isFormation)
            return;
        // Duplicates are ignored, and no enemy joins once formation has ended.
        if (!afterEnemys.Contains(afterEnemy))
        {
            afterEnemys.Add(afterEnemy);
            if (!isCanThink)
            {
                // Planning starts when the list size equals the expected count, and once on it
                // stays on.
                if (afterEnemys.Count == enemyCount)
                {
                    isCanThink = true;
                }
            }
        }
    }

    //剔除敌人队列
    public void UnRegister(AfterEnemy afterEnemy)
    {
        if (afterEnemys.Contains(afterEnemy))
        {
            afterEnemys.Remove(afterEnemy);
        }
    }

    //敌人死亡，一开始设置数量--
    public void Dead()
    {
        // Lowers the count that Register waits for.
        enemyCount--;
    }

    //当坐标相近时，检查并执行排队技能
    public void CheckToSkill()
    {
        // An empty list counts as ready; Update calls this only when enemies are present.
        bool isReadyFoamation = true;
        for (int i = 0; i < afterEnemys.Count; i++)
        {
            if (!afterEnemys[i].isReachTarget)
            {
                isReadyFoamation = false;
                break;
            }
        }
        if (isReadyFoamation)
        {
            for (int i = 0; i < afterEnemys.Count; i++)
            {
                afterEnemys[i].SetSkillAfterFormation();
            }
            // Stops the periodic work in Update and blocks any further Register calls.
            isFormation = false;
        }
    }

    //获取相对与玩家z坐标对称点
    private float GetSymmetryPointAboutPlayer(float pointZ)
    {
        float _z = 0;
        // Reflects z through the player's z: with the player at 10, a z of 6 becomes 14.
        _z = 2 * Player.Instance.curTransform.position.z - pointZ;
        return _z;
    }
}
