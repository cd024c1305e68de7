/*
 * Holds one shoot skill per pose: down, stand, run and jump.
 */
using UnityEngine;

[System.Serializable]
public class ShootSkills
{
    public NormalSkill downShoot;
    public NormalSkill standShoot;
    public NormalSkill runShoot;
    public NormalSkill jumpShoot;
}
