/*
 * Drives the player through a wind-attraction sequence tied to the current special attack's black
 * hole. Entry caches the hole's center transform. Each update that still finds the WindAttract
 * state type does three things: it ends the attack when the remaining time runs out or the attract
 * speed rate is zero, it switches between WindIdle and WindRun as the run flag changes, and it
 * enters WindMiddle once the player is close enough. WindMiddle stops the camera and pins the
 * player to the center.
 */
using UnityEngine;

public class AnimatorPlayerWindAttract : StateMachineBehaviour
{
    private Transform MiddleCenterTF;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.WindAttract;

        // Needs a BlackHole component on the special object; the center is read once here and
        // reused by WindMiddle.
        MiddleCenterTF = Player.Instance.curSpecialAttack.specialObj.GetComponent<BlackHole>().MiddleCenterTF;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Stops work once other code has changed the state type while this clip is still playing.
        if(Player.Instance.stateType != PlayerStateType.WindAttract)
        {
            return;
        }
        if(Player.Instance.curSpecialStateContinueTm <= 0)
        {
            Player.Instance.RemoveSpecialAttack();
        }
        else if (stateInfo.IsName("WindIdle"))
        {
            // Idle checks only the z gap. For example, player z 10.3 against hole z 10.0 differs
            // by 0.3, which is within 0.5, so the player moves to WindMiddle.
            if (Mathf.Abs(Player.Instance.curTransform.position.z - Player.Instance.curSpecialAttack.specialObj.transform.position.z) <= 0.5f)
            {
                Player.Instance.PlayAnimation("WindMiddle");
            }
            else if (Player.Instance.attractSpeedRate == 0)
            {
                Player.Instance.RemoveSpecialAttack();
            }
            else if (Player.Instance.isRun)
            {
                Player.Instance.PlayAnimation("WindRun");
            }
        }
        else if (stateInfo.IsName("WindRun"))
        {
            // Running uses the full 3D distance against the hole's radius instead of the z gap.
            if (Vector3.Distance(Player.Instance.curTransform.position, Player.Instance.curSpecialAttack.specialObj.transform.position) <= Player.Instance.curSpecialAttack.specialObj.GetComponent<BlackHole>().holeRadius)
            {
                Player.Instance.PlayAnimation("WindMiddle");
            }
            else if (Player.Instance.attractSpeedRate == 0)
            {
                Player.Instance.RemoveSpecialAttack();
            }
            else if (!Player.Instance.isRun)
            {
                Player.Instance.PlayAnimation("WindIdle");
            }
        }
        else if (stateInfo.IsName("WindMiddle"))
        {
            CameraManager.Instance.SetStopCamera(true);
            // This is set every frame, so the player stays locked to the center for as long as the
            // clip plays.
            Player.Instance.curTransform.position = MiddleCenterTF.position;
            Player.Instance.curTransform.eulerAngles = MiddleCenterTF.eulerAngles;
        }
        
    }
}
