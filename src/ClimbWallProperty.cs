/*
 * A serializable group of climbing settings: a skill, a height, and speed bonuses.
 */
using UnityEngine;
[System.Serializable]
public class ClimbWallProperty
{
    public NormalSkill ClimbWallMove;
    public float ClimbHight;
    public float ClimbHighWallSpeedAdd;
    public float ClimbHoriWallSpeedAdd;
}
