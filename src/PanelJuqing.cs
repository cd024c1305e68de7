/*
 * Plays a story dialogue for a chapter. Init asks StoryDialogMgr for the dialogue at a chapter and
 * path; if one exists, it pauses the game, blurs the camera and shows the first line. Update then
 * counts each line's delay down in unscaled time and advances to the next line. Next shortens the
 * wait and Skip ends the dialogue. Ending closes the panel, resumes the game and opens whatever
 * follows the given path.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelJuqing : MonoBehaviour
{
    public Button btnSkip;
    public Button btnNext;

    public Transform RoleTf;
    public Transform[] RoleImage;

    public Text textDialog;
    private StroyDialog stroyDialog;
    private int dialogIndex;
    private float dialogueStayTm;

    private bool isDialogueOver;
    private bool isCanShowDialogue;

    DialogPath curPath;

    void Start()
    {
        EventTriggerListener.Get(btnSkip.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    public void Init(int chapterI, DialogPath dialogPath)
    {
        textDialog.text = string.Empty;
        curPath = dialogPath;
        // A null result leaves the panel with empty text and no countdown running.
        stroyDialog = StoryDialogMgr.self.beShowDialog(chapterI, dialogPath);
        if (stroyDialog != null)
        {
            TimeScale.SetPause(true);
            CameraManager.Instance.ShowCameraBlur(true);
            dialogIndex = 0;
            SetDialogue();
            isCanShowDialogue = true;
            stroyDialog.beShow = true;
        }
    }

    void SetDialogue()
    {
        dialogueStayTm = stroyDialog.dialogList[dialogIndex].delaytime;
        textDialog.text = stroyDialog.dialogList[dialogIndex].dialogTx;
        for (int i = 0; i < RoleImage.Length; i++)
        {
            // Shows only the role image whose index equals the current line's roleType.
            RoleImage[i].gameObject.SetActive(i == (int)stroyDialog.dialogList[dialogIndex].roleType);
        }
    }
    void ShowDialogue()
    {
        // Unscaled time is used because Init paused the game.
        dialogueStayTm -= Time.unscaledDeltaTime;
        if (dialogueStayTm <= 0)
        {
            dialogIndex++;
            if (dialogIndex < stroyDialog.dialogList.Length)
            {
                SetDialogue();
            }
            else
            {
                SetDialogueEnd();
            }
        }
    }

    void SetDialogueEnd()
    {
        isDialogueOver = true;
        UIManager.mInstance.CloseUI(EnumUIType.PanelJuqing);
        TimeScale.SetPause(false);
        CameraManager.Instance.ShowCameraBlur(false);

        // Chapter end opens the success panel and stops background music; chapter begin shows the
        // game UI again.
        if (curPath == DialogPath.Path_ChapterEnd)
        {
            UIManager.mInstance.OpenUI(EnumUIType.PanelSuccess);
            SoundManager.self.SetPlayBgAC(false);
        }
        else if (curPath == DialogPath.Path_ChapterBegin)
        {
            UIManager.mInstance.panelGame.HideAllUI(false);
            // When controlKind is still 0, it becomes 1 and PanelChangeMode opens.
            if (DataManager.Instance.controlKind == 0)
            {
                DataManager.Instance.controlKind = 1;
                UIManager.mInstance.OpenUI(EnumUIType.PanelChangeMode);
            }
        }
    }

    void Update()
    {
        if (isCanShowDialogue)
        {
            if (isDialogueOver)
            {
                return;
            }
            ShowDialogue();
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnSkip.gameObject)
        {
            OnClickSkip();
        }
        else if (go == btnNext.gameObject)
        {
            OnClickNext();
        }

    }

    public void OnClickSkip()
    {
        SetDialogueEnd();
    }

    public void OnClickNext()
    {
        // Zeroing the timer lets the next Update advance to the following line.
        dialogueStayTm = 0;
    }

}
