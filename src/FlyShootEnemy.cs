/*
 * Implements a flying shooter enemy. Once FindTargetFly marks it as arrived, it drifts sideways
 * with the camera-paced speed each frame until its life timer runs out. A stay timer set through
 * SetStayTime clears isCanMove. For enemies not in a team, CheckStay sets isCanMove again when the
 * timer runs out. At spawn every instance registers with a FlyManager, which is created on demand,
 * and it unregisters when disabled. Each frame it asks CameraManager whether it may remain, and if
 * not it sends itself a large attack.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;

public class FlyShootEnemy : Enemy 
{
	/// <summary>
	/// Set by FindTargetFly on arrival; enables the sideways drift in SubUpdate.
	/// </summary>
	[System.NonSerialized]
    public bool isReachTarget;
    public float stayTargetTime = 3;
    private float curStayTargetTime;
    [System.NonSerialized]
    public bool isCanMove;
    [System.NonSerialized]
    public float targetY;
    public float liftTime;
    [System.NonSerialized]
    public bool isTeam;

    /// <summary>
    /// Seconds of sideways drift after arrival. curLife counts down from this value.
    /// </summary>
    public float life = 10;
    private float curLife;

	protected override void InitData () 
	{
        isReachTarget = false;
        curStayTargetTime = 0;
        isCanMove = false;
        targetY = 0;
        isTeam = false;
        curLife = life;
	}

	protected override void SubUpdate () 
    {
        CheckDeath();
        if (isReachTarget)
        {
            // Drift and the stay countdown stop entirely while in the Dead state.
            if (curStateType == Enemy.StateType.Dead)
            {
                return;
            }
            if (IsLookRight)
            {
                moveSpeed = CameraManager.Instance.flyShootSpeed;
            }
            else
            {
                moveSpeed = -CameraManager.Instance.flyShootSpeed;
            }
            curLife -= Time.deltaTime;
            // When the life timer runs out, only the horizontal drift stops. State and vertical
            // movement are untouched.
            if (curLife <= 0)
            {
                moveSpeed = 0;
            }
            DoMove(moveSpeed);
            
            // Team members skip the local countdown and are not released here.
            if (!isTeam)
            {
                CheckStay();
            }
        }
    }

    private void CheckStay()
    {
        // Counts down only from a positive value and releases the enemy once the value drops below
        // zero.
        if (!isCanMove && curStayTargetTime > 0)
        {
            curStayTargetTime -= Time.deltaTime;
            if (curStayTargetTime < 0)
            {
                isCanMove = true;
            }
        }
    }

    public void SetMove(bool isMove)
    {
        isCanMove = isMove;
    }

    /// <summary>
    /// Clears isCanMove at once, so FlyFly's vertical movement pauses until the countdown or
    /// SetMove releases it.
    /// </summary>
    public void SetStayTime(float stayTime)
    {
        isCanMove = false;
        curStayTargetTime = stayTime;
    }

    private void CheckDeath()
    {
        // When CameraManager reports that the enemy may not remain, it receives a 10001-damage
        // attack with no attacker through the normal ReceiveAttack path.
        if (!CameraManager.Instance.CheckDeath(curTransform, CameraManager.Instance.flyShootSpeed))
        {
            AttackParam attackParam = new AttackParam();
            attackParam.SetDamage(10001);
            ReceiveAttack(attackParam, null);
        }
    }

	override public void SpawnInit (EnemyClass enemyClass)
	{
		base.SpawnInit (enemyClass);
        // A FlyManager object is created by the first flying enemy that finds none.
        if (!FlyManager.mInstance)
        {
            GameObject go = new GameObject("FlyManager");
            go.AddComponent<FlyManager>();
        }
        isTeam = enemyClass.isTeam;
        // The count to wait for is the flying enemies of the wave that spawned this one.
        int count = 0;
        foreach (EnemyCreat creat in FindObjectsOfType<EnemyCreat>())
        {
            foreach (EnemyCreat.Wave wave in creat.EnemyWaves)
            {
                // If several waves contain this entry, the last one scanned sets count. If none
                // does, count stays 0.
                if (Array.IndexOf(wave.Enemys, enemyClass) >= 0)
                {
                    count = Array.FindAll(wave.Enemys, e => e.Obj.GetComponent<FlyShootEnemy>() != null).Length;
                }
            }
        }
        FlyManager.mInstance.SetInit(count, stayTargetTime, liftTime);
        FlyManager.mInstance.Register(this);
	}
  
    protected override bool GetIsCanReceive(AttackParam attackParam)
    {
        // Hits are rejected before birth, after death, and once out of HP past deadTm.
        if (!isBorned || isDead || (isNoHp && Time.time >= deadTm))
        {
            return false;
        }
        return true;
    }

    protected override void GetDefense(AttackParam attackParam)
    {
        isDefense = false;
    }

    protected override bool GetIsCanShowHurt(AttackParam attackParam)
    {
        // A positive hit flashes unless the ice debuff is active. Blood is shown either way, and
        // false is returned.
        if (attackParam.damage > 0 && !curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce))
        {
            Flash();
        }
        ShowBlood();
        return false;
    }

    protected override void SubOnDisable()
    {
        // Dead is reported before UnRegister, and both are skipped if the manager is already gone.
        if (FlyManager.mInstance == null)
        {
            return;
        }
        FlyManager.mInstance.Dead();
        FlyManager.mInstance.UnRegister(this);
    }
}
