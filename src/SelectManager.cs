/*
 * Character preview for the role selection screen, kept across scene loads and reached through the
 * static self. It owns a preview camera and spawns one UIRole per role prefab through ResourcePool
 * under allRole, only when that role is first needed, and shows only the one at
 * DataManager.Instance.curPlayerI. Awake must run before any other call because it sizes uiPlayers
 * to role.Length. Framing changes come from turning the models between yaw 150 and 180 and
 * tweening the camera with DOTween.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class SelectManager : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake; if several instances wake, the last one wins.
    /// </summary>
    public static SelectManager self;

    public Transform cameraTf;
    public Transform allRole;
    public GameObject[] role;
    [NonSerialized]
    public UIRole[] uiPlayers;
    [NonSerialized]
    public int nowPage = 0;

    void Awake()
    {
        self = this;
        cameraTf.gameObject.SetActive(false);

        uiPlayers = new UIRole[role.Length];

        // Keeps the spawned previews and self valid after scene changes.
        DontDestroyOnLoad(gameObject);
    }

    public void Close()
    {
        cameraTf.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only deactivates the previews, so ChangeRole later reactivates them instead of spawning
    /// again.
    /// </summary>
    public void CloseRole()
    {
        for (int i = 0 ; i < uiPlayers.Length ; i++)
        {
            if (uiPlayers[i] != null)
            {
                uiPlayers[i].gameObject.SetActive(false);
            }
        }
    }

    public void StartAoteman()
    {
        cameraTf.gameObject.SetActive(true);

        // false keeps the prefab rotation on a newly spawned preview; the loop below then turns
        // every spawned preview to yaw 180 anyway.
        ChangeRole(false);

        for (int i = 0; i < uiPlayers.Length; i++)
        {
            if (uiPlayers[i] != null)
            {
                uiPlayers[i].myAnimator.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
        }
    }

    /// <summary>
    /// 给相机赋值
    /// </summary>
    public void UpdateCamera(Vector3 move , bool isToUpdate)
    {
        // true turns every spawned preview to yaw 150, false back to 180; in both cases the camera
        // then tweens to move.
        if (isToUpdate)
        {
            for (int i = 0; i < uiPlayers.Length; i++)
            {
                if (uiPlayers[i] != null)
                {
                    uiPlayers[i].myAnimator.transform.localEulerAngles = new Vector3(0, 150, 0);
                }
            }
        }
        else
        {
            for (int i = 0; i < uiPlayers.Length; i++)
            {
                if (uiPlayers[i] != null)
                {
                    uiPlayers[i].myAnimator.transform.localEulerAngles = new Vector3(0, 180, 0);
                }
            }
        }
        MoveCamera(move);
    }

    public void MoveCamera(Vector3 move)
    {
        // Killing with complete set to true snaps the camera to the previous target first, so the
        // new 0.3 s move starts from there instead of two tweens fighting.
        cameraTf.DOKill(true);
        cameraTf.DOLocalMove(move, 0.3f);
    }


    /// <summary>
    /// 切换角色
    /// </summary>
    public void ChangeRole(bool isUpdataPanel)
    {
        // Shows the current role and hides the others; an empty slot is filled only when it is
        // current, e.g. curPlayerI 2 with slot 2 null spawns role[2] at allRole's origin, and
        // isUpdataPanel then turns just that new preview to 150.
        for (int i = 0; i < uiPlayers.Length; i++)
        {
            if (uiPlayers[i] != null)
            {
                if (i == DataManager.Instance.curPlayerI)
                {
                    uiPlayers[i].gameObject.SetActive(true);
                }
                else
                {
                    uiPlayers[i].gameObject.SetActive(false);
                }
            }
            else if (i == DataManager.Instance.curPlayerI)
            {
                uiPlayers[i] = ResourcePool.Instance.Spawn(role[i], Vector3.zero, Quaternion.identity).GetComponent<UIRole>();
                uiPlayers[i].transform.SetParent(allRole);
                uiPlayers[i].transform.localPosition = Vector3.zero;
                uiPlayers[i].gameObject.SetActive(true);

                if (isUpdataPanel)
                {
                    uiPlayers[i].myAnimator.transform.localEulerAngles = new Vector3(0, 150, 0);
                }
            }
        }
    }

    public void UpdateWeapon()
    {

    }

    /// <summary>
    /// isTrue hides the select panel's AnimatorHide object and the Top bar, false shows them; every
    /// lookup is null-checked so a closed panel is skipped.
    /// </summary>
    public void AnimatorBtnShow(bool isTrue)
    {
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectAoteman) != null)
        {
            if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectAoteman).GetComponent<PanelSelectAoteman>() != null)
            {
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectAoteman).GetComponent<PanelSelectAoteman>().AnimatorHide.gameObject.SetActive(!isTrue);
            }
        }
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top) != null)
        {
            if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top).GetComponent<TopCompent>() != null)
            {
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top).GetComponent<TopCompent>().gameObject.SetActive(!isTrue);
            }
        }
    }
}
