/*
 * Snaps an enemy's x onto trackX and marks it born and on track. It then runs the enemy each frame
 * until the camera can see it, then switches to Provoke.
 */
using UnityEngine;

public class ComeProvokeNormalEnemy : StateMachineBehaviour
{
	private Enemy target;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<Enemy>();
		}
		Vector3 position = target.curTransform.position;
		// Only x is replaced; y and z keep the spawn position.
		position.x = target.trackX;
		target.curTransform.position = position;
		target.LookTarget();
		target.isBorned = true;
		target.isOnTrack = true;
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateType.ComeProvoke)
		{
			return;
		}
		// The enemy keeps running until CheckIsInCamera returns true, then switches to Provoke.
		if (CameraManager.Instance.CheckIsInCamera(target.curTransform))
		{
			target.ChangeState(Enemy.StateType.Provoke);
		}
		else
		{
			// moveSpeed is rewritten every frame, so the enemy moves at runSpeed whatever value it
			// held before.
			target.moveSpeed = target.runSpeed;
			target.DoMove(target.moveSpeed);
		}
	}
}
