/*
 * Tells the player that fragments are short. Depending on whether crystals are also short, it
 * shows either a money price for crystals or a crystal cost for the upgrade. Both buttons only
 * close the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelLackFragment : MonoBehaviour
{
    public Button btnRefuse;
    public Button btnAccept;
    public Text textContent;
    public Text textHave;

    private int crystalNum;  //需要水晶
    private bool isLackCrystal; //是否缺少水晶

    void Start()
    {
        textHave.text = string.Format("当前拥有{0}奥特水晶", Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing));
    }

    public void OnClickRefuse()
    {
        //关闭界面
        UIManager.mInstance.CloseUI(EnumUIType.PanelLackFragment);
    }
    public void OnClickAccept()
    {
        //关闭界面
        UIManager.mInstance.CloseUI(EnumUIType.PanelLackFragment);
    }

    //设置提示
    public void SetContent(int crystalNum, bool isLackCrystal, int money)
    {
        this.crystalNum = crystalNum;
        this.isLackCrystal = isLackCrystal;
        // When crystals are sufficient, the owned-crystal line is cleared.
        if (isLackCrystal)
        {
            textContent.text = string.Format("您当前碎片不足，且奥特水晶不足，是否花费{0}元购买{1}奥特水晶？", money, crystalNum);
        }
        else
        {
            textContent.text = string.Format("您当前碎片不足，是否花费{0}奥特水晶，进行升级？", crystalNum);
            textHave.text = string.Format(string.Empty);
        }
    }
}
