/*
 * Timed shield that registers itself with the player on enable and unregisters on disable,
 * switching itself off once ShieldContinueTm has counted down to zero.
 */
using PathologicalGames;
using UnityEngine;

public class PetShield : MonoBehaviour
{
    public AudioClip hitAc; //团结盾碰撞音效
    public AudioClip destroyAc; //团结盾破碎音效
    public GameObject hitEffectObj; //团结盾碰撞产生的特效
    public GameObject destroyEffectObj; //团结盾破碎后产生的特效

    [System.NonSerialized]
    public float curLife;//盾生命
    public float ShieldContinueTm;//盾存在时间

    void OnEnable()
    {
        Player.Instance.AddShield(this);
    }

    void Update()
    {
        if (ShieldContinueTm <= 0)
        {
            // Deactivation runs OnDisable, which calls RemoveShield on the player.
            gameObject.SetActive(false);
            
        }
        else
        {
            ShieldContinueTm -= Time.deltaTime;
        }
    }

    void OnDisable()
    {
        Player.Instance.RemoveShield();
    }
    

    public void SetPlayHitAc(bool isDestroy)
    {
    }
}
