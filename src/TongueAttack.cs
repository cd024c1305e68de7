/*
 * When enabled, catches the player if within catchR, less than 90° off the dog's forward and
 * interruptible. The player is then adsorbed to the dog's transform and SetBite sets isFlutter.
 */
using UnityEngine;

public class TongueAttack : RoleSpawn
{
    public BlueDog blueDog;
    public float catchR = 5;

    void OnEnable()
    {
        // The catch is checked once per enable, not every frame.
        if (Mathf.Abs(blueDog.DistanceToPlayer) <= catchR && Vector3.Angle(Player.Instance.curTransform.position - blueDog.curTransform.position, blueDog.curTransform.forward) < 90 && Player.Instance.isCanBeInterrupt())
        {
            Player.Instance.SetAdsorption(true, blueDog.curTransform);
            blueDog.SetBite();
        }
    }
}
