/*
 * Specialises Enemy for a summoned spider that never defends, cannot be grabbed, adsorbed,
 * corrected or feared, and plays only normal hurt. When it runs out of hp near the player it
 * explodes. SetHost links it to a SpiderMother, which removes it from its list on disable.
 */
using UnityEngine;

public class BlewSpider : Enemy
{
    [System.NonSerialized]
    public SpiderMother host;
    public GameObject explosionEffect;
    public Vector3 pos;
    public float explosionRadius = 3f;

    override protected void GetDefense(AttackParam attackParam)
    {
        isDefense = false;
    }

    override protected void SetRealHurt(AttackParam attackParam)
    {
        base.SetRealHurt(attackParam);

        // The explosion happens only when death comes while the absolute distance is below
        // attackRadius. A kill farther away gets base handling alone.
        if (isNoHp && Mathf.Abs(DistanceToPlayer) < attackRadius)
        {
            ExplosionHurt();
        }
    }

    override protected bool GetIsCanShowHurt(AttackParam attackParam)
    {
        if (curStateType == Enemy.StateType.Explosion)
        {
                return false;
        }
        return true;
    }

    override protected void setDebuff(AttackParam attackParam)
    {
    }

    override protected bool GetIsCanFlash(int hurtNum)
    {
        return false;
    }

    override protected void GetHurtAnimation(AttackParam attackParam)
    {
        CurHurtType = HurtType.None;
        // Any hurt type other than None becomes NormalHurt, so heavier reactions never play.
        if (attackParam.hurtType == HurtType.None)
        {
            return;
        }
        CurHurtType = HurtType.NormalHurt;
    }

    public void SetHost(SpiderMother spiderMother)
    {
        host = spiderMother;
    }

    public override bool GetIsCanBeAdsorption()
    {
        return false;
    }

    public override bool GetIsCanBeGrab()
    {
        return false;
    }

    override protected void SubOnDisable()
    {
        host.RemoveFromBlew(this);
    }

    public void ExplosionHurt()
    {
        Vector3 explosionPos = curTransform.position;

        // TransformDirection turns the local offset pos into a world offset that follows the
        // spider's rotation, so the blast sits at the same spot relative to its facing.
        explosionPos += curTransform.TransformDirection(pos);

        if (explosionEffect)
        {
            Transform theObject = ResourcePool.Instance.Spawn(explosionEffect, explosionPos, Quaternion.identity);

            theObject.GetComponent<explosion>().SetParent(this);
        }
        // The spider is deactivated whether or not an effect prefab is set.
        gameObject.SetActive(false);
    }

    public override bool GetIsCanBeCorrect()
    {
        return false;
    }

    public override void SetEnemyFear()
    {
    }
}
