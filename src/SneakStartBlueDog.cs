/*
 * Fades a BlueDog from the normal colour toward its hide colour while the start clip plays, then
 * switches to MoveToPlayer when the clip has played once.
 */
using UnityEngine;

public class SneakStartBlueDog : StateMachineBehaviour
{
    private BlueDog target;
    private Color color=new Color();

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BlueDog>();
        }
        // The fade restarts from the normal colour on every entry.
        color = DataManager.Instance.normalColor;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.SneakStart)
            return;
        // Lerp with t = deltaTime from the last colour closes a fraction of the gap each frame,
        // e.g. about 1/60 at 60 fps, so hideColor need not be reached before the switch.
        color = Color.Lerp(color, target.hideColor, 1f * Time.deltaTime);
        target.SetColor(color);
        // normalizedTime reaches 1 at the end of the first pass of the clip.
        if (stateInfo.normalizedTime >= 1)
        {
            target.ChangeState(Enemy.StateType.MoveToPlayer);
        }
    }
}
