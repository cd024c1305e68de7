/*
 * Shows the held diamond and coin counts when started and swaps between this panel and the chapter
 * selection panel, with an exit sound on the way back.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBossChallenge : MonoBehaviour
{
    public Text textDiamond;
    public Text textCoin;
    
	void Start ()
    {
        DataManager.Instance.GetPower();

        textDiamond.text = Payment.Instance.GetItem(ItemIdEnum.ZuanShi).ToString();
        textCoin.text = Payment.Instance.GetItem(ItemIdEnum.JinBi).ToString();
    }
	

    public void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        UIManager.Instance.OpenUI(EnumUIType.PanelSelectChapter);
        UIManager.Instance.CloseUI(EnumUIType.PanelBossChallenge);
    }

    /// <summary>
    /// Loads game level i first, then opens this panel and closes chapter selection.
    /// </summary>
    public void OnClickCharacter(int i)
    {
        LevelManger.Instance.loadGameLevel(i);
        UIManager.Instance.OpenUI(EnumUIType.PanelBossChallenge);
        UIManager.Instance.CloseUI(EnumUIType.PanelSelectChapter);
    }
}
