/*
 * Backs a BlueDog off at negative walk speed for a set time, chosen by which side of the target it
 * starts on. It ends early, clearing isRetreat and going Idle, on a grounded wall hit or when the
 * target crosses to the other side on z. Exit swaps Left and Right in moveMode.
 */
using UnityEngine;

public class SneakBackBlueDog : StateMachineBehaviour
{
    private float backTime;
    private BlueDog target;
    private float distanceZ;
    private bool isLeftOfPlayer;


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BlueDog>();
        }
        // A negative speed makes DoMove go against the direction set by SetRotationAwayPlayer.
        target.moveSpeed = -target.walkSpeed;
        // The countdown works on a local copy; SneakWalk sets the dog's backTime from
        // backStateTime before switching here.
        backTime = target.backTime;
        SetRotationAwayPlayer();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.SneakBack)
            return;
        // A wall while grounded ends the retreat at once.
        if (target.isCollideWall && target.isGround)
        {
            target.isRetreat = false;
            target.ChangeState(Enemy.StateType.Idle);
        }
        else
        {
            distanceZ = target.target.curTransform.position.z - target.curTransform.position.z;
            // If the target has crossed to the dog's other side since entry, setting backTime to
            // -1 ends the retreat in this same frame.
            if (distanceZ < 0)
            {
                if (isLeftOfPlayer)
                    backTime = -1;
            }
            else
            {
                if (!isLeftOfPlayer)
                {
                    backTime = -1;
                }
            }
            // E.g. backTime 0.5 at 60 fps lasts about 30 frames.
            if (backTime > 0)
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

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Stop and any other mode are left unchanged.
        if (target.moveMode == Enemy.MoveMode.Left)
            target.moveMode = Enemy.MoveMode.Right;
        else if (target.moveMode == Enemy.MoveMode.Right)
            target.moveMode = Enemy.MoveMode.Left;
    }

    private void SetRotationAwayPlayer()
    {
        // Records the starting side: isLeftOfPlayer is true when the dog's z is at or below the
        // target's.
        distanceZ = target.target.curTransform.position.z - target.curTransform.position.z;
        if (distanceZ < 0)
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
