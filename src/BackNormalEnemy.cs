/*
 * Moves an enemy backwards for a limited time, then returns it to Idle. Entry sets a negated run
 * or walk speed, copies the backTime timer and records which side of the player the enemy is on.
 * Update counts the timer down while moving. Exit swaps a Left or Right moveMode.
 */
using UnityEngine;

public class BackNormalEnemy : StateMachineBehaviour
{
	private float backTime;
	private Enemy target;
	public bool isUseRunSpeed;
	private bool isLeftOfPlayer;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<Enemy>();
		}
		if (isUseRunSpeed)
		{
			target.moveSpeed = -target.runSpeed;
		}
		else
		{
			target.moveSpeed = -target.walkSpeed;
		}
		backTime = target.backTime;
		target.LookTarget();
		// True when DistanceToPlayer is negative on entry; update compares against it to notice
		// the enemy reaching the player's other side.
		isLeftOfPlayer = ((!(target.DistanceToPlayer < 0f)) ? false : true);
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateType.Back)
		{
			return;
		}
		// Hitting a wall while grounded ends the retreat at once.
		if (target.isCollideWall && target.isGround)
		{
			target.isRetreat = false;
			target.ChangeState(Enemy.StateType.Idle);
		}
		else
		{
			// Once at least 1 unit away, a sign of DistanceToPlayer that differs from the one on
			// entry sets the timer to -1, so the retreat ends this frame.
			if (Mathf.Abs(target.DistanceToPlayer) >= 1f)
			{
				if (target.DistanceToPlayer > 0f)
				{
					if (isLeftOfPlayer)
					{
						backTime = -1f;
					}
				}
				else if (!isLeftOfPlayer)
				{
					backTime = -1f;
				}
			}
			if (backTime > 0f)
			{
				backTime -= Time.deltaTime;
				target.DoMove(target.moveSpeed);
			}
			else
			{
				target.isRetreat = false;
				target.ChangeState(Enemy.StateType.Idle);
			}
		}
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Other moveMode values, such as Stop, are left unchanged.
		if (target.moveMode == Enemy.MoveMode.Left)
		{
			target.moveMode = Enemy.MoveMode.Right;
		}
		else if (target.moveMode == Enemy.MoveMode.Right)
		{
			target.moveMode = Enemy.MoveMode.Left;
		}
	}
}
