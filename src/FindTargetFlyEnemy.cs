/*
 * Flies an enemy along x toward the player at the mean of walk and run speed. Once within 0.2 on
 * x, it snaps to the player's x, turns along z toward the player and returns to Move.
 */
using UnityEngine;

public class FindTargetFlyEnemy : StateMachineBehaviour
{
    private FlyEnemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<FlyEnemy>();
        }
        target.Rotate(new Vector3(Player.Instance.curTransform.position.x-target.curTransform.position.x,0,0));
        // E.g. run 6 and walk 2 give 4.
        target.moveSpeed = (target.runSpeed+target.walkSpeed)/2;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.FindTarget)
            return;
        target.DoMove(target.moveSpeed);
        // It moves first, then checks, so the last step can overshoot by up to one frame of
        // movement before the snap.
        if (Mathf.Abs(Player.Instance.curTransform.position.x - target.curTransform.position.x) <= 0.2f)
        {
            target.isFindTarget = false;
            // Only x snaps; y and z are kept.
            target.curTransform.position = new Vector3(Player.Instance.curTransform.position.x,target.curTransform.position.y , target.curTransform.position.z);
            target.Rotate(new Vector3(0, 0, Player.Instance.curTransform.position.z - target.curTransform.position.z));
            target.ChangeState(Enemy.StateType.Move);
        }
    }
}
