/*
 * Holds the story dialogs set in the inspector and chooses which one to show. beShowDialog returns
 * the first dialog matching chapter and path that is neither flagged from a saved run nor marked
 * shown in this session. SetShowDialogFlag turns this session's marks into flags stored in
 * PlayerPrefs, one int per index, and GetDialogFlag reads them back; both need Awake to have sized
 * beShowDialogFlag first.
 */
using UnityEngine;

public class StoryDialogMgr : MonoBehaviour
{
    public static StoryDialogMgr self;

    public StroyDialog[] storyDialog;

    /// <summary>
    /// Same index as storyDialog; 1 means shown in a saved run, 0 means not yet.
    /// </summary>
    public static int[] beShowDialogFlag;

    void Awake()
    {
        self = this;
        beShowDialogFlag = new int[storyDialog.Length];
    }

    public StroyDialog beShowDialog(int chapterI, DialogPath dialogPath)
    {
        for (int i = 0; i < storyDialog.Length; i++)
        {
            if (chapterI == storyDialog[i].chapterI && dialogPath == storyDialog[i].dialogPath && beShowDialogFlag[i] == 0 && !storyDialog[i].beShow)
            {
                return storyDialog[i];
            }
        }
        return null;
    }

    public void SetInit()
    {
        for (int i = 0; i < storyDialog.Length; i++)
        {
            storyDialog[i].beShow = false;
        }
    }

    public void SetShowDialogFlag(int chapterI)
    {
        for (int i = 0; i < storyDialog.Length; i++)
        {
            // Only dialogs of the next chapter are flagged, e.g. chapterI 0 flags the marked
            // dialogs whose chapterI is 1.
            if (chapterI + 1 == storyDialog[i].chapterI && storyDialog[i].beShow)
            {
                beShowDialogFlag[i] = 1;
            }
        }

        SaveDialogFlag();
    }

    public static void SaveDialogFlag()
    {
        for (int i = 0; i < beShowDialogFlag.Length; i++)
        {
            PlayerPrefs.SetInt("beShowDialogFlag" + i, beShowDialogFlag[i]);
        }
    }

    public static void GetDialogFlag()
    {
        for (int i = 0; i < beShowDialogFlag.Length; i++)
        {
            // A missing key reads as 0, so a dialog never saved counts as not shown.
            beShowDialogFlag[i] = PlayerPrefs.GetInt("beShowDialogFlag" + i);
        }
    }
}
