/*
 * Runs a FlyEnemy's Come entrance. On enter, it moves the enemy to its target's x position and 2
 * units higher, faces the target, turns off gravity, marks the enemy as born and plays its come
 * sound. On update, when isHaveInterput is set, it acts once at animatorInterputTm: it shows the
 * boss name, sets the interrupt and disables the come camera animator. When the clip ends, it
 * switches the enemy to Fly.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComeFlyEnemy : StateMachineBehaviour {
    private FlyEnemy target;
    public bool isHaveInterput;
    [VisibilityWithBool("isHaveInterput", true)]
    public float animatorInterputTm;
    [VisibilityWithBool("isHaveInterput", true)]
    public float interputTm;
    public float hideTm;
    /// <summary>
    /// Cleared on every enter, so the boss-name interrupt fires once per entry.
    /// </summary>
    private bool isInterput;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (this.target == null) {
            this.target = animator.transform.parent.GetComponent<FlyEnemy>();
        }
        // Example: an enemy at (5, 0, 0) with its target at x 1 moves to (1, 2, 0). The y offset
        // is added to the enemy's own height.
        Vector3 startP = this.target.curTransform.position;
        startP.x = this.target.target.curTransform.position.x;
        startP.y += 2;
        this.target.curTransform.position = startP;
        this.target.LookTarget();
        this.target.isGravity = false;
        this.target.isBorned = true;

        if (this.target.comeAC) {
            SoundManager.self.SetPlaySpeakAC(this.target.comeAC);
        }
        this.isInterput = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (this.target == null) {
            this.OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (this.target.curStateType != Enemy.StateType.Come) {
            return;
        }
        if (this.isHaveInterput && !this.isInterput) {
            if (stateInfo.normalizedTime >= this.animatorInterputTm) {
                this.isInterput = true;
                UIManager.mInstance.panelGame.BossName(this.target.enemyType, this.interputTm, this.hideTm);
                this.target.SetInterrupt(this.interputTm, true);

                // The come camera animator is disabled here and never re-enabled by this
                // behaviour.
                this.target.comeCameraAnimator.enabled = false;
            }
        }

        if (stateInfo.normalizedTime >= 1) {
            this.target.ChangeState(Enemy.StateType.Fly);
        }
    }
}
