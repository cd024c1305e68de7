/*
 * On entering the controlled state, turns off the host's explosion state and restarts its
 * explosion cooldown at the full explosionCd.
 */
using UnityEngine;

public class ControlledMeleeBlewEnemy : ControlledNormalEnemy {

    MeleeBlewEnemy meleeBlewEnemy;
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (meleeBlewEnemy == null)
            meleeBlewEnemy = animator.transform.parent.GetComponent<MeleeBlewEnemy>();

        meleeBlewEnemy.isExplosionState = false;
        meleeBlewEnemy.curExplosionCd = meleeBlewEnemy.explosionCd;
    }

}
