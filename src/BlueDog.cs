/*
 * BlueDog is a Dog that starts hidden, tinted with hideColor, and comes out of hiding when hideTm
 * expires or when a hit reaches AttackToSet. While hidden, it only takes percent damage and cannot
 * be adsorbed or grabbed.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class BlueDog : Dog {
    [NonSerialized]
    public bool isHide;
    public Color hideColor;
    public float hideTm = 20;
    /// <summary>
    /// Absolute Time.time at which hiding ends. It is set only when hiding starts.
    /// </summary>
    private float hideEndTm;

    protected override void DogInit() {
        this.isHide = false;
        this.SetHide(true);
    }

    protected override void SubUpdate() {
        // Example: hideTm 20, hidden at time 3. The first update after time 23 unhides the dog and
        // sends it to Back.
        if (this.isHide && Time.time > this.hideEndTm) {
            this.SetHide(false);
            this.ChangeStateOut(StateType.Back);
        }
    }

    public void SetHide(bool hide) {
        this.isHide = hide;
        if (this.isHide) {//结束时间
            this.hideEndTm = Time.time + this.hideTm;
        }
        this.SetColor(this.isHide ? this.hideColor : DataManager.Instance.normalColor);
    }

    protected override bool GetIsCanReceive(AttackParam attackParam) {
        // A hidden dog still accepts attacks whose isPercentDamage is true.
        if (!this.isBorned || this.isDead || this.curStateType == StateType.Defense || this.isHide && !attackParam.isPercentDamage || this.isGuiding || this.isNoHp && Time.time >= this.deadTm) {
            return false;
        }
        return true;
    }

    protected override bool AttackToSet(AttackParam attackParam) {
        // A hit that reaches AttackToSet reveals the dog and always lets the attack apply.
        if (this.isHide) {
            this.SetHide(false);
        }
        return true;
    }

    protected override void SetDefenseAnimation() {
        this.ChangeStateOut(StateType.SneakStart);
    }

    public override bool GetIsCanBeAdsorption() {
        return !this.isHide && base.GetIsCanBeAdsorption();
    }

    public override bool GetIsCanBeGrab() {
        return this.isBorned && this.curHp > 0 && !this.isHide && this.IsOnSameBoard(this.target.curGroundBoard) && !this.isGuiding && !this.curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce) && this.isOnTrack;
    }
}
