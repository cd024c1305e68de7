/*
 * Steers a flying enemy from the FindTarget state to its target point in two phases. In the first
 * phase it climbs or descends toward the point's height while drifting sideways. In the second
 * phase it closes the z gap. On arrival it hands the FlyShootEnemy over to the Fly state. Before
 * that it sets isReachTarget, a stay timer and targetY, which FlyFly and FlyShootEnemy read
 * afterwards.
 */
using UnityEngine;
using DG.Tweening;

public class FindTargetFly : StateMachineBehaviour
{
    protected FlyShootEnemy target;
    private float speedY;
    public float ySpeed = 2;
    public float zSpeed = 1.5f;
    /// <summary>
    /// Picks the phase: false while matching the target height, true while closing the z distance.
    /// </summary>
    private bool isReachHeight;
   
	
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null) 
		{
            target = animator.transform.parent.GetComponent<FlyShootEnemy>();
		}
        speedY = 1;
        isReachHeight = false;
       
        // Turns toward the player first, which is a different z from the flight target point.
        SetRotationToTarget(target.target.curTransform.position.z);
	}

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The enemy is looked up lazily, so an update that arrives before any enter only
        // initializes and skips this frame.
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // The animator state can lag behind the enemy's own state, so movement runs only while the
        // enemy itself reports FindTarget.
        if (target.curStateType != Enemy.StateType.FindTarget)
        {
            return;
        }
        if (!isReachHeight)
        {
            // Positive dis means the enemy is above the point, so it moves at -ySpeed. For
            // example, y 5 against a target y of 3 gives dis 2 and speedY -2.
            float dis = target.curTransform.position.y - GetTarget().y;
            if (dis > 0)
            {
                speedY = -ySpeed;
            }
            else
            {
                speedY = ySpeed;
            }
            target.DomoveY(speedY);
            if (target.IsLookRight)
            {
                target.moveSpeed = CameraManager.Instance.flyShootSpeed;
            }
            else
            {
                target.moveSpeed = -CameraManager.Instance.flyShootSpeed;
            }
            target.DoMove(target.moveSpeed);
           
            // The 0.2 tolerance ends the height phase. The turn then uses SetRotationToTarget's
            // wider 1-unit dead zone.
            if (Mathf.Abs(dis) <= 0.2f)
            {
                isReachHeight = true;
                SetRotationToTarget(GetTarget().z);
            }
        }
        else
        {
            float dz = GetTarget().z - target.curTransform.position.z;
            // Flips only when the point lies more than 0.2 behind the current facing, with
            // IsLookRight read as facing increasing z.
            if (dz < -0.2f && target.IsLookRight)
            {
                target.Rotate(Vector3.back);
            }
            else if (dz > 0.2f && !target.IsLookRight)
            {
                target.Rotate(Vector3.forward);
            }
            // The speed is unsigned here and scaled by zSpeed, so at the default 1.5 the enemy
            // moves 1.5 times the flyShootSpeed.
            target.moveSpeed = CameraManager.Instance.flyShootSpeed * zSpeed;
            target.DoMove(target.moveSpeed); 
           
            if (Mathf.Abs(target.curTransform.position.z - GetTarget().z) <= 0.2f)
            {
                target.isReachTarget = true;
                SetRotationToTarget(target.target.curTransform.position.z);
                // Recording the current height as targetY gives FlyFly its reference level for the
                // up and down cycle.
                target.SetStayTime(target.stayTargetTime);
                target.targetY = target.curTransform.position.y;
                target.ChangeState(Enemy.StateType.Fly);
            }
        }
        
    }

    /// <summary>
    /// Ignores gaps under 1 unit so the enemy does not flip back and forth near the point.
    /// Otherwise it rotates only when it faces away.
    /// </summary>
    private void SetRotationToTarget(float targetZ)
    {
        if (Mathf.Abs(targetZ - target.curTransform.position.z) < 1)
        {
            return;
        }
        if (targetZ - target.curTransform.position.z < 0)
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

    private Vector3 GetTarget()
    {
       return CameraManager.Instance.GetTargetPos(target.curTransform, target.targetPos);
    }
}
