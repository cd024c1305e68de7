using UnityEngine;

/// <summary>
/// Provokes the player (on arrival, or while the player is dead), then goes back to moving when
/// the clip ends.
/// </summary>
public class ProvokeNormalEnemy : StateMachineBehaviour {

    protected Enemy target;

    /// <summary>
    /// Facing held before the provoke, so a guarding enemy can turn back to it afterwards.
    /// </summary>
    protected Quaternion rotation;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        rotation = target.curTransform.rotation;
        StateEnter(animator, stateInfo, layerIndex);
    }

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        target.LookTarget();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {//二次之后重连
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Provoke)
            return;
        if (stateInfo.normalizedTime >= 1) {
            AfterProvoke(animator, stateInfo, layerIndex);
        }
    }

    protected virtual void AfterProvoke(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Move itself stands still while the player is dead.
        target.ChangeState(Enemy.StateType.Move);
    }
}
