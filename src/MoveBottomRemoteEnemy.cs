/*
 * Drives a RemoteEnemy on the ground. It halts while the player is dead or bitten. After a wall
 * hit it runs away from the wall for a fixed period. Otherwise it faces its target, picks a move
 * mode from the player distance, sets its speed or hands over to BackBottom, moves, and tries a
 * skill before a normal attack. Move choice, retreat and provocation rely on random rolls and on
 * cooldowns kept on the RemoteEnemy.
 */
using UnityEngine;
using ResoureceLoad;

public class MoveBottomRemoteEnemy : StateMachineBehaviour
{
	
	/// <summary>
	/// Seconds of running after a wall hit before normal decisions resume.
	/// </summary>
	protected const float constIgnoreTime = 1.5f;
	private RemoteEnemy target;
	protected float ignoreTime = 0f;
	protected bool isIgnore = false;

	/// <summary>
	/// Chance that a Stop pick also starts Provocative; at the default 0 the roll never succeeds.
	/// </summary>
	[Range(0,1)]
	public float provocativeRate = 0;
	/// <summary>
	/// Chance to retreat when too close to the player; at the default 0.2, about one in five close
	/// encounters retreats.
	/// </summary>
	[Range(0,1)]
	public float backRate = 0.2f;

	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null) 
		{
			target = animator.transform.parent.GetComponent<RemoteEnemy>();
		}

		ignoreTime = constIgnoreTime;
		isIgnore = false;

		target.isBorned = true;
		target.isIdleBottom = false;
	}

	override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null) 
		{
			OnStateEnter(animator,stateInfo,layerIndex);
			return;
		}

		if (target.curStateType != Enemy.StateType.MoveBottom) 
		{
			return;
		}

		if (target.isPlayerDead || target.isPlayerBite) 
		{
			target.moveMode = Enemy.MoveMode.Stop;
			
			target.animator.SetFloat("Forward",0);
			return;
		}

		if (!isIgnore && target.isCollideWall) 
		{
			
			// Turns away from the wall along z: below the wall's z goes Left, otherwise Right.
			if(target.curTransform.position.z < target.colliderTF.position.z)
			{
				target.Rotate(Vector3.back);
				target.moveMode = Enemy.MoveMode.Left;
			}
			else
			{
				target.Rotate(Vector3.forward);
				target.moveMode = Enemy.MoveMode.Right;
			}
			
			isIgnore = true;
			ignoreTime = constIgnoreTime;
		}

		if (isIgnore)
		{
			IgnoreAction(animator, stateInfo, layerIndex);		
		}
		else
		{
			target.SetRotationToTarget();

			// False means a state change was already requested, so moving and attacking are
			// skipped this frame.
			if (!SetSelectMove()) 
			{
				return;
			}
			
			if (!SetMoveSpeed()) 
			{
				return;
			}
						
			if (target.moveMode != Enemy.MoveMode.Stop){
				target.DoMove(target.moveSpeed);
			}
				
			// A started skill replaces the normal attack for this frame; isIgnoreCd skips the
			// skill attempt.
			if(!target.isIgnoreCd && target.SetSkill()){
				return;
			}
			
			target.SetAttack();
							
		}
	
	}

	/// <summary>
	/// At 1.5 seconds and 60 frames per second, this runs for about 90 frames.
	/// </summary>
	void IgnoreAction(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		target.animator.SetFloat("Forward",1);
		target.moveSpeed = target.runSpeed;
		target.DoMove(target.moveSpeed);

		ignoreTime -= Time.deltaTime;
		if(ignoreTime <= 0f){
			isIgnore = false;
		}
	}

	override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		isIgnore = false;

		target.animator.SetFloat("Forward",1);
	}

	protected bool SetMoveSpeed()
	{
		// SetSelectMove pairs a positive distance with Left when seeking, so Left approaches and
		// Right moves away into BackBottom. The else branch mirrors this for zero or negative
		// distance. Stop changes nothing.
		if (target.DistanceToPlayer > 0) 
		{
			if (target.moveMode == Enemy.MoveMode.Left) 
			{
				// Being off screen (beyond the 2-unit margin that CheckIsInCamera allows)
				// runs OutOfCameraAction at double run speed.
				if (!CameraManager.Instance.CheckIsInCamera(target.curTransform, 2f)) {
					OutOfCameraAction();
				} else {
					if (Mathf.Abs (target.DistanceToPlayer) > target.maxSearchTargetDistance) {
						target.moveSpeed = target.runSpeed;
					} else {
						target.moveSpeed = target.walkSpeed;
					}
					
					target.animator.SetFloat ("Forward", 1);
				}
			} 
			else if(target.moveMode == Enemy.MoveMode.Right) 
			{
				target.backTime = target.backStateTime;
				target.ChangeState(Enemy.StateType.BackBottom);
				return false;	
			}
		}
		else 
		{
			if(target.moveMode == Enemy.MoveMode.Left) 
			{
				target.backTime = target.backStateTime;
				target.ChangeState(Enemy.StateType.BackBottom);
				return false;	
			}
			else if(target.moveMode == Enemy.MoveMode.Right)
			{
				if (!CameraManager.Instance.CheckIsInCamera(target.curTransform, 2f)) {
					OutOfCameraAction();
				} else {
					if (Mathf.Abs (target.DistanceToPlayer) > target.maxSearchTargetDistance) {
						target.moveSpeed = target.runSpeed;
					} else {
						target.moveSpeed = target.walkSpeed;
					}
					
					target.animator.SetFloat ("Forward", 1);
				}
			}
		}

		return true;
	}

	protected virtual void OutOfCameraAction()
	{
		target.animator.SetFloat("Forward",1);
		target.moveSpeed = 2f * target.runSpeed;
	}
	

	
	private bool SetSelectMove()
	{
		// Hysteresis: with min 3 and max 8, a distance of 5 keeps the previous search flag.
		if (Mathf.Abs(target.DistanceToPlayer) >= target.maxSearchTargetDistance)
		{
			target.isSearforPlayer = true;
		}			
		else if (Mathf.Abs(target.DistanceToPlayer) <= target.minSearchTargetDistance)
		{
			target.isSearforPlayer = false;
		}
	
		
		// A non-searching enemy that is already retreating keeps its current mode.
		if (target.isSearforPlayer) 
		{
			target.moveMode = target.DistanceToPlayer > 0 ? Enemy.MoveMode.Left : Enemy.MoveMode.Right;		
		}
		else if (!target.isRetreat)
		{
			if (Mathf.Abs(target.DistanceToPlayer) <= target.mutexDistance && !target.isCollideWall) 
			{
				setRetreat();						
			}			
			else
			{
				return choiceMoveMode();
			}				
		}

		return true;
	}

	bool choiceMoveMode()
	{
		// A new mode is drawn only after the move cooldown has run out.
		if (target.curMoveSelectCd <= 0f) 
		{
			// The integer range excludes 3, so Stop, Left and Right each get a third.
			int mm = Random.Range(0,3);
			if (mm == 0) 
			{
				target.animator.SetFloat("Forward",0);
				target.moveMode = Enemy.MoveMode.Stop;

				if (CheckProvocative()) {
					// Returns before the cooldown reset, since the state has changed.
					return false;
				}
			}
			else if(mm == 1)
			{
				target.moveMode = Enemy.MoveMode.Left;	
			}
			else
			{
				target.moveMode = Enemy.MoveMode.Right;
			}
			target.curMoveSelectCd = Random.Range(target.minMoveSelectCd,target.maxMoveSelectCd);
		}

		return true;
	}

	private void setRetreat()
	{
		// A roll at or above backRate means no retreat; zeroing the cooldown lets choiceMoveMode
		// pick anew. isIgnoreCd always retreats.
		if (backRate <= Random.Range(0f, 1f) && !target.isIgnoreCd) 
		{
			target.curMoveSelectCd = 0f;
			target.isRetreat = false;		
		}
		else
		{
			target.isRetreat = true;
			// Opposite to the search direction, away from the player.
			target.moveMode = target.DistanceToPlayer < 0 ? Enemy.MoveMode.Left : Enemy.MoveMode.Right; 
		}
		
		target.isSearforPlayer = false;
	}

	private bool CheckProvocative()
	{
		if (target.curProvocativeTime <= 0f) 
		{
			// Restarts whenever expired, whether or not the roll succeeds.
			target.curProvocativeTime = target.provocativeCD;
			if (Random.Range(0f,1f) < provocativeRate) 
			{
				target.ChangeState(Enemy.StateType.Provocative);	
				LevelManger.Instance.SetEnemyProvocative();
				return true;
			}
		}
		return false;
	}
	
}
