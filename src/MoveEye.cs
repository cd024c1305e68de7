/*
 * Moves an enemy steadily in the Move state at a multiple of the camera pace. It turns once on
 * entry and calls SetAttack every update frame.
 */
using UnityEngine;
using DG.Tweening;

public class MoveEye : StateMachineBehaviour
{
    private Enemy target;
    public float moveSpeed;
    	
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null) 
		{
			target = animator.transform.parent.GetComponent<Enemy> ();
		}
		// Vector3.back is the rotation the other handlers use to face decreasing z.
		target.Rotate (Vector3.back);
	}
	
	override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null) 
		{
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateType.Move)
		{
			return;
		}
        target.moveSpeed = CameraManager.Instance.flyShootSpeed * moveSpeed;
		target.DoMove (target.moveSpeed);
        target.SetAttack();
	}
}
