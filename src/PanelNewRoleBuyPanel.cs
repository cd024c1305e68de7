/*
 * Confirmation dialog for buying one of five roles. Init chooses which title, role image and
 * description to show and stores the confirm and cancel callbacks. Each button runs its callback,
 * plays a sound and closes the panel. While enabled it adds a back action that behaves like
 * cancel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelNewRoleBuyPanel : MonoBehaviour {
    public GameObject[] titleImages;
    public GameObject[] roleImages;
    public Text textDescription;
    public Button btnBuy;
    public Button btnCancel;
    private int pageKind;
    System.Action sureAction, cancelAction;

    void Start () {
        // Both buttons share one handler, which tells them apart by the clicked GameObject.
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnCancel.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    public void Init(int pageKind, System.Action action, System.Action ceaction)
    {
        this.pageKind = pageKind;
        this.sureAction = action;
        this.cancelAction = ceaction;
        for (int i = 0; i < titleImages.Length; i++)
        {
            titleImages[i].SetActive(false);
        }
        // pageKind must be a valid index into both image arrays. All other images are hidden
        // first, so exactly one title and one role image show.
        titleImages[pageKind].SetActive(true);
        for (int i = 0; i < roleImages.Length; i++)
        {
            roleImages[i].SetActive(false);
        }
        roleImages[pageKind].SetActive(true);
        // Kinds 0 to 4 set a fixed description; any other value leaves the previous text in place.
        switch (pageKind)
        {
            case 0:
                textDescription.text = "花费十元购买艾克斯·超越";
                break;
            case 1:
                textDescription.text = "花费十四元购买欧布·闪电";
                break;
            case 2:
                textDescription.text = "花费十六元购买迪迦·闪耀";
                break;
            case 3:
                textDescription.text = "花费八元购买圣兽谢帕顿";
                break;
            case 4:
                textDescription.text = "花费十二元购买海帕杰顿";
                break;
        }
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
        // The callback runs before the sound and the close, so it runs while this panel is still
        // open.
        if (sureAction != null)
        {
            sureAction();
        }
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelNewRoleBuyPanel);
    }

    void OnClickBack()
    {
        if (cancelAction != null)
        {
            cancelAction();
        }
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelNewRoleBuyPanel);
    }

    void OnEnable()
    {
        // A back press goes through OnClickBack, so it runs cancelAction just as the cancel button
        // does.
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
