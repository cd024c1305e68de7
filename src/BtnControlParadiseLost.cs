/*
 * Routes clicks on this panel's start, before, next and back buttons and its pet-card buttons to
 * panelParadiseLost. All buttons share one handler. Each card is registered with its array index
 * as an extra parameter, so the handler can tell which card was pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlParadiseLost : MonoBehaviour
{
    public PanelParadiseLost panelParadiseLost;

    public Button btnStart;

    public Button btnBefore;
    public Button btnNext;
    public Button btnBack;

    public Button[] btnPetCard;

    void Start ()
    {
        EventTriggerListener.Get(btnStart.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        EventTriggerListener.Get(btnBefore.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        for(int i = 0; i < btnPetCard.Length; i++)
        {
            // Passing i makes it arrive as _params[0] in OnButtonClick. For example, clicking card
            // 2 calls OnClickCard(2).
            EventTriggerListener.Get(btnPetCard[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        }
    }
    
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // The fixed buttons are registered without an extra parameter, so their _params is empty
        // and objectValue stays 0.
        int objectValue = 0;
        if(_params.Length != 0)
            objectValue = (int)_params[0];

        if (go == btnStart.gameObject) {
            panelParadiseLost.OnClickStart();
        }else if(go == btnBefore.gameObject) {
            panelParadiseLost.OnClickBefore();
        }
        else if(go == btnNext.gameObject) {
            panelParadiseLost.OnClickNext();
        }
        else if(go == btnBack.gameObject) {
            panelParadiseLost.OnClickBack();
        }
        else if(go == btnPetCard[objectValue].gameObject) {
            panelParadiseLost.OnClickCard(objectValue);
        }
    }
}
