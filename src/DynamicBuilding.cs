using UnityEngine;

/// <summary>
/// Building that is wrecked by the player's fatal skill when the player is close enough, or by a
/// boss's entrance when isForBoss is set.
/// </summary>
public class DynamicBuilding : MonoBehaviour
{
    /// <summary>
    /// Registered with LevelManger, so a boss's entrance wrecks it.
    /// </summary>
    public bool isForBoss;
    /// <summary>
    /// Spawned where the building stood when it is wrecked; may be empty.
    /// </summary>
    public GameObject destoryEffect;

    void Start()
    {
        if (isForBoss && LevelManger.Instance != null)
            LevelManger.Instance.RegisterTodb(this);
    }

    // The player keeps the buildings it is near, for the fatal skill.
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
            Player.Instance.SetDynamicBuilding(this);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
            Player.Instance.DestroyDynamicBuilding(this);
    }

    public void DestoryBuilding()
    {
        if (destoryEffect != null)
        {
            ResourcePool.Instance.Spawn(destoryEffect, transform.position, Quaternion.identity);
        }
        if (Player.Instance != null)
        {
            Player.Instance.DestroyDynamicBuilding(this);
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Wrecked only when the player stands within radius on z.
    /// </summary>
    public void DestoryBuilding(float radius)
    {
        if (Mathf.Abs(Player.Instance.curTransform.position.z - transform.position.z) <= radius)
        {
            DestoryBuilding();
        }
    }
}
