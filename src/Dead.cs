/*
 * Serializable data holders filled in the inspector: timing, firing, movement, damage and effect
 * points for animation events; QTE start, run and end phases; pet skill slots; special attacks
 * with click-based speed-ups; tutorial steps; and purchase entries. The types have no methods, and
 * Dead and Hurt have no fields.
 */
using System;


[System.Serializable]
public class Dead
{
}


[System.Serializable]
public class Hurt
{
}


[System.Serializable]
public class AnimationEventPoint
{
    public bool isAncher;

    public UnityEngine.Transform[] firePoints;

    [VisibilityWithBool("isAncher", true)]
    public UnityEngine.GameObject bullet;

    /// <summary>
    /// 开始的那个点  
    /// </summary>
    public float animaStart;

    /// <summary>
    /// 结束的那个点
    /// </summary>
    public float animaEnd = 1;

    [UnityEngine.Tooltip("攻击中断点")]
    public float interruptAnima;
    public float interruptTime;

    public bool isBound;

    public MovePoint[] moveMents;

    public AnimaPoint[] damagePoints;
    public EffectPoint[] effectPoints; 
    public float attackBuffRate;
    //增加攻击力BUFF
    public AttackBuff attackbuff;

    //角色受击特效
    public HurtEffectType hurtEffectType;

    public UnityEngine.AnimationCurve AnimationSpeedCure;//动画速度曲线
   
}
[System.Serializable]
public class QTE
{
    public AnimationEventPoint QTEStart;
    public AnimationEventPoint[] QTERun;
    public AnimationEventPoint QTEEnd;
    public float DamageIntervalTime;
    public float AttackArgument;
    public float Value;

    /// <summary>
    /// NonSerialized, so QTEAnimaSpeed is not saved with the data and starts at 0 each time it
    /// loads.
    /// </summary>
    [NonSerialized]
    public float QTEAnimaSpeed;

    public Enemy CurQTEBoss;
}
[System.Serializable]
public class PetSkillTeam
{
    public float animaStart;
    public float animaEnd;
    public int skillID;
    public PetSkill petSkill;
}

[System.Serializable]
public class SpecialAttack {
    public float specialTypeRate;
    public SpecialType type;

    /// <summary>
    /// The VisibilityWithEnum attributes tie these fields to the type enum: continueTm with false
    /// and value 0, and the three damage fields with true and value 4.
    /// </summary>
    [VisibilityWithEnum("type", false, new int[] { 0 })]
    public float continueTm;
    [VisibilityWithEnum("type", true, new int[] { 4 })]
    public float damageIntervalTm;
    [VisibilityWithEnum("type", true, new int[] { 4 })]
    public float damageNumBase;
    [VisibilityWithEnum("type", true, new int[] { 4 })]
    public float damageNumAddWithLevel;

    public int maxClickNum;
    public SpecialAttackClick[] specialAttackClicks;
    public int timeClickAddNum;
    public float timeAdd;

    public UnityEngine.GameObject specialObj;


    public float divorceMinTm;
}
[System.Serializable]
public class SpecialAttackClick
{
    public int clickNum;
    public float addSpeed;
}
[System.Serializable]
public class TeachStep {
    public TeachEnum teachEnum;
    public UnityEngine.Transform TeachTF;
    public UnityEngine.Transform OriginalTopTF;
    public UnityEngine.Transform OriginalParentTF;
    public bool setSortingOrder;
    /// <summary>
    /// NonSerialized, so this is runtime-only storage that is never kept in the inspector data.
    /// </summary>
    [NonSerialized]
    public int oriSortingOrder;
}

[System.Serializable]
public class PayConfig {
    public ItemIdEnum itemType;
    public int chargId;
    public float price;
    public int numGet;
}
