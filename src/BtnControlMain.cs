/*
 * Routes clicks from nine main-screen buttons to the matching methods on panelMain. Start
 * registers one shared OnButtonClick handler on each button's GameObject through
 * EventTriggerListener. When a click arrives, OnButtonClick compares the clicked object against
 * each button in turn and calls the panel method for the first match. Every button field and
 * panelMain must be assigned before Start runs, because Start reads each of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlMain : MonoBehaviour
{
    public PanelMain panelMain;

    public Button btnStart;

    public Button btnExit;

    public Button btnShowButton;

    public Button btnHiddenButton;

    public Button btnSetting;

    public Button btnService;

    public Button btnConvert;

    public Button btnEmail;

    public Button btnActivity;

    void Start ()
    {
        EventTriggerListener.Get(btnStart.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnExit.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnShowButton.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnHiddenButton.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnSetting.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnService.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnConvert.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnEmail.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnActivity.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    /// <summary>
    /// go is the clicked GameObject and is the only argument used to choose an action; _args and
    /// _params are ignored here.
    /// </summary>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnStart.gameObject) {
            panelMain.OnClickStart();
        }
        else if(go == btnExit.gameObject) {
            panelMain.OnClickExit();
        }
        else if(go == btnShowButton.gameObject) {
            // Both the show and hidden buttons call OnClickShowButton: btnShowButton passes false
            // and btnHiddenButton passes true, so one panel method handles both states.
            panelMain.OnClickShowButton(false);
        }
        else if(go == btnHiddenButton.gameObject) {
            panelMain.OnClickShowButton(true);
        }
        else if(go == btnSetting.gameObject) {
            panelMain.OnClickSetting();
        }
        else if(go == btnService.gameObject) {
            panelMain.OnClickService();
        }
        else if(go == btnConvert.gameObject) {
            panelMain.OnClickConvert();
        }
        else if(go == btnEmail.gameObject) {
            panelMain.OnClickEmail();
        }
        else if(go == btnActivity.gameObject) {
            panelMain.OnClickActivity();
        }
    }
}
