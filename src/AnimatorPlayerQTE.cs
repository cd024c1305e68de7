/*
 * Plays the player's quick-time-event sequence: a start animation, a cycle of run animations
 * indexed by CurQTERun, and an end animation. Entry picks the animation name and NormalSkill for
 * CurQTEState and activates that skill. Each update ignores frames from other states and sets
 * animator speed. When the skill deactivates itself, the update advances the QTE state and the
 * Animator parameters. The end stage restores speed, movement, background audio and the game UI.
 */
using UnityEngine;

public class AnimatorPlayerQTE : StateMachineBehaviour
{
    /// <summary>
    /// Skill chosen on entry; its deactivation signals the end of the current stage.
    /// </summary>
    NormalSkill skill;

    string aniName;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.QTE;

        if (Player.Instance.CurQTEState == QTEStateType.QTEStart)
        {
            aniName = "QTEStart";
            skill = Player.Instance.qteSkills.startSkill;
        }
        else if (Player.Instance.CurQTEState == QTEStateType.QTEEnd)
        {
            aniName = "QTEEnd";
            skill = Player.Instance.qteSkills.endSkill;
        }
        else
        {
            aniName = "QTERun" + Player.Instance.CurQTERun;
            skill = Player.Instance.qteSkills.runSkills[Player.Instance.CurQTERun];

        }
        skill.gameObject.SetActive(true);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.CurQTEState == QTEStateType.QTEStart)
        {
            if (!stateInfo.IsName("QTEStart"))
            {
                return;
            }
        }
        else if (Player.Instance.CurQTEState == QTEStateType.QTEEnd)
        {
            if (!stateInfo.IsName("QTEEnd"))
            {
                return;
            }
        }
        else
        {
            if (!stateInfo.IsName("QTERun" + Player.Instance.CurQTERun))
            {
                return;
            }
        }

        // The start and run stages use the player's shared special speed; only the end stage
        // follows its skill's speed curve.
        if (Player.Instance.CurQTEState != QTEStateType.QTEEnd)
        {
            animator.speed = Player.Instance.specialAnimatorSpeed;
        }
        else
        {
            animator.speed = skill.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }
        // isSetQteUp makes the launch happen once. After the start clip has fully played, the
        // player is pushed up by 30 on Y, the optional QTE camera is shown, the boss is placed and
        // gravity is enabled.
        if (Player.Instance.isSetQteUp == false
            && Player.Instance.CurQTEState == QTEStateType.QTEStart
            && stateInfo.IsName("QTEStart")
            && stateInfo.normalizedTime >= 1)
        {
            Player.Instance.isSetQteUp = true;

            Player.Instance.AddForce(new Vector3(0, 30, 0));
            if (Player.Instance.qteCamera)
            {
                Player.Instance.QteSpeedLine();
                Player.Instance.qteCamera.gameObject.SetActive(true);

            }

            Player.Instance.SetBossPos();

            //动画播完的时候设置重力
            Player.Instance.isGravity = true;
        }

        if (skill.gameObject.activeSelf == false)
        {
            // Start leads into run 0, and setting BeQTEStart and the QTERun integer lets the
            // Animator move on.
            if (Player.Instance.CurQTEState == QTEStateType.QTEStart)
            {
                Player.Instance.CurQTEState = QTEStateType.QTERun;
                Player.Instance.CurQTERun = 0;
                Player.Instance.animator.SetBool("BeQTEStart", true);
                Player.Instance.SetQteMove(true);
                Player.Instance.animator.SetInteger("QTERun", Player.Instance.CurQTERun);
            }
            else if (Player.Instance.CurQTEState == QTEStateType.QTEEnd)
            {
                // The end stage returns the player to normal play; isMustRecoverToPet is used here
                // and then cleared.
                Player.Instance.CurQTEState = QTEStateType.NONE;
                animator.speed = 1;
                Player.Instance.SetQteMove(false);
                Player.Instance.SetAnimation(PlayerStateType.Move);
                SoundManager.self.PlayBgAudioClip();
                Singleton<UIManager>.mInstance.panelGame.HideAllUI(false);
                if (SceneManager.Instance.isMustRecoverToPet)
                {
                    Singleton<UIManager>.mInstance.panelGame.SetChangePlayer(false);
                    SceneManager.Instance.isMustRecoverToPet = false;
                }
            }
            else
            {
                Player.Instance.animator.SetBool("BeQTEStart", false);
                // Run indices wrap: with 3 entries in QTERun, run 2 goes back to 0, and any
                // earlier run index increases by one.
                if (Player.Instance.CurQTERun + 1 >= Player.Instance.CurQTEs.QTERun.Length)
                {
                    Player.Instance.CurQTERun = 0;
                }
                else
                {
                    Player.Instance.CurQTERun++;
                    Player.Instance.animator.SetInteger("QTERun", Player.Instance.CurQTERun);
                }
                Player.Instance.animator.SetInteger("QTERun", Player.Instance.CurQTERun);
            }
        }
    }
}
