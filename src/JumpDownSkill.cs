/*
 * Runs a downward jump while its object is active. Enabling it pushes the player down and forward
 * by the two speeds. Updates keep applying force until the player is grounded, then JumpDownGround
 * plays. When that clip finishes, the player returns to Move with jump count and forward speed
 * cleared, and the object disables itself.
 */
using UnityEngine;

public class JumpDownSkill : MonoBehaviour
{
    public float downSpeed;
    public float frontSpeed;

    private void OnEnable()
    {
        Player.Instance.AddForce(Vector3.down * downSpeed + Player.Instance.curTransform.forward * frontSpeed);
        Player.Instance.isGravity = true;
    }


    private void Update()
    {
        if (!Player.Instance.isGround)
        {
            Player.Instance.DoForceMove();
        }
        else
        {
            Player.Instance.isGravity = true;
            if(!Player.Instance.animaInfo.IsName("JumpDownGround"))
                Player.Instance.PlayAnimation("JumpDownGround");
        }

        // A normalized time above 1 means the landing clip has played through once.
        if (Player.Instance.animaInfo.IsName("JumpDownGround") && Player.Instance.animaInfo.normalizedTime > 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
            Player.Instance.jumpCount = 0;
            Player.Instance.CurSpeedZ = 0;
            Player.Instance.AddForce(Vector3.zero);
            gameObject.SetActive(false);
        }
    }
}
