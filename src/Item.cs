/*
 * Shows one reward entry: the item sprite plus either a localized unlock-chapter label for GuanKa
 * or an "x" count. The label is hidden when num is negative.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour {

    public Image imgPet;
    public Text textNum;
    [System.NonSerialized]
    public ItemIdEnum curitemType;
    [System.NonSerialized]
    public int num;

	public Image doubleIma;

    public void SetInit(ItemIdEnum itemType,int num)
    {
        // Sprite indices are one below the enum value, so the item with value 1 uses spItem[0].
        imgPet.sprite = ImageManager.Instance.spItem[(int)itemType-1];
        if(itemType == ItemIdEnum.GuanKa)
        {
            textNum.text = LocalizationManager.GetInstance.GetValue("Unlock") + num.ToString() + LocalizationManager.GetInstance.GetValue("Chapter");
        }
        else
        {
            textNum.text = "x" + num;
        }
        if(num <0)
        {
            textNum.gameObject.SetActive(false);
        }
        curitemType = itemType;
        this.num = num;
    }

	

}
