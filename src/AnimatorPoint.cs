/*
 * Serializable data holders with no behaviour of their own. They cover per-hit attack settings,
 * movement forces, effect prefab lists, pet-to-skill mappings and a KO skill setup. Several fields
 * carry attributes that name another field as a string, so renaming that controlling field means
 * updating those strings too.
 */
using UnityEngine;

[System.Serializable]
public class AnimaPoint
{
    public int nodeId;

    //是否技能
    public bool isSkill;

    public float damageR;

    public bool isForceAround;

    public Vector3 force;

    public HurtType hurtType;

    public bool isBound;

    public float AttackArgument;

    public float Value;

    public bool isAttackRound;

    public AttackBuff attackbuff;

    public float attackBuffRate;

    public HurtEffectType hurtEffectType;

    /// <summary>
    /// Tied to hurtEffectType and compared against HurtEffectType.None, which is passed as its int
    /// value.
    /// </summary>
    [VisibilityWithEnum("hurtEffectType", false, (int)HurtEffectType.None)]
    public int hurtEffectI;

    public PlayerHitAudioClip hitACType;

    /// <summary>
    /// Excluded from serialization, so it is null on each loaded instance until code assigns it,
    /// separately from hitACType.
    /// </summary>
    [System.NonSerialized]
    public AudioClip hitAC;

    //是否创建按比例攻击
    public bool isPercentDamage = false;
    [VisibilityWithBool("isPercentDamage", true)]
    public float percentDamage;

    /// <summary>
    /// Off by default; the five camera shake fields below are all tied to this flag.
    /// </summary>
    public bool IsCameraShake = false;
    [VisibilityWithBool("IsCameraShake", true)]
    public CameraShakeType cameraShakeType;
    [VisibilityWithBool("IsCameraShake", true)]
    public float shakeNowStrength;
    [VisibilityWithBool("IsCameraShake", true)]
    public float nowAttenuation;
    [VisibilityWithBool("IsCameraShake", true)]
    public float nowMinStrehgth;
    [VisibilityWithBool("IsCameraShake", true)]
    public float durtion;
}
[System.Serializable]
public class MovePoint
{
    public bool isConstSpeed;

    public Vector3 force;
}

[System.Serializable]
public class EffectPoint
{
    public float animaPoint;

    public GameObject[] effectIns;

    public GameObject[] effectShow;
}

[System.Serializable]
public class SkillWithPet
{
    public PetType petType;
    public int playerSkillIndex;
}

[System.Serializable]
public class PlayerSkill
{
    public SkillWithPet[] skillWithPet;
}

[System.Serializable]
public class KOSkill
{
    public NormalSkill normalSkill;

    /// <summary>
    /// The three fields below are all tied to this flag.
    /// </summary>
    public bool isSetPetSkillWhenStart;
    [VisibilityWithBool("isSetPetSkillWhenStart", true)]
    public PetDir petDir;
    [VisibilityWithBool("isSetPetSkillWhenStart", true)]
    public int petSkillIndex;
    [VisibilityWithBool("isSetPetSkillWhenStart", true)]
    public bool isPetQStart;
}
