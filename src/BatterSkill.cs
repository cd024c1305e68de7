/*
 * Decides on enable whether the player's kick chain goes on. It ends with BackFly when no enemies
 * remain, or when the current target is alive and the minimum kick count is reached. Otherwise it
 * retargets, hides the body for 0.1 s, moves the player onto the target and plays the next
 * SpecialSkill kick.
 */
using PathologicalGames;
using UnityEngine;

public class BatterSkill : MonoBehaviour
{
	void OnEnable()
	{
		if (LevelManger.Instance.LevelEnemys.Count <= 0 || ( 
		                                                    Player.Instance.kickTarget && 
		                                                    Player.Instance.kickTarget.curHp > 0 &&
		                                                    Player.Instance.curKickNum >= Player.Instance.minKickNum))
		{
			Player.Instance.SetAnimation(PlayerStateType.BackFly);
		}
		else
		{
			Vector3 targetPos = new Vector3(0f, 0f, 0f);
			Player.Instance.GetLeastHpEnemy();
			if (Player.Instance.kickTarget != null)
			{
				
				Player.Instance.SetBody(false);
				Tool.SetCoroutine(Player.Instance,
                            () =>
                            {
	                            // Keeps the player's x but takes the target's z and a y 0.1 above
	                            // it; a player at (2,0,5) and a target at (0,1,9) give (2,1.1,9).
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
				Player.Instance.SetAnimation(PlayerStateType.BackFly);
			}
		}
	}
}
