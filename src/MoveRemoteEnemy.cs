/*
 * Replaces the wall-hit ignore phase with two steps. First the enemy stands still and tries
 * escape, skill and attack until the inherited ignore timer runs out. Then it runs at runSpeed
 * with Forward 2 for 0.2 seconds before normal movement resumes. Entering also registers the enemy
 * through RegisterToMgr.
 */
using UnityEngine;
using ResoureceLoad;

public class MoveRemoteEnemy : MoveNormalEnemy
{
	private bool isIgnoreOver = false;
	private RemoteEnemy remoteEnemy;

	protected override void  StateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (remoteEnemy == null)
		{
			remoteEnemy = animator.transform.parent.GetComponent<RemoteEnemy>();
		}

		base.StateEnter(animator, stateInfo, layerIndex);
		isIgnoreOver = false;

		remoteEnemy.RegisterToMgr();
	}

	protected override bool IgnoreAction(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (isIgnoreOver) 
		{
			target.animator.SetFloat("Forward",2);
			target.moveSpeed = target.runSpeed;
			target.DoMove(target.moveSpeed);
		}
		else
		{
			target.moveMode = Enemy.MoveMode.Stop;
			
			target.animator.SetFloat("Forward",0);
			// A false return skips the timer countdown for this frame.
			if(CheckIsNearPlayer()) {
				return false;
			}
			
			if(target.SetSkill()){
				return false;
			}
			
			if(target.SetAttack()) {
				return false;
			}
			
		}

		ignoreTime -= Time.deltaTime;
		if(ignoreTime <= 0f){
			isIgnore = false;
			if (isIgnoreOver) 
			{
				isIgnoreOver = false;
			}
			else
			{
				// The first expiry starts the 0.2-second run; the second expiry ends the ignore
				// phase.
				isIgnore = true;
				ignoreTime = 0.2f;
				isIgnoreOver = true;
			}
		}

		return true;
	}

	private bool CheckIsNearPlayer()
	{
		// Compares z distance only; closer than 3 units zeroes the timer and switches to Escape.
		if (Mathf.Abs (target.target.curTransform.position.z - target.curTransform.position.z) < 3f) 
		{
			ignoreTime = 0f;
			target.ChangeState (Enemy.StateType.Escape);
			return true;
		}
		return false;
	}
}
