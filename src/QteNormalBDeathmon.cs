/*
 * For a Deathmon, QTE B clears the adsorption transform and switches to Adsorption on its update.
 */
using UnityEngine;

public class QteNormalBDeathmon : QteNormalB
{
    protected override void StateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.adsorptionTF = null;
        target.ChangeState(Enemy.StateType.Adsorption);
    }
}
