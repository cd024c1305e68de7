/*
 * Bounces back any enemy that enters this trigger while in the Hurt state, by calling its
 * BoundRebound. Enemies in other states are not affected.
 */
using UnityEngine;

/// <summary>
/// 弹跳物 因为要判断 中毒的怪也能弹走，固定用此脚本
/// </summary>
public class BoundTrg : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            Enemy enemy = other.gameObject.GetComponent<Enemy>();
            if (enemy.curStateType == Enemy.StateType.Hurt)
            {
                enemy.BoundRebound();
            }

        }
    }
}
