/*
 * Base component for characters. It holds health, jump, gravity and skill data set in the
 * inspector, along with runtime state. Its virtual hooks for damage, forces, QTE movement and
 * attacks return neutral values or do nothing here. Its concrete methods heal by a fraction of max
 * HP, toggle body objects and place a shadow on the surface below. RoleBaseDebuff is a plain
 * holder for a debuff's timers and slowing values.
 */
using UnityEngine;
using System;

public class RoleBase : MonoBehaviour {

    #region inspector
    public RoleBaseType roleBaseType;

    public NormalSkill[] attacks;
    public CommonSkill[] skills;
    public NormalSkill[] Jumpattacks;
    public Dead dead;
    public float jumpSpeed;
    public float secondJumpSpeed;
    public float gravity = 50;
    public float HP;
    public float curHp;
    public bool isGravity;
    public bool isInvincible;
    public Vector3 CurMoveClimbSpeed;

    public float attractSpeedRate;//被吸引的速率
    #endregion

    #region noinspector
    public int CurAttack;
    [NonSerialized]
    public int CurSkill;
    [NonSerialized]
    public HurtType CurHurtType;
    [NonSerialized]
    public int CurJumpAttack;
    [NonSerialized]
    public int level = -1;
    [NonSerialized]
    public Vector3 characterControllerCenter;
    [NonSerialized]
    public float characterControllerRadius;
    [NonSerialized]
    public float characterControllerHeight;
    [NonSerialized]
    public Animator animator;
    [NonSerialized]
    public AnimatorStateInfo animaInfo;

    public GameObject[] bodyObjs;
    public Transform shadowTf;
    private RaycastHit shadowHit;

    [NonSerialized]
    public bool isDead;
    [NonSerialized]
    public int buffLevel;
    [NonSerialized]
    public GroundBoard curGroundBoard;

    [NonSerialized]
    public Transform curTransform;//当前的transform

    [NonSerialized]
    public Vector3 pointBeforeQte = Vector3.zero;
    [NonSerialized]
    public Quaternion rotationBeforeQte = Quaternion.identity;
    #endregion

    #region virtual
    public virtual float GetDamage(float AttackArgument, float Value, bool isCritical) {
        return 0;
    }

    public virtual bool GetDamageIsCritical() {
        return false;
    }

    public virtual bool isNameWithCurStateStype() {
        return true;
    }

    public virtual void AddForce(Vector3 dir) {
    }

    public virtual void SetObjInRole(GameObject objInRoles) {
    }

    public virtual void QteMove(bool isMoveToSky) {
    }

    public virtual void ReceiveAttack(AttackParam attackParam) {
        // The one-argument overload forwards with no special attack, so a subclass can override
        // only the two-argument form.
        ReceiveAttack(attackParam, null);
    }
    public virtual void ReceiveAttack(AttackParam attackParam, SpecialAttack specialAttack) {
    }

    public virtual void DoForceMove() { 
    }

    public virtual void ConstSpeedMove() {
    }
    #endregion

    #region method
    public void AddHp(float rate) {
        // rate is a fraction of max HP: with HP 200 and rate 0.25, curHp rises by 50 and is capped
        // at 200. A negative rate lowers curHp with no lower bound.
        curHp += HP * rate;
        if (curHp > HP) {
            curHp = HP;
        }
    }
    public void SetBody(bool isShow) {
        for (int i = 0; i < bodyObjs.Length; i++) {
            bodyObjs[i].SetActive(isShow);
        }
    }
    public virtual void SetColor(Color color) {
    }

    public virtual void SetInterrupt(float interruptTm,bool isStart) {
    }

    public void SetShadow(Vector3 point) {
        if (shadowTf != null) {
            // Casts straight down up to 100 units against the ground, default, board, vehicle and
            // shield layers combined; on a miss the shadow keeps its last position.
            if (Physics.Raycast(point, Vector3.down, out shadowHit, 100, (int)ConstData.GroundLayerMask | (int)ConstData.DefaultLayerMask | (int)ConstData.BoardLayerMask | (int)ConstData.VehicleLayerMask | (int)ConstData.ShieldLayerMask)) {
                shadowTf.position = shadowHit.point;
            }
        }
    }
    #endregion

    public class RoleBaseDebuff {
        public AttackBuff ab;
        public float DebuffTm;
        public Transform DebuffTFObj;

        public float ReducingTm;
        public float ReducingIntervalTm;
        public float ReducingValue;
        public float SlowDownSpeedValue;
    }
}
