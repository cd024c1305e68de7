/*
 * Ends Belial's back jump from its animator state: it finds Belial on the animator's parent,
 * pushes it each frame while it stays in BackJump, and once the clip has played through picks a
 * skill or Provoke.
 */
using UnityEngine;

public class BackJumpBelial : StateMachineBehaviour
{
    private Belial target;
    public float skill2Rate = 0.5f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Belial>();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // The frame that finds the target is skipped; work starts on the next update.
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.BackJump)
        {
            return;
        }
        target.DoForceMove();
        if (stateInfo.normalizedTime >= 1)
        {
            target.isBackJumpSuccess = true;
            int r = UnityEngine.Random.Range(0, 100);
            // The int Random.Range gives 0 to 99, so skill2Rate 0.5 passes for r from 0 to 50. The
            // success flag set just before makes Belial.ChoseNextSkill take skill 1 with no
            // cooldown.
            if (r <= skill2Rate * 100)
            {
                target.ChoseNextSkill();
                target.ChangeState(Enemy.StateType.Skill);
            }
            else
            {
                target.ChangeState(Enemy.StateType.Provoke);
            }
        }
    }
}
