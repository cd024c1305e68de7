/*
 * Starts a kick chain. It resets the kick count, picks a target through GetLeastHpEnemy, and hides
 * the body for 0.1 s. It then moves the player to the target's z, 0.1 above its height, counts the
 * first kick and plays SpecialSkill.
 */
using UnityEngine;

public class MoveToTarget : MonoBehaviour
{
    void OnEnable()
    {
        Vector3 targetPos = new Vector3(0f, 0f, 0f);
        Player.Instance.GetLeastHpEnemy();
        Player.Instance.curKickNum = 0;
        if (Player.Instance.kickTarget != null)
        {
            
            Player.Instance.SetBody(false);
            Tool.SetCoroutine(Player.Instance,
                        () =>
                        {
                            targetPos = Player.Instance.curTransform.position;
                            targetPos.z = Player.Instance.kickTarget.curTransform.position.z;
                            targetPos.y = Player.Instance.kickTarget.curTransform.position.y+0.1f;
                            Player.Instance.curTransform.position = targetPos;
                            Player.Instance.SetBody(true);
                            Player.Instance.curKickNum++;
                            Player.Instance.SetAnimation(PlayerStateType.SpecialSkill);
                        },0.1f);
        }
        else
        {
            // Without a target the SpecialSkill animation still plays, with no move and no kick
            // counted.
            Player.Instance.SetAnimation(PlayerStateType.SpecialSkill);
        }
    }
}
