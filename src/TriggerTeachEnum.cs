/*
 * Tutorial triggers, numbered 0 to 4 in declaration order.
 */
using UnityEngine;

public enum TriggerTeachEnum
{
    Move, 
    Attack, 
    Climb,
    PetSkill, 
    ChangePet 
}
