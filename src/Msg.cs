/*
 * Pop-up panel that shows a text and a close control. SetUI supplies the text and a callback, and
 * clicking close runs that callback before asking UIManager to close the Msg panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Msg : BaseUI
{
    private Transform close;
    private Text textName;
    private System.Action action;

    protected override void OnAwake()
    {
        base.OnAwake();
        close = transform.Find("bg/Close");
        textName = transform.Find("bg/Text").GetComponent<Text>();
        animationStyle = EnumUIShowAnimStyle.CenterScaleBigNormal;

        //添加事件回调
        EventTriggerListener.Get(close.gameObject).SetEventHandle(EnumTouchEventType.OnClick, Close);
    }

    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
        // uiParams must hold the text at index 0 and an Action at index 1, as TestUI.ClickItem
        // passes them; the as cast yields null for any other type.
        textName.text = uiParams[0].ToString();
        action = uiParams[1] as System.Action;
    }

    public override EnumUIType GetUIType() => EnumUIType.Msg; 

    void Close(GameObject _listener, object _args, params object[] _params)
    {
        // The callback runs before the panel closes, so it must be non-null here.
        action();
        UIManager.mInstance.CloseUI(this.GetUIType());
    }
}
