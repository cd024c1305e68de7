/*
 * Gift purchase dialog. Init shows the single title image for pageKind and stores the confirm and
 * cancel callbacks. The buy and cancel buttons each run their callback, play a sound and close the
 * panel. Enabling adds a back action that cancels, and disabling removes the newest back action.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelNewSecondGiftPanel : MonoBehaviour {

    public GameObject[] titleIma;
    public Button btnBuy;
    public Button btnCancel;
    System.Action sureAction, cancelAction;
    private int pageKind;

    void Start()
    {
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnCancel.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    public void Init(int pageKind, System.Action action, System.Action ceaction)
    {
        this.pageKind = pageKind;
        this.sureAction = action;
        this.cancelAction = ceaction;
        for (int i = 0; i < titleIma.Length; i++)
        {
            titleIma[i].SetActive(false);
        }
        // pageKind must index titleIma; every other title is hidden first.
        titleIma[pageKind].SetActive(true);
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnBuy.gameObject)
        {
            OnClickBuy();
        }
        else if (go == btnCancel.gameObject)
        {
            OnClickBack();
        }
    }

    void OnClickBuy()
    {
        if (sureAction != null)
        {
            // The confirm callback runs first, and the panel closes after it returns.
            sureAction();
        }
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelNewSecondGiftPanel);
    }

    void OnClickBack()
    {
        if (cancelAction != null)
        {
            cancelAction();
        }
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelNewSecondGiftPanel);
    }

    void OnEnable()
    {
        // A back press goes through OnClickBack, so cancelAction also runs when the dialog is
        // dismissed that way.
        Singleton<UIManager>.mInstance.PanelAction.Add(() =>
        {
            OnClickBack();
        });
    }
    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }
}
