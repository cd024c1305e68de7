/*
 * A serializable skill setup with an optional pre skill, a main skill, an optional end skill and
 * optional pet-skill settings. Each optional field carries VisibilityWithBool naming its
 * controlling flag.
 */
using System;
using UnityEngine;

[Serializable]
public class CommonSkill
{
    public bool isHavePre;
    [VisibilityWithBool("isHavePre",true)]
    public NormalSkill PreSkill;
    public NormalSkill MidSkill;
    
    public bool isHaveEnd;
    [VisibilityWithBool("isHaveEnd",true)]
    public NormalSkill EndSkill;

    public bool isSetPetSkillWhenStart;
    [VisibilityWithBool("isSetPetSkillWhenStart",true)]
    public PetType petType;
    [VisibilityWithBool("isSetPetSkillWhenStart", true)]
    public PetDir petDir;
    [VisibilityWithBool("isSetPetSkillWhenStart", true)]
    public int petSkillIndex;
    [VisibilityWithBool("isSetPetSkillWhenStart", true)]
    public bool isPetQStart;
}
