/*
 * Four idle and attack variants, numbered 0 to 3 by declaration order.
 */
using UnityEngine;

public enum IdleType
{
    Idle0,
    Idle1,
    Attack0,
    Attack1
}
