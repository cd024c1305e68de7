/*
 * Routes clicks from the hero selection and upgrade screen buttons to the selection panel or the
 * upgrade panel, and starts a tutorial hint when the scene begins. OnEnable binds every button to
 * the single handler OnButtonClick. That handler identifies the sender by comparing GameObjects in
 * a fixed order and calls the matching panel method. Start reads the saved chapter progress and
 * the current player's level from DataManager to choose between a finger hint on the start button
 * and the upgrade tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选择界面 ui
/// </summary>
public class BtnControlSelectAoteman : MonoBehaviour {
    public PanelSelectAoteman panelSelectAoteman;
    public PanelAotemanUpdate panelAotemanUpdate;

    public Button btnStart;
    public Button btnBefore;
    public Button btnNext;
    public Button btnBack;
    public Button btnLevelUp;
    public Button btnIsMax;
    public Button btnWeapon;
    public Button btnDraw;
    public Button btnVip;
    public Button btnSkill;
    public Button btnBefore2;
    public Button btnNext2;
    public Button btnLevelUp2;
    public Button btnWeaponHoly;
    public Button btnUpdateSkill;
    public Button btnUpdateWeapon;
    public GameObject goLeftDown;
    public Button btnAppointVideo;

    public TeachStep startGameCG;
    public TeachStep startGameNormal;
    public TeachStep upgrade0;
        
    /// <summary>
    /// Runs on every enable, so each of the 17 button fields is bound again whenever this object is
    /// activated; goLeftDown is not a button and gets no handler.
    /// </summary>
    void OnEnable() {
        EventTriggerListener.Get(btnStart.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBefore.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        EventTriggerListener.Get(btnLevelUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnIsMax.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnWeapon.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnDraw.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnVip.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnSkill.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        EventTriggerListener.Get(btnBefore2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUp2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnWeaponHoly.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnUpdateSkill.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnUpdateWeapon.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        EventTriggerListener.Get(btnAppointVideo.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void Start() {
        // A savePassChapterI below zero shows the start button's finger tip. At exactly 0, the
        // upgrade tutorial starts only if the current player's level is below 3 and isTeachLevelUp
        // is false. Example: index 0, level 2, flag false starts upgrade0, while level 3 starts
        // nothing.
        if (DataManager.Instance.savePassChapterI < 0) {
            DataManager.Instance.ShowFinger(panelSelectAoteman.tipInfoStart);
        } else if (DataManager.Instance.savePassChapterI == 0 && (int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < 3 && !DataManager.Instance.isTeachLevelUp) {
            DataManager.Instance.SetStartTeach(upgrade0);
        }
    }

    /// <summary>
    /// Tests the sender against each button in order and acts on the first match only, so the
    /// position of each check decides which rules apply to that button.
    /// </summary>
    void OnButtonClick(GameObject go, object _args, params object[] _params) {
        if (go == btnStart.gameObject) {
            panelSelectAoteman.OnClickStart();
        } else if (go == btnBefore.gameObject) {
            panelSelectAoteman.OnClickBefore();
        } else if (go == btnNext.gameObject) {
            panelSelectAoteman.OnClickNext();
        } else if (GameManager.Instance.AnimaPlayStopBtn) {
            return;
        } else if (go == btnBack.gameObject) {
            panelSelectAoteman.OnClickBack();
        } else if (go == btnLevelUp.gameObject) {
            panelSelectAoteman.OnClickLevelUp();
        } else if (go == btnIsMax.gameObject) {
            panelSelectAoteman.OnClickLevelUp();
        } else if (go == btnWeapon.gameObject) {
            panelSelectAoteman.OnClickWeapon();
        } else if (go == btnDraw.gameObject) {
            panelSelectAoteman.OnclickDraw();
        } else if (go == btnVip.gameObject) {

        } else if (go == btnSkill.gameObject) {
            panelSelectAoteman.OnclickSkill();
        }else if (go == btnLevelUp2.gameObject) {
            panelAotemanUpdate.OnClickLevelUp();
        }else if (go == btnBefore2.gameObject) {
            panelSelectAoteman.OnClickBefore();
        }
        else if (go == btnNext2.gameObject) {
            panelSelectAoteman.OnClickNext();
        }
        else if (go == btnWeaponHoly.gameObject) {
            panelSelectAoteman.OnClickWeaponHoly();
        }
        else if (go == btnUpdateWeapon.gameObject) {//武器升级
            panelSelectAoteman.OnClickWeapon();
        }
        else if (go == btnUpdateSkill.gameObject) {//技能升级
            panelSelectAoteman.OnclickSkill();
        }
        else if (go == btnAppointVideo.gameObject) {//当前选中助手视频介绍
            panelSelectAoteman.onClickAppoint();
        }
    }
}
