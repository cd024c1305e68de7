/*
 * Entity side by order: Player 0, Enemy 1, Pet 2.
 */
using UnityEngine;
public enum SelfType
{
    Player,
    Enemy,
    Pet
}
