/*
 * Lets the player choose between the forward and cross control layouts. Both toggles and both
 * buttons feed one handler that dispatches on the clicked object. Confirming writes the choice to
 * DataManager.controlKind (1 forward, 2 cross), shows the matching control pad, saves and closes,
 * and closing starts the matching tutorial while no chapter has been passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelChangeMode : MonoBehaviour
{
    public Toggle togForward;
    public Toggle togCross;
    public Button btnSure;
    public Button btnExit;
    
	void Start ()
    {
        EventTriggerListener.Get(togForward.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(togCross.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnSure.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnExit.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        // A stored kind of 2 selects cross; any other value, including 0, selects forward.
        if (DataManager.Instance.controlKind==2)
        {
            togCross.isOn = true;
        }
        else
        {
            togForward.isOn = true;
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == togForward.gameObject)
        {
            OnClickForward();
        }
        else if (go == togCross.gameObject)
        {
            OnClickCross();
        }
        else if (go == btnSure.gameObject)
        {
            OnClickSure();
        }
        else if (go == btnExit.gameObject)
        {
            OnClickExit();
        }
    }


    public void OnClickForward()
    {
        togForward.isOn = true;
    }

    public void OnClickCross()
    {
        togCross.isOn = true;
    }

    public void OnClickSure()
    {
        // Checked in order, forward first; if neither toggle is on, the kind and pads stay as they
        // were but the data is still saved and the panel closed.
        if (togForward.isOn)
        {
            UIManager.Instance.panelGame.controlPad[0].SetActive(true);
            UIManager.Instance.panelGame.controlPad[1].SetActive(false);
            DataManager.Instance.controlKind = 1;
        }
        else if(togCross.isOn)
        {
            UIManager.Instance.panelGame.controlPad[0].SetActive(false);
            UIManager.Instance.panelGame.controlPad[1].SetActive(true);
            DataManager.Instance.controlKind = 2;
        }
        DataManager.Instance.SetSaveData();
        OnClickExit();

    }

    public void OnClickExit()
    {
        UIManager.Instance.CloseUI(EnumUIType.PanelChangeMode);

        // The tutorial runs only while savePassChapterI is 0 or less; kinds 0 and 1 get the
        // forward tutorial, kind 2 the cross one, and nothing runs if the game panel is not found.
        if (DataManager.Instance.savePassChapterI <= 0)
        {
            //教学
            GameObject tmpObj = UIManager.Instance.GetUIObject(EnumUIType.GamePanel);
            if (tmpObj != null)
            {
                GamePanel tmpGamePanel = tmpObj.GetComponent<GamePanel>();
                if (DataManager.Instance.controlKind == 0 || DataManager.Instance.controlKind ==1)
                {
                    DataManager.Instance.SetStartTeach(tmpGamePanel.tutorialForward);
                }
                else if(DataManager.Instance.controlKind == 2)
                {
                    DataManager.Instance.SetStartTeach(tmpGamePanel.tutorialCorss);
                }
            }
        }
    }
}
