/*
 * Tabbed shop panel: each menu button is wired with its own index, choosing a tab shows that tab's
 * highlight and goods and resets both grids, and closing redraws any open PanelSelectAoteman,
 * PanelWeapon or PanelSkill.
 */
using UnityEngine;
using UnityEngine.UI;
using HT;

public class PanelShop : MonoBehaviour {
    /// <summary>
    /// 菜单按钮
    /// </summary>
    public Button[] btnMenu;

    /// <summary>
    /// 菜单按钮选中状况
    /// </summary>
    public GameObject[] menuSelect;
    /// <summary>
    /// Parallel to menuSelect; UpdateDisplay indexes both with the same i, so it needs at least as
    /// many entries.
    /// </summary>
    public GameObject[] SellKind;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Button btnClose;

    /// <summary>
    /// 当前商品菜单
    /// </summary>
    public int currentIndex;



    public RectTransform[] rectGrid;


    // Use this for initialization
    void Start() {
        for (int i = 0; i < btnMenu.Length; i++) {
            // The index i is passed as the event argument and read back as _params[0] in
            // OnButtonClick.
            EventTriggerListener.Get(btnMenu[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, this.OnButtonClick, i);
        }

        EventTriggerListener.Get(btnClose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, this.OnButtonClick);
    }

    /// <summary>
    /// Stops any speech audio and pushes a back action that closes the shop; OnDisable pops it.
    /// </summary>
    void OnEnable() {
        SoundManager.self.SetStopSpeakAC();
        Singleton<UIManager>.mInstance.PanelAction.Add(() => {
            OnClickClose();
        });
    }

    private void OnButtonClick(GameObject go, object _args, params object[] _params) {
        // The close button is registered with no index, so it is handled before _params[0] is
        // read.
        if (go == btnClose.gameObject) {
            OnClickClose();

            return;
        }

        int index = (int)_params[0];
        if (go == btnMenu[index].gameObject) {
            OnClickMenu(index);
        }
    }
    public void OnClickMenu(int index) {
        currentIndex = index;

        UpdateDisplay();
    }

    public void OnClickClose() {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelShop);

        // Each panel is redrawn only if UIManager still returns its object.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectAoteman) != null) {
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectAoteman).GetComponent<PanelSelectAoteman>().UpdateDisplay();
        }
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelWeapon) != null) {
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelWeapon).GetComponent<PanelWeapon>().UpdateDisplay();
        }
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSkill) != null) {

            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSkill).GetComponent<PanelSkill>().UpdateShow();
        }


    }

    /// <summary>
    /// 更新界面数据
    /// </summary>
    public void UpdateDisplay() {
        for (int i = 0; i < menuSelect.Length; i++) {
            menuSelect[i].SetActive(i == currentIndex);
            SellKind[i].SetActive(i == currentIndex);
        }

        //转动面板
        Tool.SetLocalPositionX(rectGrid[0], 0);
        Tool.SetLocalPositionX(rectGrid[1], 0);
        rectGrid[0].sizeDelta = new Vector2(666, 300);
        rectGrid[1].sizeDelta = new Vector2(666, 300);
    }



    void OnDisable() {
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1) {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }
}
