/*
 * Shows a reward popup. An Init overload records what to display and hands kind, and optionally an
 * index, to DisplayItem. It then runs a short coroutine that flashes an effect and reveals the one
 * tip selected by tipIndex. InitGetNewObj can also spawn one Item prefab per reward entry.
 * Confirming runs the optional callback, hides the item area and closes the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pairs an item id with a count; each entry becomes one spawned reward icon.
/// </summary>
public class itemGet
{
    public ItemIdEnum itemEnum;
    public int cnt;
}

public class PanelGetNew : MonoBehaviour
{
    public Transform itemFa;
    public Transform itemTF;
    public DisplayItem DisplayItem;
    public GameObject[] objEffect;
    public GameObject[] objUpTips;   //注意, 背包满 和 获得新的, 的index位置要在这里设置相对应
    public AudioClip bornAudioClip;

    int kind;
    System.Action action;
    /// <summary>
    /// Index into both objEffect and objUpTips; it must be valid for objEffect, and 0 is used when
    /// an overload omits it.
    /// </summary>
    int tipIndex;

    void OnEnable()
    {
        UIManager.mInstance.PanelAction.Add(delegate { OnClickSure(); });
    }

    public void Init(int kind)
    {
        this.kind = kind;
        action = null;
        tipIndex = 0;
        DisplayItem.Init(kind);
        StartCoroutine(Then());
    }


    public void Init(int kind, System.Action action)
    {
        this.kind = kind;
        this.action = action;
        this.tipIndex = 0;
        DisplayItem.Init(kind);
        StartCoroutine(Then());
    }

    public void Init(int kind, System.Action action, int tipIndex)
    {
        this.kind = kind;
        this.action = action;
        this.tipIndex = tipIndex;
        DisplayItem.Init(kind);
        StartCoroutine(Then());
    }

    public void Init(int kind, System.Action action, int tipIndex, int index)
    {
        this.kind = kind;
        this.action = action;
        this.tipIndex = tipIndex;
        DisplayItem.Init(kind, index);
        StartCoroutine(Then());
    }

    IEnumerator Then()
    {

        // Turning the effect off and then on restarts it even if it was left active.
        objEffect[tipIndex].SetActive(false);
        objEffect[tipIndex].SetActive(true);

        // Uses unscaled time so the one-second wait still ends while the game is paused.
        float endTime1 = Time.unscaledTime + 1f;
        while (Time.unscaledTime < endTime1)
        {
            yield return null;
        }

        for (int i = 0; i < objUpTips.Length; i++)
        {
            // Only the tip whose index equals tipIndex stays active; for example, tipIndex 1 shows
            // objUpTips[1] and hides the rest.
            objUpTips[i].SetActive(tipIndex == i);
        }

        objEffect[tipIndex].SetActive(false);
    }

    public void InitGetNewObj(itemGet[] itemGets)
    {
        itemTF.gameObject.SetActive(true);
        // InitGetNewObj always shows tip 1, whatever tipIndex holds.
        objUpTips[1].gameObject.SetActive(true);
        for (int i = 0; i < itemGets.Length; i++)
        {
            GameObject item = Instantiate(Resources.Load("UI/Item/Item")) as GameObject;
            item.transform.SetParent(itemFa);
            item.transform.localScale = Vector2.one;
            Tool.SetLocalPositionZ(item.transform, 0);
            item.GetComponent<Item>().SetInit(itemGets[i].itemEnum, itemGets[i].cnt);
        }
    }

    public void OnClickSure()
    {
        if (action != null)
        {
            action();
        }

        itemTF.gameObject.SetActive(false);
        objUpTips[1].gameObject.SetActive(false);
        UIManager.mInstance.CloseUI(EnumUIType.PanelGetNew);
    }
    void OnDisable()
    {
        if (UIManager.mInstance.PanelAction.Count >= 1)
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
        }

    }
}
