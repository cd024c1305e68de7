/*
 * Climb state for a remote enemy. On entry it works out how long the climb lasts and a z speed
 * that covers the gap to the formation target in that time. Each frame it then moves up and along
 * z until that time is used up, then switches to ClimbOver.
 */
using UnityEngine;

/// <summary>
/// 远程敌人 攀爬状态
/// </summary>
public class ClimbRemoteEnemy : StateMachineBehaviour {
    public float climbSpeed = 2f;
    RemoteEnemy target;

    float speedZ;
    float totalTm;
    float costTm;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<RemoteEnemy>();
            
        }
        target.isGravity = false;
        // Example: a formation height of 4 at climbSpeed 2 gives 2 seconds, and a z gap of 3 then
        // gives a speedZ of 1.5.
        totalTm = target.formationYs[target.index] / climbSpeed;
        speedZ = Mathf.Abs(target.curTransform.position.z - target.formationTarget.curTransform.position.z) / totalTm;
        if (Vector3.Dot(target.curTransform.forward, new Vector3(0, 0, target.formationTarget.curTransform.position.z - target.curTransform.position.z)) < 0f) {
            speedZ = -speedZ;
        }
        costTm = 0f;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) { OnStateEnter(animator, stateInfo, layerIndex); return; }
        if (target.curStateType != Enemy.StateType.Climb) return;
        if (costTm >= totalTm) {
            target.ChangeState(Enemy.StateType.ClimbOver);
        }
        else {
            costTm += Time.deltaTime;
            target.DomoveY(climbSpeed);
            target.DoMove(speedZ,false);
        }
        
    }
   
}
