/*
 * Moves a Deathmon vertically back to its normalHeight while in the Down state. Entry turns
 * gravity off and picks the direction; each update steps by that speed until the Deathmon is
 * within 0.2 units, then snaps to the height, sets isReachH and switches to Fly.
 */
using UnityEngine;

public class DownDeathmon : StateMachineBehaviour
{
    private Deathmon target = null;
    private float speedY = 0;
    private float targetH;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Deathmon>();
        }
        target.isGravity = false;
        target.isReachH = false;
        targetH = target.normalHeight;
        // Below the target it climbs, otherwise it descends; for example y 1 with normalHeight 3
        // gives +downSpeed.
        if (target.curTransform.position.y < targetH)
        {
            speedY = target.downSpeed;
        }
        else
        {
            speedY = -target.downSpeed;
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateType.Down) return;

        target.DomoveY(speedY);
        if (Mathf.Abs(target.curTransform.position.y - targetH) <= 0.2)
        {
            Tool.SetPositionY(target.curTransform, targetH);
            target.isReachH = true;
            target.ChangeState(Enemy.StateType.Fly);
        }

    }
}
