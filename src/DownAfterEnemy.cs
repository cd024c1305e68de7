/*
 * Animator state behaviour for Down. On entry it marks the parent's enemy as born, snaps its x to
 * its target's x and rotates it by the z gap. On each update it moves at the camera's fly-shoot
 * speed and switches to DownWalk once the clip has played fully.
 */
using UnityEngine;

public class DownAfterEnemy : StateMachineBehaviour {

	protected Enemy target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
	    if(target == null)
		target = animator.transform.parent.GetComponent<Enemy>();
	    target.isBorned = true;

	    Vector3 pos = target.curTransform.position;
	    pos.x = target.target.curTransform.position.x;
	    target.curTransform.position = pos;
	    target.Rotate (new Vector3(0f, 0f, target.target.curTransform.position.z - target.curTransform.position.z));
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
	    if (target == null) {
		    OnStateEnter (animator, stateInfo, layerIndex);
		    return;
	    }
	    if (target.curStateType != Enemy.StateType.Down) {
		    return;
	    }
		target.moveSpeed = CameraManager.Instance.flyShootSpeed;
		target.DoMove(target.moveSpeed);
	    if(stateInfo.normalizedTime >= 1f)
	    {
		target.ChangeState(Enemy.StateType.DownWalk);
	    }
    }

}
