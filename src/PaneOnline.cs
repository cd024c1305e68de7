/*
 * Popup panel with two buttons whose handlers are wired once in Awake through
 * EventTriggerListener: one grants 200 JinBi through Payment, saves and hides the panel, and the
 * other only hides it.
 */
using UnityEngine;

public class PaneOnline : MonoBehaviour
{
    public GameObject getRewards;
    public GameObject back;

    // Use this for initialization
    void Awake()
    {
        EventTriggerListener.Get(getRewards).SetEventHandle(EnumTouchEventType.OnClick, GetRewards);
        EventTriggerListener.Get(back).SetEventHandle(EnumTouchEventType.OnClick, Back);
    }

    void GetRewards(GameObject _listener, object _args, params object[] _params)
    {
        Payment.Instance.AddItem(ItemIdEnum.JinBi, 200);
        // Saving right after AddItem writes the reward to the save data before the panel goes
        // away.
        DataManager.Instance.SetSaveData();
        gameObject.SetActive(false);
    }

    void Back(GameObject _listener, object _args, params object[] _params)
    {
        gameObject.SetActive(false);
    }
}
