/*
 * Animator state behaviour for the player's adsorption clip. On entry it marks the player as
 * adsorbing and shows the effect. If a target exists, it also turns toward the target and starts
 * the adsorption move. Once the "Adsorption" clip has played through, it switches the player to
 * WakeUp and re-enables movement.
 */
using UnityEngine;

public class AnimatorPlayerAdsorption : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Adsorption;
        if (Player.Instance.adsorptionTF != null)
        {
            SetRotationToEnemy();
            Player.Instance.SetPlayerAdsorptionMove();
        }

        if (Player.Instance.adsorptionEffect)
        {
            Player.Instance.adsorptionEffect.gameObject.SetActive(true);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Stops the update from acting after the player's state has been changed elsewhere.
        if (Player.Instance.stateType != PlayerStateType.Adsorption)
        {
            return;
        }

        if (stateInfo.IsName("Adsorption") && stateInfo.normalizedTime >= 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.WakeUp);
            Player.Instance.SetMove(true);
        }
    }

    private void SetRotationToEnemy()
    {
        // Only the z offset decides facing. For example, a target at z 3 with the player at z 5
        // gives -2, so the player turns to a yaw of 180; zero or positive gives a yaw of 0.
        float EnemtX = Player.Instance.adsorptionTF.position.z - Player.Instance.curTransform.position.z; //怪物在x坐标上的位置
        if (EnemtX < 0)
        {
            Player.Instance.curTransform.eulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            Player.Instance.curTransform.eulerAngles = Vector3.zero;
        }
    }
}
