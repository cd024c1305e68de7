/*
 * On Awake, caches its Transform in the unserialized myTF and registers with LevelManger.
 */
using UnityEngine;
public class TentacleSpawnPos : MonoBehaviour
{
    public int index;
    [System.NonSerializedAttribute]
    public Transform myTF;
    void Awake()
    {
        myTF = transform;
        LevelManger.Instance.AddTentacleSpawnPos(this);
    }
}
