/*
 * Animator state behaviour that walks the parent Enemy away from the player during GoAway and then
 * switches it to Provoke.
 */
using UnityEngine;

public class GoAwayNormalEnemy : StateMachineBehaviour {
    private Enemy target;
    private float checkWallTm;
    public float awayDis = 5;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        target.moveSpeed = target.walkSpeed;
        checkWallTm = 0;
        // The z component is this enemy's z minus the player's, so its sign follows the side the
        // player is on.
        target.Rotate(new Vector3(0, 0, target.curTransform.position.z - Player.Instance.curTransform.position.z));
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {//二次之后重连
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.GoAway)
            return;

        target.DoMove(target.moveSpeed);
        // Because && binds before ||, this fires either on a wall hit after the 0.5 s wait, or
        // whenever the player is more than awayDis away on either side.
        if(target.isCollideWall && Time.time > checkWallTm || Mathf.Abs(target.DistanceToPlayer) > awayDis) {
            Debug.Log(target.DistanceToPlayer);
            checkWallTm = Time.time + 0.5f;
            target.LookTarget();
            target.ChangeState(Enemy.StateType.Provoke);
        }
    }
}
