/*
 * Enemy that summons up to three XiaoDi minions and, when low on health, rushes its target to
 * explode. SubUpdate runs two countdowns. The call timer starts Call only while moving, not
 * exploding and with fewer than three minions. The explosion timer starts MoveToPlayer once hp is
 * below 30 percent. Minions register through Add and Remove, and disabling this enemy sends each
 * listed minion to Dead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MeleeBlewEnemy : Enemy
{
    [NonSerialized]
    public List<XiaoDi> xiaoDis;

    public float CallCd = 5f;
    private float curCallCd;

    public float explosionCd = 10f;
    [NonSerialized]
    public float curExplosionCd;

    public float explosionRadius = 3f;
    [NonSerialized]
    public bool isExplosionState;
    public AudioClip explosionAC;

    protected override void InitData()
    {
        xiaoDis = new List<XiaoDi>();
        curCallCd = CallCd;

        curExplosionCd = explosionCd;
        isExplosionState = false;
    }

    public void Add(XiaoDi enemy)
    {
        xiaoDis.Add(enemy);
    }

    public void Remove(XiaoDi enemy)
    {
        if (xiaoDis.Contains(enemy))
        {
            xiaoDis.Remove(enemy);
        }
    }

    protected override void SubUpdate()
    {
        //召唤小敌
        if (this.curCallCd >= 0f)
        {
            this.curCallCd -= Time.deltaTime;
        }
        // The timer is reset only when a call starts; while the conditions fail it stays negative,
        // so the call happens on the first frame they all hold.
        if (this.curCallCd < 0f && xiaoDis.Count < 3 && isExplosionState==false && curStateType == StateType.Move)
        {
            curCallCd = CallCd;
            ChangeStateOut(StateType.Call);
        }
        //自爆
        if (this.curExplosionCd >= 0f)
        {
            this.curExplosionCd -= Time.deltaTime;
        }
        // With HP 100, curHp 29 qualifies and 30 does not; isExplosionState latches, so this fires
        // once.
        if (this.curExplosionCd < 0f && isExplosionState == false && curHp < HP*0.3f)
        {
            isExplosionState = true;
            //靠近、自爆
            ChangeStateOut(StateType.MoveToPlayer);
        }
    }
    public override bool GetIsCanBeAdsorption()
    {
        // Once committed to exploding, the enemy can no longer be adsorbed.
        if (this.isExplosionState)
        {
            return false;
        }
        return base.GetIsCanBeAdsorption();
    }

    protected override void SubOnDisable()
    {
        // Iterating from the end keeps the loop valid if a minion removes itself from xiaoDis
        // during the call.
        for (int i = xiaoDis.Count - 1; i >= 0; i--)
        {
            xiaoDis[i].ChangeStateOut(StateType.Dead);
        }
        xiaoDis.Clear();
    }
}
