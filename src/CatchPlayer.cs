/*
 * When enabled, grabs the player if in Baltan's reach and in front; it then pins them to
 * catchPoint and flags Baltan for its catch attack.
 */
using UnityEngine;

public class CatchPlayer : MonoBehaviour
{
    public Baltan baltan;
    public float catchR = 5;

    void OnEnable()
    {
        // All must hold: within catchR, under 90 degrees ahead, interruptible, and no pet in use.
        if (Mathf.Abs(baltan.DistanceToPlayer) <= catchR && Vector3.Angle(Player.Instance.curTransform.position - baltan.curTransform.position, baltan.curTransform.forward) < 90 && Player.Instance.isCanBeInterrupt() && !LevelManger.Instance.CurIsUsePet)
        {
            Player.Instance.SetAdsorption(true, baltan.catchPoint);
            baltan.SetCatchPlayer();
        }
    }
}
