/*
 * Runs the draw panel with normal and lucky draw buttons and a reward view. Every button is routed
 * through one handler that compares the clicked object. Each draw button only opens the reward
 * view, and isOnce records which one was used last so the again button can repeat it after
 * replaying the effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelDraw : MonoBehaviour
{
    public Transform tfDraw;
    public Transform tfReward;
    public Button btnDrawNormal;
    public Button btnDrawLucky;
    public Button btnClose;
    public Image[] imgItem;

    public Button btnAgain;
    public Button btnExit;
    public GameObject effectDraw;

    /// <summary>
    /// True after a normal draw, false after a lucky one or when the panel starts; read only by
    /// OnClickAgain.
    /// </summary>
    bool isOnce = false;
    
    void Start()
    {
        isOnce = false;
        EventTriggerListener.Get(btnDrawNormal.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnDrawLucky.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnClose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        EventTriggerListener.Get(btnAgain.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnExit.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnDrawNormal.gameObject)
        {
            OnClickDrawNormal();
        }
        else if (go == btnDrawLucky.gameObject)
        {
            OnClickDrawLucky();
        }
        else if (go == btnClose.gameObject)
        {
            OnClickClose();
        }
        else if (go == btnAgain.gameObject)
        {
            OnClickAgain();
        }
        else if (go == btnExit.gameObject)
        {
            OnClickExit();
        }
    }




    public void OnClickDrawNormal()
    {
        isOnce = true;
        tfReward.gameObject.SetActive(true);
    }

    public void OnClickDrawLucky()
    {
        isOnce = false;
        tfReward.gameObject.SetActive(true);
    }

    public void OnClickClose()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        UIManager.Instance.CloseUI(EnumUIType.PanelDraw);
    }

    public void OnClickAgain()
    {
        // Turning the effect off and then on re-enables it, so it replays on each repeat.
        effectDraw.SetActive(false);
        effectDraw.SetActive(true);

        if (isOnce)
        {
            OnClickDrawNormal();
        }
        else
        {
            OnClickDrawLucky();
        }
    }


    public void OnClickExit()
    {
        // Hides only the reward view; the panel itself stays open until the close button is used.
        tfReward.gameObject.SetActive(false);
    }

}
