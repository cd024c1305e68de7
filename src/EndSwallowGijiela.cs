/*
 * Handles the end of a Gijiela's swallow. On entry it hides the struggle tip if the game panel
 * exists, reactivates the camera-back object, calls the player's HideTimeReduce and resets the
 * animator speed to 1. When the clip finishes, the boss is left weak for a set time and switches
 * to Weak.
 */
using UnityEngine;

public class EndSwallowGijiela : StateMachineBehaviour
{
    Gijiela target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Gijiela>();
        }

        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) != null)
        {
            Singleton<UIManager>.mInstance.panelGame.SetStruggleTip(false);
        }

        if (target.specialAttackCameraBackTf != null)
        {
            target.specialAttackCameraBackTf.gameObject.SetActive(true);
        }

        Player.Instance.HideTimeReduce();

        animator.speed = 1.0f;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        else if (target.curStateType != Enemy.StateType.EndSwallow)
        {
            return;
        }

        if (stateInfo.normalizedTime >= 1f)
        {
            SetSwalloweWeak();
        }
    }

    /// <summary>
    /// endWeakTm is an absolute time: with weakTmAfterSwallowed at 10 and Time.time at 40, weakness
    /// ends at 50. Adding 5 pushes the next attack back. The three check flags are turned back on
    /// here after Gijiela.StartSwallow turned them off.
    /// </summary>
    private void SetSwalloweWeak()
    {
        target.isWeak = true;
        target.curAttackCD += 5;
        target.endWeakTm = Time.time + target.weakTmAfterSwallowed;
        target.isCanCheckQteHp = true;
        target.isCanCheckAngerHp = true;
        target.isCanCheckWeakTm = true;

        target.ChangeState(Enemy.StateType.Weak);
    }
}
