/*
 * Sends the enemy back to its Fly state after an attack finishes.
 */
using UnityEngine;
using DG.Tweening;

public class AttackFly : AttackNormalEnemy
{
	protected override void AfterAttack () 
	{
		target.ChangeState (Enemy.StateType.Fly);
	}
}
