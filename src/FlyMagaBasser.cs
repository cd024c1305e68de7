/*
 * Drives a flying enemy each frame while its state is Fly; entry turns gravity off and picks the
 * next attack and skill. Flight entered from Attack first climbs at double speed to maxY above the
 * current board. After that, the enemy backs away from a wall for a fixed time. Otherwise it bobs
 * and strafes near the player when both share a board, or climbs and moves toward the player's
 * board. Horizontal moves go through DoMove, which applies debuffs, and SetAttack or SetSkill can
 * end the state.
 */
using UnityEngine;

/// <summary>
/// 怪链怪用，怪链飞起
/// </summary>
public class FlyMagaBasser : StateMachineBehaviour
{
	#region Field Variables
	/// <summary>
	/// Seconds spent moving away from a wall before normal movement resumes.
	/// </summary>
	private const float constIgnoreTime = 1.5f;
	private MagaBasser target;

	public float ySpeed = 2f;
	public float maxY = 4.5f;
	public float minY = 0.3f;

	private float ignoreTime;
	private bool isIgnore;
	private float speedY;
	private bool isPreAttack;//是否是攻击触发而来
	private bool isMoveYing;//是否向y方向移动
	#endregion

	#region Methods

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			target = animator.transform.parent.GetComponent<MagaBasser>();
		}

		// Records whether flight began from an attack, which selects the fast climb in the update.
		if(target.curStateType == Enemy.StateType.Attack)
		{
			isPreAttack = true;
		}
		else
		{
			isPreAttack = false;
		}

		target.isGravity = false;

		if(!isPreAttack)
			target.Rotate(Vector3.right);
		
		target.ChoseNextAttack();
		target.ChoseNextSkill();
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		
		if(target.curStateType != Enemy.StateType.Fly)
			return;

		if(target.isPlayerDead || target.isPlayerBite)
			return;

		if(isPreAttack)
		{
			target.DomoveY(2 * ySpeed);
			// The climb stops at maxY above the board's pointLeft height; with maxY 4.5 and a
			// board at y 1, that is y 5.5.
			if(target.curTransform.position.y >= maxY + target.curGroundBoard.pointLeft.y)
			{
				isPreAttack = false;
				target.Rotate(Vector3.right);
			}
		}
		else
		{
			if(!isIgnore && target.isCollideWall)
			{
				// Picks the direction away from the wall. A position z below the collider's z
				// gives Left, which maps to a positive speed along transform.right.
				if(target.curTransform.position.z < target.colliderTF.position.z)
					target.moveMode = Enemy.MoveMode.Left;
				else
					target.moveMode = Enemy.MoveMode.Right;
				
				isIgnore = true;
				ignoreTime = constIgnoreTime;
			}
			if(isIgnore)
			{
				if(target.moveMode == Enemy.MoveMode.Left)
					target.moveSpeed = target.walkSpeed;
				else if(target.moveMode == Enemy.MoveMode.Right)
					target.moveSpeed = -target.walkSpeed;
				DoMove(target.moveSpeed);
				ignoreTime -= Time.deltaTime;
				// When the timer runs out, retreat is also cleared so SetSelectMove can pick a
				// fresh mode.
				if(ignoreTime <= 0f)
				{
					isIgnore = false;
					target.isRetreat = false;
				}
			}
			else if(target.IsOnSameBoard(target.target.curGroundBoard))
			{
				SetSelectMove();
				SetMoveSpeed();
				if(target.moveMode != Enemy.MoveMode.Stop)
				{
					DoMove(target.moveSpeed);
					if(SetAttack())
						return;
					if(target.SetSkill())
						return;
				}
				else
				{
					CheckSpeedY();
					target.DomoveY(speedY);
				}
			}
			else
			{
				target.FindNextBoard(target.target.curGroundBoard);
				isMoveYing = false;
				if(target.targetBoard != null)
				{
					// Rises only when it is less than minY above the target board and within 2
					// units of that board's near edge. The near edge is pointLeft for a
					// higher-indexed board and pointRight for a lower one.
					if(target.curTransform.position.y - target.targetBoard.pointLeft.y < minY)
					{
						if(target.targetBoard.index > target.curGroundBoard.index)
						{
							if(target.targetBoard.pointLeft.z - target.curTransform.position.z <= 2f)
							{
								isMoveYing = true;
							}
						}
						else
						{
							if(target.curTransform.position.z - target.targetBoard.pointRight.z <= 2f)
							{
								isMoveYing = true;
							}
						}
					}
				}
				if(isMoveYing)
				{
					speedY = ySpeed;
					target.DomoveY(speedY);
				}
				else
				{
					SetMoveSpeed();
					DoMove(target.moveSpeed);
				}
			}
		}
	}

	private bool SetAttack()
	{
	    // Attacks only when the player is at least 2 units away and under attackRadius, the
	    // cooldown check passes, and both are on the same board.
	    if(Mathf.Abs(target.DistanceToPlayer) < target.attackRadius && target.AttackCDjudge() && Mathf.Abs(target.DistanceToPlayer) >= 2f)
	    {
			if(!target.IsOnSameBoard(target.target.curGroundBoard))
				return false;
	        target.ChangeState(Enemy.StateType.Attack);
			return true;
	    }
		return false;
	}

	private void CheckSpeedY()
	{
		// Reverses vertical speed at the band edges and keeps it in between. With a board at y 0,
		// y 4.6 gives -ySpeed and y 0.2 gives ySpeed.
		if(target.curTransform.position.y >= maxY + target.curGroundBoard.pointLeft.y)
		{
			speedY = -ySpeed;
		}
		else if(target.curTransform.position.y <= minY + target.curGroundBoard.pointLeft.y)
		{
			speedY = ySpeed;
		}
	}

	private void SetSelectMove()
	{
		// Hysteresis: searching starts beyond maxSearchTargetDistance and stops within
		// minSearchTargetDistance; between the two, the previous choice stands.
		if(Mathf.Abs(target.DistanceToPlayer) >= target.maxSearchTargetDistance)
		{
			target.isSearforPlayer = true;
		}
		else if(Mathf.Abs(target.DistanceToPlayer) <= target.minSearchTargetDistance)
		{
			target.isSearforPlayer = false;
		}
		
		if(target.isSearforPlayer)
		{
			target.moveMode = target.DistanceToPlayer > 0 ? Enemy.MoveMode.Right : Enemy.MoveMode.Left;
			return;
		}
		
		if(target.isRetreat)
		{
			return;
		}
		
		if(Mathf.Abs(target.DistanceToPlayer) <= target.mutexDistance && !target.isCollideWall)
		{
			setRetreat();
			return;
		}
		else
		{
			choiceMoveMode();
		}
	}
	
	private void setRetreat()
	{
		// Take backRate 0.3. A roll of 0.5 cancels retreat and zeroes the select cooldown so a new
		// mode is chosen; a roll of 0.2 retreats away from the player.
		if(target.backRate <= Random.Range(0f, 1f))
		{
			target.curMoveSelectCd = 0f;
			target.isRetreat = false;
		}
		else
		{
			target.isRetreat = true;
			target.moveMode = target.DistanceToPlayer < 0 ? Enemy.MoveMode.Right : Enemy.MoveMode.Left;
		}
		target.isSearforPlayer = false;
	}
	
	private void choiceMoveMode()
	{
		if(target.curMoveSelectCd <= 0f)
		{
			// Integer Random.Range excludes the upper bound, so Stop, Left and Right each have a
			// one-in-three chance.
			int r = Random.Range(0, 3);
			//xy都有可能停
			if(r == 0)
			{
				target.moveMode = Enemy.MoveMode.Stop;
				int d = Random.Range(0, 2);
				if(d == 0)
				{
					speedY = ySpeed;
				}
				else
				{
					speedY = ySpeed;
				}
			}
			else
			{
				target.moveMode = r == 1 ? Enemy.MoveMode.Left : Enemy.MoveMode.Right;
			}
			target.curMoveSelectCd = Random.Range(target.minMoveSelectCd, target.maxMoveSelectCd);
		}
	}
	
	private void SetMoveSpeed()
	{
		if(target.moveMode == Enemy.MoveMode.Left)
		{
			// Runs when farther than maxSearchTargetDistance, otherwise walks; Right uses the
			// negated speed.
			if(Mathf.Abs(target.DistanceToPlayer) > target.maxSearchTargetDistance)
			{
				target.moveSpeed = target.runSpeed;
			}
			else
			{
				target.moveSpeed = target.walkSpeed;
			}
		}
		else if(target.moveMode == Enemy.MoveMode.Right)
		{
			if(Mathf.Abs(target.DistanceToPlayer) > target.maxSearchTargetDistance)
			{
				target.moveSpeed = -target.runSpeed;
			}
			else
			{
				target.moveSpeed = -target.walkSpeed;
			}
		}
	}
	
	private void DoMove(float speed)
	{
		// Ice stops movement, and slow-down scales it, so a value of 0.3 turns speed 2 into 1.4.
		// Kicking also zeroes the speed, and nothing moves while moveControl is disabled.
		if(target.curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce))
		{
			speed = 0f;
		}
		else if(target.curEnemyDeBuff.ContainsKey(AttackBuff.AttackSlowDown))
		{
			speed *= 1f - target.curEnemyDeBuff[AttackBuff.AttackSlowDown].SlowDownSpeedValue;
		}

		if(target.isKickTarget)
		{
			speed = 0;
		}
		if(target.moveControl.enabled)
		{
			target.moveControl.Move(target.curTransform.right * speed * Time.deltaTime);
		}
	}

	#endregion
}
