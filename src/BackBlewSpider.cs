/*
 * Drives a retreat state. On entry it reverses the spider's walk speed, loads its back time, and
 * records which side of target.target it stands on along z. Each frame it keeps moving until the
 * timer runs out, the spider crosses that side, or it is grounded against a wall, then switches it
 * to Idle with isRetreat cleared.
 */
using UnityEngine;

public class BackBlewSpider : StateMachineBehaviour
{
    private float backTime;
    private BlewSpider target;
    private float distanceZ;
    private bool isLeftOfPlayer;


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The component is looked up once on the animator's parent and kept for later entries.
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BlewSpider>();
        }

        target.moveSpeed = -target.walkSpeed;
        backTime = target.backTime;
        SetRotationAwayPlayer();
    }

    //OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // If the component was not cached yet, this frame runs the entry setup, which resets
            // speed, timer and side, and does not move.
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateType.Back)
        {
            return;
        }

        if (target.isCollideWall && target.isGround)
        {
            target.isRetreat = false;
            target.ChangeState(Enemy.StateType.Idle);
        }
        else
        {
            distanceZ = target.target.curTransform.position.z - target.curTransform.position.z;

            // Crossing ends the retreat. Entering with target.target at z 5 and the spider at z 2
            // gives 3 and sets isLeftOfPlayer. If the spider later reaches z 6 the value is -1, so
            // backTime is forced below zero.
            if (distanceZ < 0f)
            {
                if (isLeftOfPlayer)
                {
                    backTime = -1f;
                }
            }
            else
            {
                if (!isLeftOfPlayer)
                {
                    backTime = -1f;
                }
            }
            // backTime -1 never passes this check, so Idle is chosen on the same frame.
            if (backTime > 0f)
            {
                backTime -= Time.deltaTime;
                target.DoMove(target.moveSpeed);
            }
            else
            {
                target.isRetreat = false;
                target.ChangeState(Enemy.StateType.Idle);
            }
        }
    }

    private void SetRotationAwayPlayer()
    {
        distanceZ = target.target.curTransform.position.z - target.curTransform.position.z;

        if (distanceZ < 0f)
        {
            isLeftOfPlayer = false;
            target.Rotate(Vector3.back);
        }
        else
        {
            isLeftOfPlayer = true;
            target.Rotate(Vector3.forward);
        }
    }
}
