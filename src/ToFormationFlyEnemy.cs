/*
 * Moves a FlyEnemy to its formationTarget in two phases. First it runs horizontally at runSpeed
 * until within 0.2 of the point in x and z. Then it floats vertically until its height fits.
 * Finally it asks the manager to ReFormation it and switches to Formation.
 */
using UnityEngine;

/// <summary>
/// 向阵型靠近状态
/// </summary>
public class ToFormationFlyEnemy : StateMachineBehaviour
{
    private FlyEnemy target;
    private bool isCanUp;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(target == null)
        {
            target = animator.transform.parent.GetComponent<FlyEnemy>();
        }
        isCanUp = false;
        // The facing is set once on entry with y flattened; the update phase only re-aims through
        // LookAtManager.
        target.Rotate(new Vector3(target.formationTarget.x - target.curTransform.position.x, 0f,
                                            target.formationTarget.z - target.curTransform.position.z));
        target.moveSpeed = target.runSpeed;
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.ToFormation)
        {
            return;
        }
        if(target.isPlayerDead)
        {
            return;
        }
        //当xz坐标符合目标点要求时，再修改y坐标
        if (Vector3.Distance(new Vector3(target.formationTarget.x, target.curTransform.position.y, target.formationTarget.z), target.curTransform.position) <= 0.2f)
        {
            target.LookAtManager();
            isCanUp = true;
        }
        else
        {
            isCanUp = false;
            // Drifting away after getting close clears isCanUp, so horizontal movement resumes.
            target.DoMove(target.moveSpeed);
        }
        //如果没y坐标没符合要求就上浮或下沉
        if (isCanUp)
        {
            // Gravity is turned off before the vertical moves, so the enemy can hold its height.
            target.isGravity = false;
            if (target.formationTarget.y > target.curTransform.position.y)
            {
                target.DomoveY(1f);
            }
            else
            {
                target.DomoveY(-1f);
            }
            // Arrival is a band just above the target. With formationTarget.y 3, any y from 3.0 to
            // 3.4 counts.
            if (Mathf.Abs(target.formationTarget.y + 0.2f - target.curTransform.position.y) <= 0.2f)
            {
                target.LookAtManager();
                FlyEnemyManager.mInstance.ReFormation(target);
                target.ChangeState(Enemy.StateType.Formation);
            }
        }
    }
}
