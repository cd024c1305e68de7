/*
 * Singleton that adjusts the UI whenever a panel opens, through HideButton(uiType). It remembers
 * the last main page in curUIType and shows the SelectManager preview only for PanelSelectAoteman.
 * It opens the Top bar with a page name for the role, chapter, weapon, skill and holy panels,
 * keeps it for popups and shop-type panels, and closes it for any other panel. Then it calls
 * AllPressUp if the game panel is open and hides some buttons on the panel just opened.
 */
using UnityEngine;

public class Version : Singleton<Version>
{
    public EnumUIType curUIType;
    /// <summary>
    /// Page name handed to TopCompent.nowType when the bar opens.
    /// </summary>
    private string uiName;

    private void OpenTop()
    {
        // No Top bar is opened while the game panel exists.
        if (Singleton<UIManager>.instance.GetUIObject(EnumUIType.GamePanel) == null)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.Top);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top).GetComponent<TopCompent>().nowType = uiName;
        }
    }

    /// <summary>
    /// 隐藏btn功能
    /// </summary>
    public void HideButton(EnumUIType uiType)
    {
        // Only these main pages update curUIType; other panels keep the previous value, so
        // SelectManager below follows the page underneath them.
        switch (uiType)
        {
            case EnumUIType.PanelMain:
            case EnumUIType.PanelSelectAoteman:
            case EnumUIType.PanelSelectChapter:
            case EnumUIType.GamePanel:
            case EnumUIType.PanelSevenLogin:
                {
                    curUIType = uiType;
                    break;
                }
        }
        
        if (curUIType == EnumUIType.PanelSelectAoteman)
        {
            SelectManager.self.gameObject.SetActive(true);
        }
        else
        {
            // SelectManager.self may be missing here, so it is checked before use.
            if(SelectManager.self)
            {
                SelectManager.self.gameObject.SetActive(false);
            }
            
        }

        switch (uiType)
        {
            case EnumUIType.PanelSelectAoteman:
                {
                    uiName = "角色界面";
                    OpenTop();
                    break;
                }
            case EnumUIType.PanelSelectChapter:
                {
                    uiName = "选关界面";
                    OpenTop();
                    break;
                }
            case EnumUIType.PanelWeapon:
                {
                    uiName = "武器界面";
                    OpenTop();
                    break;
                }
            case EnumUIType.PanelSkill:
                {
                    uiName = "技能界面";
                    OpenTop();
                    break;
                }
            case EnumUIType.PanelHoly:
                {
                    uiName = "圣器界面";
                    OpenTop();
                    break;
                }
            // These panels leave the Top bar as it is.
            case EnumUIType.PanelShop:
            case EnumUIType.PanelDraw:
            case EnumUIType.PanelVip:
            case EnumUIType.PanelIsBuy:
            case EnumUIType.PanelAotemanUpdate2:
            case EnumUIType.Top:
            case EnumUIType.PanelTanChu:
            case EnumUIType.PanelTutorial:
            case EnumUIType.PanelGetNew:
            case EnumUIType.PanelGongGao:
                {
                    break;
                }
            default :
                {
                    if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top))
                    {
                        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.Top);
                    }
                    break;
                }
        }
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) != null)
        {
            // Called whenever the game panel exists, whatever panel was just opened.
            Singleton<UIManager>.mInstance.panelGame.AllPressUp();
        }
        // The panel must already be open: for PanelSelectAoteman and GamePanel the lookups below
        // use uiObject directly.
        var uiObject = Singleton<UIManager>.mInstance.GetUIObject(uiType);
        switch (uiType)
        {
            case EnumUIType.PanelMain:
                {
                    var btnControlMain = Singleton<UIManager>.mInstance.GetUIObject(uiType).GetComponent<BtnControlMain>();
                    break;
                }
            case EnumUIType.PanelSelectAoteman:
                {
                    // Hides the draw, vip, before, next and left-down controls of the role panel.
                    var btnControlSelectAoteman = uiObject.GetComponent<BtnControlSelectAoteman>();
                    btnControlSelectAoteman.btnDraw.gameObject.SetActive(false);
                    btnControlSelectAoteman.btnVip.gameObject.SetActive(false);
                    btnControlSelectAoteman.btnBefore.gameObject.SetActive(false);
                    btnControlSelectAoteman.btnBefore2.gameObject.SetActive(false);
                    btnControlSelectAoteman.btnNext.gameObject.SetActive(false);
                    btnControlSelectAoteman.btnNext2.gameObject.SetActive(false);
                    btnControlSelectAoteman.goLeftDown.SetActive(false);
                    break;
                }
            case EnumUIType.GamePanel:
                {
                    var btnControlGame = uiObject.GetComponent<BtnControlGame>();
                    btnControlGame.btnAutomatic.gameObject.SetActive(false);
                    break;
                }
        }
    }
}
