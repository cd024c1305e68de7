/*
 * Switch that reacts when the player touches its trigger and drives the object in OrganTf
 * according to organType: a door, a damage zone's visibility or a moving platform. OnOrganTriggle
 * records this switch on Player.Instance and picks a handler. Each handler either asks the game
 * panel to run a callback that calls Player.SetOpenDoor, or, with isNotDoAnima, calls
 * SetOrganActive directly. SetOrganActive can show a camera view and freeze the player, then after
 * a delay applies the change to OrganTf's component. Update unfreezes the player once that camera
 * object is turned off.
 */
using UnityEngine;

/// <summary>
/// 机关脚本
/// </summary>
public class Organ : MonoBehaviour
{
    public bool isHaveAnima;

    public Animator[] organAnimas;

    public OrganType organType;

    /// <summary>
    /// Target object whose OrganDoor, DamageOrgan or SetPlaneMove component is used, depending on
    /// organType; while it is null the switch does nothing.
    /// </summary>
    public Transform OrganTf;

    public bool isNeedCamera;

    [VisibilityWithBool("isNeedCamera", true)]
    public Transform CameraLookTF;

    /// <summary>
    /// Lets the switch act repeatedly; for doors it also pairs switches through isPositive.
    /// </summary>
    public bool isCanDouble;

    [VisibilityWithBool("isCanDouble", true)]
    public bool isPositive;

    /// <summary>
    /// For doors, true makes this switch open the door and false makes it close the door.
    /// </summary>
    [Tooltip("是否进门")]
    public bool IsActive;

    /// <summary>
    /// Passed unchanged to Player.SetOpenDoor in every handler.
    /// </summary>
    public int OpenType;

    /// <summary>
    /// When set, the panel callback is skipped and SetOrganActive runs directly, and the grounded
    /// check in OnOrganTriggle is bypassed.
    /// </summary>
    public bool isNotDoAnima = false;

    public AudioClip kaiGuanAudio;

    public bool isStartAnimaPlayAudio = false;

    /// <summary>
    /// 是否已经触发过
    /// </summary>
    bool isOnTriggle = false;

    /// <summary>
    /// 门是否已经开了
    /// </summary>
    bool isDoorOpen = false;

    /// <summary>
    /// 摄像机是否已经开启
    /// </summary>
    bool isCameraLookShow = false;

    /// <summary>
    /// 动画延时
    /// </summary>
    float delyTm = 0;

    
    /// <summary>
    /// 进入事件
    /// </summary>
    /// <param name="other">碰撞体</param>
    void OnTriggerEnter(Collider other)
    {
        OnOrganTriggle(other);
    }

    /// <summary>
    /// 离开事件
    /// </summary>
    /// <param name="other">碰撞体</param>
    void OnTriggerExit(Collider other)
    {
        // Clearing on exit lets the next visit fire the switch again, so each visit triggers it
        // once.
        isOnTriggle = false;
    }

    /// <summary>
    /// 碰撞事件
    /// </summary>
    /// <param name="other">碰撞体</param>
    void OnTriggerStay(Collider other)
    {
        // A player who enters in the air is not handled on entry; this retries every physics step
        // until the player is grounded, after which isOnTriggle blocks repeats for the rest of the
        // visit.
        if (!isOnTriggle)
        {
            OnOrganTriggle(other);
        }
    }

    /// <summary>
    /// 机关触发
    /// </summary>
    /// <param name="other">碰撞体</param>
    void OnOrganTriggle(Collider other)
    {
        if (OrganTf != null)
        {
            if (other.GetComponent<Player>() != null)
            {
                if (other.GetComponent<Player>().stateType == PlayerStateType.grounded || isNotDoAnima)
                {
                    isOnTriggle = true;

                    Player.Instance.organTf = this;

                    Player.Instance.isOnOrgan = true;

                    switch (organType)
                    {
                        case OrganType.SlidingDoor: SetDoorActive(); break;

                        case OrganType.IceOrgan: SetChangeOrganState(); break;

                        case OrganType.LaserOrgan: SetChangeOrganState(); break;

                        case OrganType.MoveOrgan: SetPlaneMove(); break;
                            
                        case OrganType.WinDoor: SetInDoor(); break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 门是否可以开启
    /// </summary>
    void SetDoorActive()
    {
        // A single switch acts only while the door's shared IsPosition flag is true. With IsActive
        // it opens the door once, latched by isDoorOpen; without IsActive it closes an open door
        // and clears IsPosition.
        if (!isCanDouble)
        {
            if (OrganTf.GetComponent<OrganDoor>().IsPosition)
            {
                if (IsActive)
                {
                    if (!isDoorOpen)
                    {
                        if (!isNotDoAnima)
                        {
                            UIManager.mInstance.panelGame.SetOrganActive(() =>
                            {
                                Player.Instance.SetOpenDoor(OpenType, true);

                                isDoorOpen = true;
                            });
                        }
                        else
                        {
                            isDoorOpen = true;

                            SetOrganActive();
                        }
                    }
                }
                else if (isDoorOpen)
                {
                    OrganTf.GetComponent<OrganDoor>().SetDoorMove(false);

                    OrganTf.GetComponent<OrganDoor>().IsPosition = false;

                    isDoorOpen = false;
                }
            }
        }
        else
        {
            // Paired switches share one door: a positive one acts while IsPosition is true and a
            // negative one while it is false, and each close flips IsPosition. Example: the
            // positive switch closes and sets IsPosition false, so only the negative switch
            // responds until it closes and sets it back to true.
            if (OrganTf.GetComponent<OrganDoor>().IsPosition)
            {
                if (isPositive)
                {
                    if (IsActive)
                    {
                        if (!isDoorOpen)
                        {
                            if (!isNotDoAnima)
                            {
                                UIManager.mInstance.panelGame.SetOrganActive(() =>
                                {
                                    Player.Instance.SetOpenDoor(OpenType, true);

                                    isDoorOpen = true;
                                });
                            }
                            else
                            {
                                SetOrganActive();

                                isDoorOpen = true;
                            }
                        }
                    }
                    else if (isDoorOpen)
                    {
                        OrganTf.GetComponent<OrganDoor>().SetDoorMove(false);

                        OrganTf.GetComponent<OrganDoor>().IsPosition = false;

                        isDoorOpen = false;
                    }
                }
            }
            else
            {
                if (!isPositive)
                {
                    if (IsActive)
                    {
                        if (!isDoorOpen)
                        {
                            if (!isNotDoAnima)
                            {
                                UIManager.mInstance.panelGame.SetOrganActive(() =>
                                {
                                    Player.Instance.SetOpenDoor(OpenType, true);

                                    isDoorOpen = true;
                                });
                            }
                            else
                            {
                                SetOrganActive();

                                isDoorOpen = true;
                            }
                        }
                    }
                    else if (isDoorOpen)
                    {
                        OrganTf.GetComponent<OrganDoor>().SetDoorMove(false);

                        // Restores IsPosition to true, handing control back to the positive
                        // switch.
                        OrganTf.GetComponent<OrganDoor>().IsPosition = true;

                        isDoorOpen = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 是否可以改变激光状态
    /// </summary>
    void SetChangeOrganState()
    {
        // A two-way switch toggles the zone on every trigger, while a one-way switch acts once,
        // latched by isDoorOpen. The flag passed to SetOpenDoor is the zone state it is about to
        // become.
        if (isCanDouble)
        {
            if (!isNotDoAnima)
            {
                UIManager.mInstance.panelGame.SetOrganActive(() =>
                {
                    Player.Instance.SetOpenDoor(OpenType, !OrganTf.GetComponent<DamageOrgan>().isZoneShow);
                });
            }
            else
            {
                SetOrganActive();
            }
        }
        else
        {
            if (!isDoorOpen)
            {
                if (!isNotDoAnima)
                {
                    UIManager.mInstance.panelGame.SetOrganActive(() =>
                    {
                        isDoorOpen = true;

                        Player.Instance.SetOpenDoor(OpenType, !OrganTf.GetComponent<DamageOrgan>().isZoneShow);
                    });
                }
                else
                {
                    isDoorOpen = true;

                    SetOrganActive();
                }
            }
        }
    }

    /// <summary>
    /// 设置移动平台
    /// </summary>
    void SetPlaneMove()
    {
        if (isCanDouble)
        {
            if (!isNotDoAnima)
            {
                UIManager.mInstance.panelGame.SetOrganActive(() =>
               {
                   Player.Instance.SetOpenDoor(OpenType, true);
               });
            }
            else
            {
                SetOrganActive();
            }
        }
        else
        {
            if (!isDoorOpen)
            {
                // Set before the panel request, so further triggers while that request is pending
                // do not send another one; the assignment inside the callback repeats the same
                // value.
                isDoorOpen = true;

                if (!isNotDoAnima)
                {
                    UIManager.mInstance.panelGame.SetOrganActive(() =>
                    {
                        Player.Instance.SetOpenDoor(OpenType, true);

                        isDoorOpen = true;
                    });
                }
                else
                {
                    SetOrganActive();

                    isDoorOpen = true;
                }
            }
        }
    }

    void SetInDoor()
    {
    }

    /// <summary>
    /// 机关开始动作    
    /// </summary>
    public void SetOrganActive()
    {
        // With a camera view, the player is frozen and isOnOrgan stays set until Update sees
        // CameraLookTF turned off; without one, the player is released immediately.
        if (isNeedCamera)
        {
            CameraLookTF.gameObject.SetActive(true);

            isCameraLookShow = true;

            Player.Instance.SetMove(false);
        }
        else
        {
            Player.Instance.isOnOrgan = false;
        }

        // The change is applied one second after the camera view is activated, or with no added
        // delay when there is no view.
        delyTm = isNeedCamera ? 1 : 0;

        Tool.SetCoroutine(this, () =>
        {
            switch (organType)
            {
                // This only opens the door; SetDoorActive closes it directly through
                // SetDoorMove(false).
                case OrganType.SlidingDoor: OrganTf.GetComponent<OrganDoor>().SetDoorMove(true); break;

                case OrganType.IceOrgan:
                    // Ice and laser both invert the DamageOrgan zone visibility, so each call
                    // toggles it.
                    OrganTf.GetComponent<DamageOrgan>().SetZoneShow(!OrganTf.GetComponent<DamageOrgan>().isZoneShow);

                    break;

                case OrganType.LaserOrgan:
                    OrganTf.GetComponent<DamageOrgan>().SetZoneShow(!OrganTf.GetComponent<DamageOrgan>().isZoneShow);

                    break;

                case OrganType.MoveOrgan:
                    // Starts the platforms through the SetPlaneMove component on OrganTf.
                    OrganTf.GetComponent<SetPlaneMove>().SetMove();

                    break;
            }
        }, delyTm);
    }

    void Update()
    {
        // Turning CameraLookTF off ends the camera view. This detects it, restores player movement
        // and clears isOnOrgan, then resets isCameraLookShow so it runs only once per view.
        if (isCameraLookShow && isNeedCamera && !CameraLookTF.gameObject.activeSelf)
        {
            Player.Instance.SetMove(true);

            Player.Instance.isOnOrgan = false;

            isCameraLookShow = false;
        }
    }
}
