using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picture of what PanelGetNew reveals. Kind 1 is a hero (bought or ranked up); index picks
/// which, the current hero when left out.
/// </summary>
public class DisplayItem : MonoBehaviour
{
    public Image imgShow;
    public Sprite[] spRole;

    public void Init(int kind)
    {
        Init(kind, DataManager.Instance.curPlayerI);
    }

    public void Init(int kind, int index)
    {
        imgShow.gameObject.SetActive(kind == 1);
        if (kind == 1)
        {
            imgShow.sprite = spRole[index];
        }
    }
}
