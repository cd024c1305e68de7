/*
 * Preview character on the select screen that stays in its normal body for stayTm seconds and then
 * plays ChangeWolf. SetChangeWolf swaps which body is visible, and switching back restarts the
 * timer and plays ComeIn. UiPetSkill calls SetChangeWolf(false) when its change-back clip ends,
 * and disabling the role also resets the select-ground camera and the body.
 */
using UnityEngine;

public class UIRole : RoleBase
{
    public bool isPlayer;
    public Transform roleTF;
    public Animator myAnimator;

    public Transform roleBody;
    public Transform wolfBody;

    public NormalSkill changeWolfSkill;

    public UiPlayerState playerStateEnum;

    public AnimatorStateInfo curAnimatorStateInfo;

    public float stayTm;
    /// <summary>
    /// Countdown to the next wolf change, restarted on enable and on each switch back.
    /// </summary>
    float curStayTm;

    /// <summary>
    /// Set before the clip plays so Update starts ChangeWolf only once per cycle.
    /// </summary>
    public bool isWolfNow = false;

    void OnEnable()
    {
        curStayTm = stayTm;
        isWolfNow = false;
    }

    void Update()
    {
        if (!isWolfNow)
        {
            curStayTm -= Time.deltaTime;
            if (curStayTm <= 0f)
            {
                isWolfNow = true;
                SetAnimParam(UiPlayerState.ChangeWolf);
            }
        }
    }

    /// <summary>
    /// Only ChangeWolf and Idle play a clip; any other value is just stored, and without an
    /// Animator nothing changes.
    /// </summary>
    public void SetAnimParam(UiPlayerState stateEnum)
    {
        if (myAnimator != null)
        {
            switch (stateEnum)
            {
                case UiPlayerState.ChangeWolf:
                    {
                        myAnimator.Play("ChangeWolf");
                        break;
                    }
                case UiPlayerState.Idle:
                    {
                        myAnimator.Play("Idle");
                        break;
                    }
            }
            playerStateEnum = stateEnum;
        }
    }

    public void SetChangeWolf(bool isToWolf)
    {
        roleBody.gameObject.SetActive(!isToWolf);
        wolfBody.gameObject.SetActive(isToWolf);
        if (!isToWolf)
        {
            curStayTm = stayTm;
            isWolfNow = false;
            myAnimator.Play("ComeIn");
        }
    }

    /// <summary>
    /// While the state is None it is left as it is.
    /// </summary>
    public void SetIdle()
    {
        if (playerStateEnum != UiPlayerState.None)
        {
            SetAnimParam(UiPlayerState.Idle);
        }
    }

    void OnDisable()
    {
        SelectGroundCamera.Instance.myTF.localPosition = Vector3.zero;
        SelectGroundCamera.Instance.myTF.eulerAngles = Vector3.zero;
        // Switching back here also resets the timer and plays ComeIn, so the next enable starts
        // from the normal body.
        SetChangeWolf(false);
    }
}
