/*
 * Drives the player through a bind sequence in the Animator. The state name selects the step:
 * BindStart, BindFlyState, Binding, BindDrop, then BindOver or BindDivorce. While Binding, the
 * player is pinned each frame to a follow point on the Gijiela component of the current special
 * attack, and one of three release conditions ends the bind. The chosen release is stored in
 * divorceType and read in BindDrop to pick the landing animation or death. Each update first
 * checks that the player's state type is still Bind, so nothing runs once another state has taken
 * over.
 */
using UnityEngine;
public class AnimatorPlayerBind : StateMachineBehaviour
{
    /// <summary>
    /// Follow point taken from the Gijiela component when the fly step begins; Binding copies its
    /// position to the player every frame.
    /// </summary>
    private Transform GiJiLaMouth;

    /// <summary>
    /// Which release ended the bind. The value is -1 when health reached zero or less, 0 when the
    /// continue time ran out, and 1 for an escape by clicks after the minimum time. BindDrop
    /// branches on it.
    /// </summary>
    private int divorceType = 0;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Bind;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(Player.Instance.stateType != PlayerStateType.Bind)
        {
            return;
        }

        if (stateInfo.IsName("BindStart"))
        {
            // BindStart waits until the player leaves the ground, then switches to the fly step
            // and enables movement.
            if (!Player.Instance.isGround)
            {
                Player.Instance.PlayAnimation("BindFlyState");
                Player.Instance.SetMove(true);
            }
        }
        else if(stateInfo.IsName("BindFlyState") && Player.Instance.curSpecialType == SpecialType.Bind)
        {            
            // The fly step only advances when the current special type is Bind. It caches the
            // follow point here, before Binding starts reading it.
            GiJiLaMouth = Player.Instance.curSpecialAttack.specialObj.GetComponent<Gijiela>().playerFollowPoint;
            Player.Instance.ChangeRotation(true);
            Player.Instance.PlayAnimation("Binding");

            // The swallow UI is shown only while the saved isBeSwallow flag is false.
            if ((bool)DataManager.Instance.isBeSwallow == false)
            {
                Singleton<UIManager>.mInstance.panelGame.SetGijielaSwallow();
            }
        }
        else if(stateInfo.IsName("Binding"))
        {
            // Binding plays at the player's special animator speed; OnStateExit puts it back to 1.
            animator.speed = Player.Instance.specialAnimatorSpeed;

            if (Player.Instance.isSwordShow)
            {
                Player.Instance.SetShowSword(false);
            }
            Player.Instance.curTransform.position = GiJiLaMouth.position;

            // isPlayerDivorce makes EndSwallow and the divorce setup run once per bind. The checks
            // are ordered: death first, then timeout, then the click escape.
            if (Player.Instance.isPlayerDivorce == false)
            {
                if (Player.Instance.curHp <= 0)
                {
                    Player.Instance.isPlayerDivorce = true;
                    Player.Instance.curSpecialAttack.specialObj.GetComponent<Gijiela>().EndSwallow();
                    Player.Instance.SetPlayerGiJiLaDivorce();
                    if (!Player.Instance.isSwordShow)
                    {
                        Player.Instance.SetShowSword(true);
                    }

                    divorceType = -1;
                }
                else if (Player.Instance.curSpecialStateContinueTm <= 0)
                {
                    Player.Instance.isPlayerDivorce = true;
                    Player.Instance.curSpecialAttack.specialObj.GetComponent<Gijiela>().EndSwallow();
                    Player.Instance.SetPlayerGiJiLaDivorce();
                    if (!Player.Instance.isSwordShow)
                    {
                        Player.Instance.SetShowSword(true);
                    }

                    divorceType = 0;
                }
                else if (Player.Instance.CurMaxClickNum >= Player.Instance.curSpecialAttack.maxClickNum
                      && Player.Instance.curSpecialAttack.continueTm - Player.Instance.curSpecialStateContinueTm
                         >= Player.Instance.curSpecialAttack.divorceMinTm)
                {
                    // The click escape needs two things: the click count must reach maxClickNum,
                    // and the elapsed time (continueTm minus the remaining time) must reach
                    // divorceMinTm. Example: continueTm 5 with 3.5 remaining gives 1.5 elapsed, so
                    // a divorceMinTm of 2 still holds the player even with full clicks.
                    Player.Instance.isPlayerDivorce = true;
                    Player.Instance.curSpecialAttack.specialObj.GetComponent<Gijiela>().EndSwallow();
                    Player.Instance.SetPlayerGiJiLaDivorce();           
                    if (!Player.Instance.isSwordShow)
                    {
                        Player.Instance.SetShowSword(true);
                    }

                    divorceType = 1;
                }
            }
        }
        else if(stateInfo.IsName("BindDrop"))
        {
            // BindDrop waits for ground contact. divorceType 0 plays BindOver and 1 plays
            // BindDivorce. Any other value, here -1, removes the special attack and kills the
            // player.
            if(Player.Instance.isGround)
            {
                if(divorceType == 0)
                {
                    Player.Instance.PlayAnimation("BindOver");
                }
                else if(divorceType == 1)
                {
                    Player.Instance.PlayAnimation("BindDivorce");
                }
                else
                {
                    Player.Instance.RemoveSpecialAttack ();
                    Player.Instance.SetDead(true);
                }
            }
        }
        else if(stateInfo.IsName("BindOver"))
        {
            // BindOver and BindDivorce remove the special attack once their clip has played
            // through, with normalizedTime reaching 1.
            if(stateInfo.normalizedTime >= 1)
            {
                Player.Instance.RemoveSpecialAttack ();
            }                
        }
        else if(stateInfo.IsName("BindDivorce"))
        {
            if(stateInfo.normalizedTime >= 1)
            {
                Player.Instance.RemoveSpecialAttack ();
            }
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Restores the speed changed in Binding so later states play at normal rate.
        animator.speed = 1;
    }

}
