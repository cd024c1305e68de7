/*
 * Drives the Come animation state of the parent MeleeBlewEnemy. On entry it moves the host to its
 * target's x, turns it to face the target and plays the optional come sound. It then sets the
 * Forward parameter and isBorned from whether the x values match. When the clip ends the host is
 * marked born and moved to Call.
 */
using UnityEngine;

public class ComeMeleeBlewEnemy : StateMachineBehaviour {

    protected MeleeBlewEnemy target;


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<MeleeBlewEnemy>();
        }

        Vector3 tp = target.curTransform.position;
        // Only x is copied; the host keeps its own y and z.
        tp.x = target.target.curTransform.position.x;
        target.curTransform.position = tp;
        target.LookTarget();
         
        if (target.comeAC != null)
            SoundManager.self.SetPlaySpeakAC(target.comeAC);
        // If the positions match, the host stops walking; otherwise Forward 1 plays the walk
        // blend.
        if (target.curTransform.position.x == target.target.curTransform.position.x)
        {
            target.isBorned = true;
            target.moveMode = Enemy.MoveMode.Stop;
            target.animator.SetFloat("Forward", 0f);
        }
        else
        {
            target.isBorned = false;
            target.animator.SetFloat("Forward", 1f);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // The host may already have left Come, so the clip ending later does not trigger Call
        // again.
        if (target.curStateType != Enemy.StateType.Come)
            return;
        if (stateInfo.normalizedTime >= 1)
        {
            target.isBorned = true;
            target.ChangeState(Enemy.StateType.Call);
        }
    }
}
