/*
 * Back screen for the seven-day login flow: its button and the pushed global back action both
 * close PanelSevenLogin and open the main panel. The static self is assigned in Start and is what
 * PanelSevenLogin calls when nothing is left to claim.
 */
using UnityEngine;
using UnityEngine.UI;
using HT;

public class PanelSevenDayBack : MonoBehaviour {

    public static PanelSevenDayBack self;

    /// <summary>
    /// 返回主界面按钮
    /// </summary>
    public Button btnBack;

    void Start() {
        self = this;
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, this.OnButtonClick);
    }
    void OnEnable() {
        Singleton<UIManager>.mInstance.PanelAction.Add(() => {
            OnClickBack();
        });
    }

    public void OnButtonClick(GameObject go, object _args, params object[] _params) {

        OnClickBack();
    }

    public void OnClickBack() {
        SoundManager.self.SetEffectAC(SoundManager.self.recieve);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSevenLogin);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelMain);

    }

    /// <summary>
    /// Pops the back action pushed in OnEnable.
    /// </summary>
    void OnDisable() {
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1) {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }
}
