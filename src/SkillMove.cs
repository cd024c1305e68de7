/*
 * Applies movePoint's force to the owning role on enable. Each frame it then has the role move
 * either at constant speed or under that force, as chosen by movePoint.isConstSpeed. Disabling
 * sets the force back to zero.
 */
using UnityEngine;

/// <summary>
/// 准备加力的移动
/// 技能机关移动
/// </summary>
public class SkillMove : MonoBehaviour
{

    public MovePoint movePoint;

    float curForceZ;
    RoleBase roleBase;

    void Awake()
    {
        // Picks the first active and enabled RoleBase on this object or its parents. roleBase
        // stays null if none is active.
        RoleBase[] roleBases = GetComponentsInParent<RoleBase>();
        for (int i = 0; i < roleBases.Length; i++)
        {
            if (roleBases[i].isActiveAndEnabled)
            {
                roleBase = roleBases[i];
                break;
            }
        }
    }

    void OnEnable()
    {
        // The force is built along the role's facing. For example, force (0,2,6) gives 6 units
        // forward and 2 units up.
        Vector3 force = roleBase.curTransform.forward * movePoint.force.z
                                    + Vector3.up * movePoint.force.y;

        roleBase.AddForce(force);
    }

    void Update()
    {

        if (movePoint.isConstSpeed)
        {
            ConstSpeedMove();
        }
        else
        {
            DoForceMove();
        }
    }

    public void DoForceMove()
    {
        roleBase.DoForceMove();
    }

    public void ConstSpeedMove()
    {
        roleBase.ConstSpeedMove();
    }

    void OnDisable()
    {
        roleBase.AddForce(Vector3.zero);
    }
}
