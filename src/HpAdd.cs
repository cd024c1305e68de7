/*
 * Health pickup: a Player-tagged collider entering the trigger heals by hpAdd, gets an effect
 * parented to it, and recycles the pickup.
 */
using UnityEngine;

public class HpAdd : MonoBehaviour {

    public int hpAdd;
    public GameObject hpAddEffect;

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            Player.Instance.SetAddHp(hpAdd);
            ResourcePool.Instance.Spawn(hpAddEffect, Player.Instance.curTransform.position,Quaternion.identity).SetParent(other.transform);
            Pool.SetRecycleOrDestroy(gameObject);
        }
    }
}
