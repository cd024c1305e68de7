/*
 * Spawned kick hit: on init it clears the kick target's flag and hits that target with this
 * spawn's damage point.
 */
using PathologicalGames;
using UnityEngine;

public class KickAttack : RoleSpawn
{
    AttackParam attackParam;

    protected override void SubInit()
    {
        attackParam = new AttackParam(spawnParent, damagePoint);
        if (Player.Instance.kickTarget)
        {
            Player.Instance.kickTarget.isKickTarget = false;
            Player.Instance.kickTarget.ReceiveAttack(attackParam, null);
        }
    }
}
