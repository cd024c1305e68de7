/*
 * Connects the battle HUD buttons to one handler, OnButtonClick, which finds the pressed button by
 * comparing GameObject references and forwards the press to the matching GamePanel method. Start
 * registers every handler and hides some buttons according to progress data in DataManager.
 * Holding the attack button is handled separately through OnClickButtonEnter, Update and
 * OnClickButtonUp, which share the press flag and press time. btnEnlarge holds buttons that can be
 * scaled up one at a time and reset together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;
using CodeStage.AntiCheat.ObscuredTypes;

public class BtnControlGame : MonoBehaviour
{
    public GamePanel gamePanel;
    public Button btnAutomatic;//自动战斗
    public Button[] btnSkill;//技能
    public Button btnJump;
    public Button btnAttack;
    public Button btnKO;
    public Button btnPause;
    public Button btnPauseContinue;
    public Button btnPauseExit;
    public Button btnPauseClose;
    public Button btnExitGiveUp;
    public Button btnExitSure;
    public Button btnRevive;
    public Button btnQte;
    public Button[] btnSwitch;//切换
    public Button[] btnBuff;
    public Button btnSky;
    public Button btnUpgrade;
    public Button btnReviveVideo;

    void Start()
    {
        EventTriggerListener.Get(btnAutomatic.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnJump.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // The attack, sky and buff buttons are registered on OnDown, so they react as soon as they
        // are pressed; the others react on click.
        EventTriggerListener.Get(btnAttack.gameObject).SetEventHandle(EnumTouchEventType.OnDown, OnButtonClick);
        EventTriggerListener.Get(btnKO.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnPause.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnPauseExit.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnPauseClose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnExitGiveUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnExitSure.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnRevive.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnQte.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnSky.gameObject).SetEventHandle(EnumTouchEventType.OnDown, OnButtonClick);
        EventTriggerListener.Get(btnUpgrade.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnReviveVideo.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // Array buttons pass their array position as an extra parameter, which OnButtonClick reads
        // back from _params[0].
        for (int i = 0; i < btnSkill.Length; i++)
        {
            EventTriggerListener.Get(btnSkill[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        }
        for (int i = 0; i < btnBuff.Length; i++)
        {
            EventTriggerListener.Get(btnBuff[i].gameObject).SetEventHandle(EnumTouchEventType.OnDown, OnButtonClick, i);
        }
        for (int i = 0; i < btnSwitch.Length; i++)
        {
            EventTriggerListener.Get(btnSwitch[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        }
        // Skill 0 stays hidden until savePassChapterI reaches 0 or more, and skill 1 stays hidden
        // while the current player's level is below 3.
        if (DataManager.Instance.savePassChapterI < 0)
        {
            btnSkill[0].gameObject.SetActive(false);
        }
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < 3)
        {
            btnSkill[1].gameObject.SetActive(false);
        }
        if (DataManager.Instance.selectChapterI < 0)//教学关卡
        {
            btnPause.gameObject.SetActive(false);
            // In this case the pause button and switch button 2 are hidden.
            btnSwitch[2].gameObject.SetActive(false);
        }
    }

    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Buttons registered without an extra parameter get index 0. The three array checks below
        // share this index, so skill button 1 is first compared with btnSwitch[1], then with
        // btnSkill[1].
        int index = _params.Length == 0 ? 0 : (int)_params[0];
        if (go == btnAutomatic.gameObject)
        {
            gamePanel.OnClickSwitchPad();
        }
        else if (go == btnJump.gameObject)
        {
            gamePanel.OnClickJump();
        }
        else if (go == btnKO.gameObject)
        {
            gamePanel.OnClickKO(true);
        }
        else if (go == btnPause.gameObject)
        {
            gamePanel.OnClickPause();
        }
        else if (go == btnSwitch[index].gameObject)
        {
            // Switch buttons are caught here and do nothing.
            return;
        }
        else if (go == btnSkill[index].gameObject)
        {
            gamePanel.OnClickSkill(index);
        }
        else if (go == btnBuff[index].gameObject)
        {
            gamePanel.OnClickBuff(index);
        }
        else if (go == btnPauseExit.gameObject)
        {
            gamePanel.OnClickPauseExit();
        }
        else if (go == btnPauseClose.gameObject)
        {
            gamePanel.OnClickPauseContinue();
        }
        else if (go == btnExitGiveUp.gameObject)
        {
            gamePanel.OnClickExitGiveUp();
        }
        else if (go == btnExitSure.gameObject)
        {
            gamePanel.OnClickExitSure();
        }
        else if (go == btnRevive.gameObject)
        {
            gamePanel.OnClickRevive();
        }
        else if (go == btnQte.gameObject)
        {
            gamePanel.SetQte();
        }
        else if (go == btnSky.gameObject)
        {
            // The sky button's event data arrives in _args and is cast to PointerEventData for
            // GamePanel.
            gamePanel.OnClickSky((PointerEventData)_args);
        }
        else if (go == btnUpgrade.gameObject)
        {
            gamePanel.OnClickUpgrade();
        }
        else if (go == btnReviveVideo.gameObject)
        {
            gamePanel.ReviveVideo();
        }
    }
    /// <summary>
    /// isEnterAttack is true from a press until its release. time holds the unscaled time of the
    /// last press, so the 0.2 s hold threshold still works while Time.timeScale is 0.
    /// </summary>
    private bool isEnterAttack;
    private float time;
    /// <summary>
    /// Starts an attack on press and records the press time for the hold logic. If the player is in
    /// the BeBitten state and isBeBite has not been set yet, the flag is set, the teaching step is
    /// ended and the data is saved. The same happens for the Bind state with isBeSwallow, so each
    /// flag is saved only the first time.
    /// </summary>
    public void OnClickButtonEnter()
    {
        isEnterAttack = true;
        if (Player.Instance)
        {
            Player.Instance.QuickClick();
        }
        time = Time.unscaledTime;
        Player.Instance.SetAttack();

        if ((bool)DataManager.Instance.isBeBite == false && Player.Instance.stateType == PlayerStateType.BeBitten)
        {
            DataManager.Instance.isBeBite = true;
            DataManager.Instance.SetEndTeach();
            DataManager.Instance.SetSaveData();
        }
        if ((bool)DataManager.Instance.isBeSwallow == false && Player.Instance.stateType == PlayerStateType.Bind)
        {
            DataManager.Instance.isBeSwallow = true;
            DataManager.Instance.SetEndTeach();
            DataManager.Instance.SetSaveData();
        }


    }
    /// <summary>
    /// Releasing clears willAttack only after a hold longer than 0.2 s, so a quick tap keeps its
    /// queued attack. For example, a press at 10.0 and release at 10.1 keeps it, while a release at
    /// 10.5 clears it.
    /// </summary>
    public void OnClickButtonUp()
    {
        isEnterAttack = false;
        if (Time.unscaledTime - time > 0.2f)
        {
            Player.Instance.willAttack = false;
        }
    }
    /// <summary>
    /// Once the attack button has been held for more than 0.2 s, SetAttack is called every frame
    /// until release, which turns a hold into continuous attacking.
    /// </summary>
    private void Update()
    {
        if (isEnterAttack && Time.unscaledTime - time > 0.2f && Player.Instance)
        {
            Player.Instance.SetAttack();
        }
    }

    public Button[] btnEnlarge;
    /// <summary>
    /// Scales one button to 1.2 on x and y. ReturnSizeAll sets every button in btnEnlarge back to
    /// 1.
    /// </summary>
    public void Enlarge(int i)
    {
        btnEnlarge[i].transform.localScale = new Vector3(1.2f, 1.2f, 1f);
    }
    public void ReturnSizeAll()
    {
        foreach (var v in btnEnlarge)
        {
            v.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
}
