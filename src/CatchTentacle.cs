/*
 * Drives a tentacle's catch animation. Once normalized time passes catchTm, it moves the player
 * toward the gijiela's transform and starts its swallow. When the clip ends, it applies the
 * special attack to the player, releases the player and disables the tentacle.
 */
using UnityEngine;

public class CatchTentacle : StateMachineBehaviour
{
    private Tentacle target;

    [Range(0, 1)] 
    public float catchTm;

    /// <summary>
    /// This keeps the catch step to once per state entry. It is reset in OnStateEnter.
    /// </summary>
    private bool isCatch;

    public SpecialAttack attack;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target==null)
        {
            target = animator.transform.parent.GetComponent<Tentacle>();
        }
        isCatch = false;
        // The special attack object is set to the gijiela each time the state is entered.
        attack.specialObj = target.gijiela.gameObject;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target==null)
        {
            OnStateEnter(animator,stateInfo,layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Catch)
        {
            return;
        }
        if (!isCatch&& stateInfo.normalizedTime>=catchTm)
        {
            isCatch = true;
            Player.Instance.SetPlayerMoveToMonsterMouth(true,target.gijiela.curTransform);
            target.gijiela.StartSwallow();
        }
        if (stateInfo.normalizedTime>=1)
        {
            Player.Instance.ReceiveAttack(new AttackParam(), attack);
            Player.Instance.SetPlayerMoveToMonsterMouth(false,null);
            target.gameObject.SetActive(false);
        }
    }
}
