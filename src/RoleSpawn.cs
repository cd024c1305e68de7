/*
 * Base class for spawned objects. SetInit stores the spawning role, the target, the damage point
 * and the special attack, then calls SubInit so subclasses can set themselves up once these fields
 * are filled.
 */
using UnityEngine;

public class RoleSpawn : MonoBehaviour {

    protected RoleBase spawnParent;
    protected RoleBase target;
    protected AnimaPoint damagePoint;
    protected SpecialAttack specialAttack;

    public void SetInit(RoleBase parent, RoleBase roleBase, AnimaPoint animaPoint, SpecialAttack specialAttack)
    {
        spawnParent = parent;
        target = roleBase;
        damagePoint = animaPoint;
        this.specialAttack = specialAttack;

        SubInit();
    }

    //更新最新的属性
    public void setParma(float AttackArgument, float value)
    {
        // Relies on SetInit having run first, since damagePoint is assigned there.
        damagePoint.AttackArgument = AttackArgument;
        damagePoint.Value = value;
    }

    protected virtual void SubInit()
    {

    }

}
