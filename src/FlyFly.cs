/*
 * Runs the hovering cycle of a FlyShootEnemy in the Fly state. While isCanMove is set, the enemy
 * moves vertically away from or back toward the targetY that FindTargetFly recorded. After
 * liftTime seconds it pauses through SetStayTime. It switches to Attack only when that pause
 * leaves it away from targetY. AttackFly then sends it back to Fly, and re-entering recomputes the
 * direction. The result is that it attacks after each move away from the reference height, but not
 * after returning to it.
 */
using UnityEngine;
using DG.Tweening;

public class FlyFly : StateMachineBehaviour
{
    private FlyShootEnemy target;
    private float speedY;
    public float ySpeed = 1;
    private bool isUp;
    private float curLiftTime;
    private bool isCountLiftTime;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<FlyShootEnemy>();
        }

        isCountLiftTime = false;
        // Gravity is switched off so that only DomoveY changes the height while in this state.
        target.isGravity = false;
        SetIsUp();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Fly)
        {
            return;
        }
        SetRotationToPlayer();
        if (target.isCanMove)
        {
            // At targetY the enemy moves at -ySpeed, the sign FindTargetFly uses when it is above
            // its target. Away from targetY it moves at +ySpeed.
            if (isUp)
            {
                speedY = -ySpeed;
            }
            else
            {
                speedY = ySpeed;
            }
            target.DomoveY(speedY);
            // The timer starts on the first frame movement is allowed. It keeps running even if
            // isCanMove is cleared before it expires.
            if (!isCountLiftTime)
            {
                isCountLiftTime = true;
                curLiftTime = 0;
            }
        }
        if (isCountLiftTime)
        {
            curLiftTime += Time.deltaTime;
            if (curLiftTime >= target.liftTime)
            {
                isCountLiftTime = false;
                // The pause is a fixed 3 seconds after leaving targetY and stayTargetTime after
                // returning. isUp is still the value from before this move.
                target.SetStayTime(isUp ? 3 : target.stayTargetTime);
                SetIsUp();
                if (!isUp)
                {
                    target.ChangeState(Enemy.StateType.Attack);
                }
            }
        }
        
    }

    private void SetIsUp()
    {
        // The 0.2 tolerance decides whether the enemy counts as being at its reference height.
        isUp = Mathf.Abs(target.curTransform.position.y - target.targetY) <= 0.2f;
    }

    /// <summary>
    /// Uses a 0.2 dead zone, narrower than the 1 unit used in the FindTarget handlers.
    /// </summary>
    private void SetRotationToPlayer()
    {
        float dis = target.target.curTransform.position.z - target.curTransform.position.z;
        if (Mathf.Abs(dis) <= 0.2f)
        {
            return;
        }
        if (dis < 0)
        {
            if (target.IsLookRight)
            {
                target.Rotate(Vector3.back);
            }
        }
        else
        {
            if (!target.IsLookRight)
            {
                target.Rotate(Vector3.forward);
            }
        }
    }
}
