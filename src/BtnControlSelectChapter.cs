/*
 * Forwards clicks on the chapter selection screen to PanelSelectChapter, and starts the
 * star-selection tutorial when the saved chapter index is negative. OnEnable binds every button to
 * OnButtonClick and passes each chapter and difficulty button its array index as an extra
 * parameter; the handler reads that index back and hands it to the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlSelectChapter : MonoBehaviour {

    public PanelSelectChapter panelSelectChapter;

    public Button btnStart;
    public Button btnBefore;
    public Button btnNext;
    public Button btnBack;
    public Button[] btnChapter;
    public Button[] btnChapterDiff;
    
    public TeachStep selectStar;

    void OnEnable() {
        EventTriggerListener.Get(btnStart.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBefore.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        // The loop index travels with the click, so btnChapter[2] leads to OnClickChapter(2).
        // Chapter and difficulty buttons share the same index range.
        for (int i = 0; i < btnChapter.Length; ++i) {
            EventTriggerListener.Get(btnChapter[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        }

        for (int j = 0; j < btnChapterDiff.Length; ++j) {
            EventTriggerListener.Get(btnChapterDiff[j].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, j);
        }
    }

    void Start() {
        if (DataManager.Instance.savePassChapterI < 0) {
            DataManager.Instance.SetStartTeach(selectStar);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params) {
        // Start, previous, next and back are bound without an index, so _params is empty and _id
        // stays 0. They match before the indexed checks, so those checks only decide between array
        // buttons.
        int _id = (_params.Length == 0) ? 0 : (int)_params[0];

        if (go == btnStart.gameObject) {
            panelSelectChapter.OnClickStart();
        } else if (go == btnBefore.gameObject) {
            panelSelectChapter.OnClickBefore();
        } else if (go == btnNext.gameObject) {
            panelSelectChapter.OnClickNext();
        } else if (go == btnBack.gameObject) {
            panelSelectChapter.OnClickBack();
        } else if (go == btnChapter[_id].gameObject) {
            panelSelectChapter.OnClickChapter(_id);
        } else if (go == btnChapterDiff[_id].gameObject) {
            panelSelectChapter.OnClickChapterDiff(_id);
        }
    }

}
