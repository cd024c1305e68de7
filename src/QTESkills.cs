/*
 * Groups the start, repeated run and end skills of one QTE.
 */
using UnityEngine;

[System.Serializable]
public class QTESkills
{
    public NormalSkill startSkill;

    public NormalSkill[] runSkills;

    public NormalSkill endSkill;
}
