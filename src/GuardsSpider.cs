/*
 * Implements a guard spider tied to the level's spider mother. When it first reaches Move while a
 * mother exists, it switches itself to FindTarget through a one-time latch. FindTargetGuardsSpider
 * and PatrolGuardsSpider then use GetTargetPos to find the edges of a patrol band at a z offset
 * from the mother. The latch is reset when the player dies or is bitten, which lets the spider be
 * sent to FindTarget again. SetIgnoreAttack uses the same latch to send it straight to
 * MoveToAttack.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;

public class GuardsSpider : Enemy
{
    /// <summary>
    /// Distances along z from the mother for the far and near patrol edges. With the defaults, the
    /// edges are 2 units apart.
    /// </summary>
    public float maxPatrolR = 7;
    public float minPatrolR = 5;
    [System.NonSerialized]
    public float curPatrolR;
    [System.NonSerialized]
    public bool isFindTarget;
    [System.NonSerialized]
    public bool isSetFindTarget;
    [System.NonSerialized]
    public bool isPatrol;

    protected override void InitData()
    {
        isFindTarget = false;
        // The float overload of Random.Range includes both ends, so the value lies between 5 and 7
        // with the defaults.
        curPatrolR = UnityEngine.Random.Range(minPatrolR, maxPatrolR);
        isPatrol = false;
    }
    protected override void SubUpdate()
    {
        // The latch stops the switch from repeating each frame. It is also skipped without a
        // mother, since GetTargetPos needs one.
        if (isSetFindTarget || curStateType != Enemy.StateType.Move || LevelManger.Instance.spiderMother == null)
        {
            return;
        }
        isSetFindTarget = true;
        isFindTarget = true;
        ChangeStateOut(Enemy.StateType.FindTarget);
    }

    public Vector3 GetTargetPos(float radius)
    {
        // Compares the mother's z distance to door 0 with her distance to door 1. For example,
        // with a mother at 10 and doors at 4 and 20, 6 < 10 puts radius 5 at z 15.
        if ((LevelManger.Instance.spiderMother.curTransform.position.z - LevelManger.Instance.doorTFs[0].position.z) < (LevelManger.Instance.doorTFs[1].position.z - LevelManger.Instance.spiderMother.curTransform.position.z))
        {
            return LevelManger.Instance.spiderMother.curTransform.position + new Vector3(0, 0, radius);
        }
        else
        {
            return LevelManger.Instance.spiderMother.curTransform.position - new Vector3(0, 0, radius);
        }
    }

    protected override void SubOnDisable()
    {
        if (LevelManger.Instance.spiderMother == null)
        {
            return;
        }
        LevelManger.Instance.spiderMother.RemoveFromGuards(this);
    }

    public override void SetProvokeWhenDead(bool isDead)
    {
        base.SetProvokeWhenDead(isDead);
        // When the player has died, the cooldown override is cleared and the FindTarget latch is
        // reopened.
        if (isPlayerDead)
        {
            SetIgnoreCd(false);
            isSetFindTarget = false;
        }
    }

    public override void SetAwayWhenBite(bool isBite)
    {
        base.SetAwayWhenBite(isBite);
        if (isPlayerBite)
        {
            SetIgnoreCd(false);
            isSetFindTarget = false;
        }
    }



    public void SetIgnoreAttack()
    {
        // Setting the latch first keeps SubUpdate from redirecting this spider to FindTarget.
        isSetFindTarget = true;
        ChangeStateOut(Enemy.StateType.MoveToAttack);
        SetIgnoreCd(true);
    }
}
