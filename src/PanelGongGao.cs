/*
 * Closes this notice panel either from its close button or from the shared back action it
 * registers in UIManager's PanelAction list while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGongGao : MonoBehaviour
{
    public Button btnClose;

    void Start()
    {
        EventTriggerListener.Get(btnClose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // The handler is registered through EventTriggerListener, so it checks the sender before
        // acting.
        if (go == btnClose.gameObject)
        {
            OnClickBack();
        }
    }

    void OnEnable()
    {
        UIManager.mInstance.PanelAction.Add(delegate { OnClickBack(); });
    }

    void OnDisable()
    {
        if (UIManager.mInstance.PanelAction.Count >= 1)
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
        }
    }

    void OnClickBack()
    {
        UIManager.mInstance.CloseUI(EnumUIType.PanelGongGao);
    }
}
