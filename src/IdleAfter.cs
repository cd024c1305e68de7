/*
 * Idle state for AfterShootEnemy. On entry the enemy turns to face its target along z. Each update
 * while in Idle moves it at minus the camera's flyShootSpeed times speed, and tries an attack.
 * With flyShootSpeed 4 and speed 1, moveSpeed is −4.
 */
using UnityEngine;

/// <summary>
/// 待机状态，随镜头移动
/// </summary>
public class IdleAfter : StateMachineBehaviour
{
    public float speed = 1f;
    private AfterShootEnemy target;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(target == null)
        {
            target = animator.transform.parent.GetComponent<AfterShootEnemy>();
        }
        // The direction has only a z part, so the facing is straight along +z or −z.
        target.Rotate(new Vector3(0f, 0f, target.target.curTransform.position.z - target.curTransform.position.z));
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Idle)
        {
            return;
        }
        target.moveSpeed = - CameraManager.Instance.flyShootSpeed * speed;
        target.DoMove(target.moveSpeed);
        target.SetAttack();
    }
}
