using UnityEngine;

/// <summary>
/// Turret shell: flies straight on from the turret's facing and hits the target once it comes
/// within hitRadius; it is recycled after the hit or after lifeTime.
/// </summary>
public class PaoTaiBullet : MonoBehaviour
{
    public float moveSpeed = 10f;
    public float hitRadius = 1f;
    public float lifeTime = 5f;
    /// <summary>
    /// Damage is the turret's attack times attackArgument plus value, as Enemy.GetDamage gives.
    /// </summary>
    public float attackArgument = 1f;
    public float value;
    public HurtType hurtType = HurtType.NormalHurt;
    /// <summary>
    /// Knockback: z along the flight, y upward.
    /// </summary>
    public Vector3 force;

    private PaoTai paoTai;
    private RoleBase target;
    private Transform thisTF;
    private float endTm;

    public void SetInit(PaoTai paoTai, RoleBase target)
    {
        this.paoTai = paoTai;
        this.target = target;
        thisTF = transform;
        endTm = Time.time + lifeTime;
    }

    void Update()
    {
        if (target == null)
        {
            return;
        }
        thisTF.position += thisTF.forward * moveSpeed * Time.deltaTime;
        if (Vector3.Distance(thisTF.position, target.curTransform.position + target.characterControllerCenter) <= hitRadius)
        {
            AttackParam attackParam = new AttackParam();
            attackParam.SetForce(thisTF.forward * force.z + Vector3.up * force.y);
            attackParam.SetHurtType(hurtType);
            attackParam.SetDamage(paoTai.GetDamage(attackArgument, value, false));
            target.ReceiveAttack(attackParam, null);
            Recycle();
        }
        else if (Time.time >= endTm)
        {
            Recycle();
        }
    }

    void Recycle()
    {
        target = null;
        gameObject.SetActive(false);
    }
}
