/*
 * Drives the chapter selection screen: it marks each chapter as passed, locked or newly playable,
 * shows earned stars, pages between groups of five chapters with slide tweens, and moves one
 * shared ChapterInfo detail panel under the selected chapter. Progress and selection live in
 * DataManager (savePassChapterI, normalSavePassChapterI, curChapterDiff, selectChapterI), which
 * every method reads and several write. Start applies the stored difficulty, which resets
 * selectChapterI, and then selects that chapter. Starting a level costs one energy, and on success
 * the panel closes and the level for selectChapterI loads.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using HT;

/// <summary>
/// 章节选择界面
/// </summary>
public class PanelSelectChapter : MonoBehaviour {
    public RectTransform[] ChapterFas;

    public ChapterConfig[] Chapters;
    /// <summary>
    /// 章节难度
    /// </summary>
    public Image[] chapterDiffcult;
    public ChapterInfo chapterInfo;
    /// <summary>
    /// 0通关 1未通关 2解锁下一关
    /// </summary>
    public Sprite[] chapterSprites;
    int curChapterFaI = 0;
    public Button PromotionBtn;

    /// <summary>
    /// Pushes a back action onto the shared UIManager list so a global back input closes this
    /// panel; OnDisable pops the last entry to balance it.
    /// </summary>
    void OnEnable() {
        Singleton<UIManager>.mInstance.PanelAction.Add(() => {
            OnClickBack();
        });
        DataManager.Instance.OpenScreenAdvertisement((int)AdvertisementType.ChapterOpen);//启动界面广告开放
    }

    void OnDisable() {
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1) {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }

    // Use this for initialization
    void Start() {
        DataManager.Instance.GetPower();

        ShowPassImg();
        // Overwrites selectChapterI with the default pick for the stored difficulty, so the next
        // line selects that chapter rather than the previous one.
        ShowChapterDiff(DataManager.Instance.curChapterDiff);

        OnClickChapter(DataManager.Instance.selectChapterI);
        PromotionBtn.gameObject.SetActive(true);
    }

    void ShowPassImg() {
        for (int i = 0; i < Chapters.Length; i++)//不同章节难度和通关情况的图片展示
        {
            if (i <= DataManager.Instance.savePassChapterI) {
                Chapters[i].isPass.sprite = chapterSprites[0];
            }
            else {
                Chapters[i].isPass.sprite = chapterSprites[1];
            }

            // One chapter then gets sprite 2 as the playable one: on difficulty 0 the chapter
            // after the last passed one, otherwise the last passed one itself. Example:
            // savePassChapterI 4 marks index 5 on difficulty 0 and index 4 otherwise.
            if (DataManager.Instance.curChapterDiff == 0) {
                if (i == DataManager.Instance.savePassChapterI + 1) {
                    Chapters[i].isPass.sprite = chapterSprites[2];
                }
            }
            else {
                if (i == DataManager.Instance.savePassChapterI) {
                    Chapters[i].isPass.sprite = chapterSprites[2];
                }
            }


            for (int j = 0; j < Chapters[i].stars.Length; j++)//不同难度通关章节的星星展示
            {
                // Shows as many stars as chapterStars[i]: with 2 stored, stars 0 and 1 are active
                // and the rest hidden.
                Chapters[i].stars[j].gameObject.SetActive(j < DataManager.Instance.chapterStars[i]);
            }
        }

        // Five chapters per page, so selectChapterI 7 shows page 1.
        curChapterFaI = DataManager.Instance.selectChapterI / 5;
        for (int i = 0; i < ChapterFas.Length; i++) {
            ChapterFas[i].gameObject.SetActive(curChapterFaI == i);
        }
    }

    public void OnClickNext() {
        MoveChapteFa(ChapterFas[curChapterFaI], true, false);
        curChapterFaI++;
        if (curChapterFaI > 3) {
            curChapterFaI = 0;
        }
        MoveChapteFa(ChapterFas[curChapterFaI], true, true);
    }

    public void OnClickBefore() {
        MoveChapteFa(ChapterFas[curChapterFaI], false, false);
        curChapterFaI--;
        if (curChapterFaI < 0) {
            curChapterFaI = 3;
        }
        MoveChapteFa(ChapterFas[curChapterFaI], false, true);
    }



    /// <summary>
    /// isNow true places rect at 960 (isLeft) or -960 and tweens it to x 0 over 0.5 s; false tweens
    /// it to the opposite side, then hides it and resets x to 0 for its next entry.
    /// </summary>
    void MoveChapteFa(RectTransform rect, bool isLeft, bool isNow) {
        if (isNow) {
            float x = isLeft ? 960 : -960;
            Tool.SetLocalPositionX(rect, x);
            rect.gameObject.SetActive(true);
            rect.DOLocalMoveX(0f, 0.5f);
        }
        else {
            float x = isLeft ? -960 : 960;
            rect.DOLocalMoveX(x, 0.5f).OnComplete(() => {
                rect.gameObject.SetActive(false);
                Tool.SetLocalPositionX(rect, 0f);
            });
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void OnClickBack() {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectChapter);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
    }

    /// <summary>
    /// 选择章节
    /// </summary>
    public void OnClickChapter(int i) {
        // A chapter is selectable only if it is at most one past savePassChapterI and, off the
        // default difficulty, within normalSavePassChapterI; anything else is ignored.
        if ((DataManager.Instance.curChapterDiff != 0 && i > DataManager.Instance.normalSavePassChapterI) || i > DataManager.Instance.savePassChapterI + 1)//只能选择可选择章节，不能选择未解锁章节
        {
            return;
        }
        DataManager.Instance.selectChapterI = i;

        //展示章节详情
        chapterInfo.transform.SetParent(Chapters[i].self);
        chapterInfo.transform.localPosition = Vector3.zero;
        chapterInfo.transform.gameObject.SetActive(true);
        chapterInfo.SetInit();
    }

    /// <summary>
    /// 选择章节难度
    /// </summary>
    public void OnClickChapterDiff(int diffI) {
        ShowChapterDiff(diffI);
    }

    /// <summary>
    /// 展示章节难度
    /// </summary>
    void ShowChapterDiff(int diffI) {
        DataManager.Instance.curChapterDiff = diffI;

        // Default pick is the chapter after the last passed one, falling back to the last passed
        // one if that reaches ChapterMaxNum or, off difficulty 0, exceeds normalSavePassChapterI.
        // Example: savePassChapterI 4 and normalSavePassChapterI 4 give 5 on difficulty 0 and 4 on
        // difficulty 1; below 0 gives 0.
        if (DataManager.Instance.savePassChapterI >= 0)//不同难度章节可选择的index不同
        {
            DataManager.Instance.selectChapterI = DataManager.Instance.savePassChapterI + 1;
            if (DataManager.Instance.selectChapterI >= DataManager.Instance.ChapterMaxNum || (DataManager.Instance.curChapterDiff != 0 && DataManager.Instance.selectChapterI > DataManager.Instance.normalSavePassChapterI)) {
                DataManager.Instance.selectChapterI = DataManager.Instance.savePassChapterI;
            }
        }
        else {
            DataManager.Instance.selectChapterI = 0;
        }

        for (int i = 0; i < chapterDiffcult.Length; i++) {
            chapterDiffcult[i].gameObject.SetActive(diffI == i);

        }
        // Runs after selectChapterI is set because the visible page is derived from it.
        ShowPassImg();

        chapterInfo.transform.SetParent(Chapters[DataManager.Instance.selectChapterI].self);
        chapterInfo.transform.localPosition = Vector3.zero;
        chapterInfo.transform.gameObject.SetActive(true);
        chapterInfo.SetInit();
    }

    /// <summary>
    /// 开始游戏进入副本界面
    /// </summary>
    public void OnClickStart() {
        //隐藏新手教程
        DataManager.Instance.SetEndTeach();

        // A false result from updateEnargy(-1) means too little energy: a PanelTanChu popup is
        // opened for this panel and the selection screen stays open; the detail panel is hidden in
        // both cases.
        if (!EnargyManager.self.updateEnargy(-1))//体力不足
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(3, PanelType.PanelSelectChapter);
        }
        else {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectChapter);
            LevelManger.Instance.loadGameLevel(DataManager.Instance.selectChapterI);
            DataManager.Instance.beforeSelectChapterI = DataManager.Instance.selectChapterI;
        }
        chapterInfo.transform.gameObject.SetActive(false);
    }
}
