/*
 * Coordinates a squad of up to three RemoteEnemy units into stacked formations through a small
 * timed state machine. Enemies join through Register and leave through UnRegister. Once enough
 * have joined, Update or Register either places them at a shared start point or starts waiting to
 * form up. Wait checks that every member can form and stands on the same ground board, then pairs
 * two of them or adds the third to an existing pair. CheckInPlace polls until both paired units
 * arrive, sends the bottom one moving and switches to Move; breaking a formation returns to Wait
 * for a cooldown.
 */
using System.Collections.Generic;
using UnityEngine;

public class RemoteEnemyManager : MonoBehaviour
{

    public enum StateType
    {
        None,    
        CheckInPlace,//到达位置检测
        Move,
        Wait//等待
    }
    private StateType curStateType;
    public List<RemoteEnemy> remoteEnemys;
    Vector3 targetPoints;
    bool isSet = false;
    RemoteData remoteData;
    /// <summary>
    /// Time of the latest registration plus 0.5 s; Update waits for it before setting up a squad of
    /// only two.
    /// </summary>
    float bornTm;
    /// <summary>
    /// Set once the first placement or wait has been triggered, so Update and Register do not
    /// trigger it again.
    /// </summary>
    bool isFirstSet = false;
    [System.NonSerialized]
    public GameObject remoteParent;
    [System.NonSerialized]
    public RemoteEnemy bottom;
    public static RemoteEnemyManager mInstance = null;
    /// <summary>
    /// The two units currently joining: index 0 is the bottom and index 1 the unit joining it.
    /// CheckIsReach reads both, so both must be set before entering CheckInPlace.
    /// </summary>
    private RemoteEnemy[] formationingEnemys=new RemoteEnemy[2];
    private float formationTm;
    private float checkInPlaceCD;
    void Awake ()
    {
        mInstance = this;
        remoteEnemys = new List<RemoteEnemy>(3);
        curIsTwoFormation = false;
    }

    void Update()
    {
        CheckStateType();
        // Needs SetInit to have run first, since remoteData is read here.
        if (remoteEnemys.Count > 1&&!isFirstSet && Time.time > bornTm)
        {
            isFirstSet = true;
            if (remoteData.isStartTeam)
            {
                SetBornPos();
            }
            else
            {
                formationTm = Time.time + 0.1f;
                SetStateType(StateType.Wait);
            }
        }
    }

    /// <summary>
    /// 初始化远程怪物管理器
    /// </summary>
    /// <param name="data"></param>
    public void SetInit(RemoteData data)
    {
        // Only the first data passed is kept; later calls are ignored.
        if (isSet)
        {
            return;
        }
        isSet = true;
        remoteData = data;
    }

    /// <summary>
    /// 注册一个远程小怪
    /// </summary>
    /// <param name="remoteEnemy"></param>
    /// <returns></returns>
    public bool Register(RemoteEnemy remoteEnemy)
    {
        // A full squad refuses the caller. A duplicate of an existing member returns true without
        // changing anything.
        if (remoteEnemys.Count >= 3)
        {
            return false;
        }
        if (!remoteEnemys.Contains(remoteEnemy))
        {
            bornTm = Time.time + 0.5f;
            remoteEnemys.Add(remoteEnemy);

            // The third arrival triggers setup at once instead of waiting for bornTm; the
            // !isFirstSet test keeps a squad that is already waiting from being reset.
            if (remoteEnemys.Count == 3)
            {
                if (remoteData.isStartTeam)
                {
                    SetBornPos();
                }
                else if (!isFirstSet)
                {
                    formationTm = Time.time + 0.1f;
                    SetStateType(StateType.Wait);
                }

                isFirstSet = true;
            }
        }
        return true;
    }

    /// <summary>
    /// 解除注册
    /// </summary>
    /// <param name="remoteEnemy"></param>
    public void UnRegister(RemoteEnemy remoteEnemy)
    {
        if (remoteEnemys.Contains(remoteEnemy))
        {
            remoteEnemys.Remove(remoteEnemy);
        }

        // With one or zero members left there is nothing to form, so the formation is ended and
        // the manager destroys itself.
        if (remoteEnemys.Count <= 1)
        {
            OverFormation(-1);
            Destroy(this.gameObject);
        }
    }

    void SetBornPos()
    {
        // Sorting first makes the highest-HP enemy index 0, which becomes the bottom; every member
        // gets the same target point and its own list index.
        SortEnemy();
        GetBornPos();
        remoteParent = remoteEnemys[0].remoteParent;
        for (int i = 0; i < remoteEnemys.Count; i++)
        {
            remoteEnemys[i].SetBorn(targetPoints, i);
        }
        bottom = remoteEnemys[0];
        formationingEnemys[0] = remoteEnemys[0];
        formationingEnemys[1] = remoteEnemys[1];
        SetStateType(StateType.CheckInPlace);
    }

    void GetBornPos()
    {
        targetPoints = remoteEnemys[0].curTransform.position;
        // The start point keeps the first enemy's y and z but takes the player's x.
        targetPoints.x = Player.Instance.curTransform.position.x;
    }

    void SortEnemy()
    {
        // Sorts by current HP, highest first: 30, 80, 50 becomes 80, 50, 30.
        remoteEnemys.Sort((a,b)=>{
            return b.curHp.CompareTo(a.curHp);
        });
    }

    public void SetStateType(StateType stateType)
    {
        curStateType = stateType;
        switch(stateType)
        {
        case StateType.CheckInPlace:
            // Arrival is first checked 0.5 s after entering CheckInPlace.
            checkInPlaceCD=Time.time + 0.5f;
            break;
        }
    }

    [System.NonSerialized]
    public bool curIsTwoFormation = false;
    /// <summary>
    /// 检测状态机
    /// </summary>
    void CheckStateType()
    {
        switch( curStateType)
        {
            case StateType.Move:
                // A two-unit stack with a third member present waits 0.1 s, then brings the third
                // in.
                if(curIsTwoFormation&&remoteEnemys.Count>=3)
                {
                    formationTm = Time.time + 0.1f;
                    SetStateType(StateType.Wait);
                }
                break;
            case StateType.CheckInPlace:
                if (Time.time > checkInPlaceCD)
                {
                    if (CheckIsReach())
                    {
                        // A parent with exactly one child sets curIsTwoFormation, which Move and
                        // Wait use to bring in the third member.
                        if(bottom.remoteParent.transform.childCount==1)
                        {
                            curIsTwoFormation = true;
                        }
                        else
                        {
                            curIsTwoFormation = false;
                        }
                        bottom.ChangeStateOut(Enemy.StateType.MoveBottom);
                        bottom.ChoseNextAttack();
                        bottom.ChoseNextSkill();
                        SetStateType(StateType.Move);
                    }
                    else
                    {
                        // Not arrived yet, so it polls again every 0.1 s.
                        checkInPlaceCD = Time.time + 0.1f;
                    }
                }
                break;
            case StateType.Wait:
                if (Time.time > formationTm)
                {
                    if (!CheckIsCanFormation())
                    {
                        // If members are not ready or stand on different boards, it retries in 0.5
                        // s.
                        formationTm = Time.time + 0.5f;
                    }
                    else
                    {
                        if (curIsTwoFormation)
                        {
                            NoticeThird();
                        }
                        else
                        {
                            FormationPre(true);
                        }
                        SetStateType(StateType.CheckInPlace);
                    }
                }
                break;
        }
    }

    //检测是否可以进行列队
    bool CheckIsCanFormation()
    {
        bool b = true;
        for (int i = 0; i < remoteEnemys.Count; i++)
        {
            if (!remoteEnemys[i].IsCanFormation())
            {
                b = false;
                break;
            }
        }

        if(b)
        {
            if(remoteEnemys.Count==2)
            {
                // Members on different ground boards, compared by index, cannot form; with 0 or 1
                // members only the per-enemy check applies.
                if(remoteEnemys[0].curGroundBoard.index!=remoteEnemys[1].curGroundBoard.index)
                {
                    b = false;
                }
            }
            else if(remoteEnemys.Count==3)
            {
                if(remoteEnemys[0].curGroundBoard.index != remoteEnemys[1].curGroundBoard.index|| remoteEnemys[0].curGroundBoard.index !=remoteEnemys[2].curGroundBoard.index)
                {
                    b = false;
                }
            }
        }

        return b;
    }
    
    /// <summary>
    /// 到达地点
    /// </summary>
    /// <returns></returns>
    bool CheckIsReach()
    {
        bool b = true;
        // Throws if either slot is still null, so CheckInPlace must only follow code that filled
        // both.
        for (int i = 0; i < formationingEnemys.Length; i++)
        {
            if (!formationingEnemys[i].isReachTarget)
            {
                b = false;
                break;
            }
        }
        return b;
    }

    /// <summary>
    /// 开始列队
    /// </summary>
    void FormationPre(bool isSort)
    {
        if(isSort)
        {
            SortEnemy();
        }
        remoteParent = remoteEnemys[0].remoteParent;
        // The two highest-HP members after sorting link to each other, with index 0 as the bottom.
        remoteEnemys[0].FormationPre(remoteEnemys[1], 0);
        remoteEnemys[1].FormationPre(remoteEnemys[0], 1);
        bottom = remoteEnemys[0];
        formationingEnemys[0] = remoteEnemys[0];
        formationingEnemys[1] = remoteEnemys[1];
    }

    /// <summary>
    /// Pairs the third member with the existing bottom; with fewer than three members it does
    /// nothing, though the caller in Wait still switches to CheckInPlace.
    /// </summary>
    public void NoticeThird()
    {
        if (remoteEnemys.Count < 3)
        {
            return;
        }
        remoteEnemys[2].FormationPre(remoteEnemys[0], 2);
        remoteEnemys[0].FormationPre(remoteEnemys[2], 0);
        formationingEnemys[0] = remoteEnemys[0];
        formationingEnemys[1] = remoteEnemys[2];
    }

    /// <summary>
    /// 跳出列队，单个放回，其他继续列队
    /// </summary>
    public void OverFormation(int exceptI)
    {
        // Returns early when no bottom has been chosen or its parent holds no children.
        if (bottom == null||bottom.remoteParent.transform.childCount==0) return;
        for (int i = 0; i < remoteEnemys.Count; i++)
        {
            remoteEnemys[i].ReturnPool (exceptI);
        }
        curIsTwoFormation = false;
        // The next formation attempt waits the full formationCD from the data.
        formationTm = Time.time + remoteData.formationCD;
        SetStateType(StateType.Wait);
    }

    //当前小怪碰到后方，快速让后面的小怪重新组队
    public void OverToFormation(Enemy enemy)
    {
        // Ignored while already waiting, so the half-cooldown timer is not restarted.
        if(curStateType==StateType.Wait)
        {
            return;
        }
        formationTm = Time.time + remoteData.formationCD/2f;
        SetStateType(StateType.Wait);
        for (int i = 0; i < formationingEnemys.Length; i++)
        {
            // Members are matched by transform name, so the enemy that reported is skipped and the
            // others break off.
            if (formationingEnemys[i] != null&& formationingEnemys[i].curTransform!=null&&formationingEnemys[i].curTransform.name != enemy.curTransform.name)
            {
                formationingEnemys[i].OverToFormation();
            }
        }
    }

    /// <summary>
    /// 开启小队人员攻击
    /// </summary>
    public void SetAttack()
    {
        // Starts at 1, skipping index 0, which SetBornPos and FormationPre make the bottom.
        for (int i = 1; i < remoteEnemys.Count; i++)
        {
            remoteEnemys[i].ChangeStateOut(Enemy.StateType.Attack);
        }
    }

    /// <summary>
    /// 开启小队人员技能
    /// </summary>
    public void SetSkill()
    {
        for (int i = 1; i < remoteEnemys.Count; i++)
        {
            remoteEnemys[i].ChangeStateOut(Enemy.StateType.Skill);
        }
    }
}
