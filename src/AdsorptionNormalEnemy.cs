/*
 * Animator state behaviour that pulls an enemy along z to its adsorption transform within a fixed
 * time. On entry it caches the Enemy from the animator's parent, faces it toward its target,
 * computes a speed that covers the z gap in MoveTm seconds, and shows the adsorption effect if the
 * enemy asks for it. Each update then moves the enemy at that speed until MoveTm has passed, and
 * then hides the effect. Subclasses hook in through StateEnter, which runs last on entry and is
 * skipped while a QTE is running.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsorptionNormalEnemy : StateMachineBehaviour
{
    private float adsorptionSpeed;

    private Enemy target;
    private bool isReachTarget;
    private float costTm;
    public float MoveTm=0.3f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        target.LookTarget();
        if (target.isQteRun)
        {
            return;
        }

        if (target.adsorptionTF!=null)
        {
            // Speed is the z gap divided by the time: a gap of 1.5 with MoveTm 0.3 gives 5 units
            // per second.
            adsorptionSpeed = Mathf.Abs(target.adsorptionTF.position.z - target.curTransform.position.z) / MoveTm;
            isReachTarget = false;
            costTm = 0f;
        }

        if (target.isShowAdsorptionEffect&& target.adsorptionEffect)
        {
            target.adsorptionEffect.gameObject.SetActive(true);
        }
        this.StateEnter(animator, stateInfo, layerIndex);
    }

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // If no target was cached yet, this frame runs the entry logic instead of moving.
            this.OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Adsorption)
        {
            return;
        }
        if (target.isQteRun)
        {
            return;
        }
        if (target.adsorptionTF==null)
        {
            return;
        }
        if (isReachTarget)
        {
            return;
        }

        // costTm only grows in the else branch, so the last move may overshoot MoveTm by one frame
        // before isReachTarget stops further moves.
        if (costTm>=MoveTm)
        {
            isReachTarget = true;
            if (target.isShowAdsorptionEffect && target.adsorptionEffect)
            {
                target.isShowAdsorptionEffect = false;
                target.adsorptionEffect.gameObject.SetActive(false);
            }
        }
        else
        {
            costTm += Time.deltaTime;
            target.moveSpeed = adsorptionSpeed;
            target.DoMove(target.moveSpeed, false);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clearing the flag means a later entry shows the effect only if the flag is set again.
        if (target.isShowAdsorptionEffect)
        {
            target.isShowAdsorptionEffect = false;
        }
    }
}
