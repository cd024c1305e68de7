/*
 * On init, spawns spawnObj here, facing the target on the horizontal plane, and passes it this
 * spawner's parent, target, damage and special attack if it is a RoleSpawn. It then disables
 * itself.
 */
using UnityEngine;
using ResoureceLoad;

public class TrackBullet : RoleSpawn
{

    public GameObject spawnObj;

    protected override void SubInit()
    {
        Vector3 vec = target.curTransform.position - transform.position;

        // Zeroing y keeps the spawned object level.
        vec.y = 0;

        Transform temObj = ResourcePool.Instance.Spawn(spawnObj, transform.position, Quaternion.identity);

        temObj.rotation = Quaternion.LookRotation(vec);
        
        if (temObj.GetComponent<RoleSpawn>() != null)
        {
            temObj.GetComponent<RoleSpawn>().SetInit(spawnParent, target, damagePoint, specialAttack);
        }
        gameObject.SetActive(false);
    }
}
