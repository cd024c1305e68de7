/*
 * Animator state behaviour that runs the parent Enemy along x to trackX for a precomputed time. It
 * then marks the Enemy as on track and born, stops it, faces the target and calls AfterMove.
 * AfterMove goes to ComeProvoke once if isNeedProvoke is set and to Move otherwise.
 */
using UnityEngine;

public class MoveToTrackNormalEnemy : StateMachineBehaviour {
    private Enemy target;

    private float totalTm;  //总共要走的时间
    private float costTm;   //已经走过的时间
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        if (!target.isMoveToTrack) {
            target.isMoveToTrack = true;
        }
        target.Rotate(new Vector3(target.trackX - target.curTransform.position.x, 0, 0));
        target.moveSpeed = target.runSpeed;
        // The travel time is the x distance divided by runSpeed; e.g. 12 units at runSpeed 4 gives
        // 3 s. The end is decided by elapsed time, not by position.
        totalTm = Mathf.Abs(target.trackX - target.curTransform.position.x) / target.moveSpeed;
        target.animator.SetFloat("Forward", 1f);

        costTm = 0;
        StateEnter(animator, stateInfo, layerIndex);
    }

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {//二次之后重连
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.MoveToTrack)
            return;

        MoveToTrack(animator, stateInfo, layerIndex);
    }

    private void MoveToTrack(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (costTm >= totalTm) {
            target.isMoveToTrack = false;
            target.LookTarget();
            target.isBorned = true;
            target.isOnTrack = true;
            target.moveMode = Enemy.MoveMode.Stop;
            target.animator.SetFloat("Forward", 0f);
            AfterMove(animator, stateInfo, layerIndex);
        }
        else {
            if(target.roleBaseType == RoleBaseType.Boss) {
                target.playMoveAudio();
            }
            // costTm counts frame time, so the run stops on the first update after totalTm has
            // passed; a zero distance ends it on the first update.
            costTm += Time.deltaTime;
            target.moveSpeed = target.runSpeed;
            target.DoMove(target.moveSpeed);
        }
    }

    protected virtual void AfterMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target.isNeedProvoke)
        {
            target.isNeedProvoke = false;
            target.ChangeState(Enemy.StateType.ComeProvoke);
        }
        else
        {
            target.ChangeState(Enemy.StateType.Move);
        }
    }
}
