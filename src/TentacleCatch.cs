/*
 * Turns a touch into a tentacle catch. Init marks the target player as not dodging. The first
 * trigger contact from the player or pet layer asks the player to stop moving. If that succeeds, a
 * Tentacle spawns on the ground under the player, bound to the spawner's Gijiela. If this object
 * is disabled before any contact, the player is told the dodge succeeded.
 */
using UnityEngine;
using ResoureceLoad;
public class TentacleCatch : RoleSpawn
{
    public GameObject tentacleObj;
    private Tentacle tentacle;
    private bool isColliderOnce = false;
    private Player playerTem;
    public Vector3 spawnPos = Vector3.zero;
    private bool isDodgeSuccess = true;
    protected override void SubInit()
    {
        isColliderOnce = false;
        isDodgeSuccess = true;
        playerTem = target.GetComponent<Player>();
        if (playerTem != null)
        {
            playerTem.SetDodge(false,spawnParent);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != ConstData.PlayerLayer && other.gameObject.layer != ConstData.PetLayer)
        {
            return;
        }
        // Only the first qualifying contact counts, even when no tentacle follows.
        if (isColliderOnce)
        {
            return;
        }
        isColliderOnce = true;
        if(playerTem == null)
        {
            return;
        }
        if (playerTem.GiJiaLaSetPlayerStopMoving())
        {
            isDodgeSuccess = false;
            // Spawn point is the player's centre plus spawnPos, dropped to the ground below.
            tentacle = ResourcePool.Instance.Spawn(tentacleObj, GetSpawnPos(Player.Instance.curTransform.position + Player.Instance.characterControllerCenter + spawnPos), Quaternion.identity).GetComponent<Tentacle>();
            EnemyClass temClass = new EnemyClass();
            temClass.enemyBuffLevel = new int[3] { 1, 1, 1 };
            temClass.enemyLevel = new int[3] { 1, 1, 1 };

            tentacle.CatchCall(spawnParent.GetComponent<Gijiela>());
            tentacle.SpawnInit(temClass);
        
        }

    }

    void OnDisable()
    {
        if (!isColliderOnce && playerTem != null)
        {
            playerTem.SetDodgeSuccess(isDodgeSuccess,spawnParent);
        }
    }

    private Vector3 GetSpawnPos(Vector3 ori)
    {
        RaycastHit hit;
        // Casts up to 10 units down against ground layers; without a hit, the point is used as
        // given.
        if (Physics.Raycast(ori, Vector3.down, out hit, 10f, ConstData.GroundLayerMask))
        {
            return hit.point;
        }
        return ori;

    }

}
