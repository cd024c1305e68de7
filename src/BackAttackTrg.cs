/*
 * Hits every collider tagged Enemy that enters the trigger, using the serialized damage and force,
 * a normal hurt type, and no buff or crit.
 */
using UnityEngine;

public class BackAttackTrg : MonoBehaviour
{
    public Vector3 vec;
    [SerializeField]
    private float damage;

    void OnEnable()
    {
    }

    void OnTriggerEnter(Collider i_collider)
    {
        if (i_collider.CompareTag("Enemy"))
        {
            AttackParam param = new AttackParam();
            param.setBound(false);
            // vec is passed as given and is not turned by this object's rotation.
            param.SetForce(vec);
            param.setAttackBuff(AttackBuff.None);
            param.SetHurtType(HurtType.NormalHurt);
            param.SetDamage(damage);
            param.SetIsSkill(false);
            param.SetIsAttackDown(false);
            param.SetBuffLevel(0);
            param.SetHurtEffectType(HurtEffectType.None);
            i_collider.gameObject.GetComponent<Enemy>().ReceiveAttack(param);
        }
    }
}
