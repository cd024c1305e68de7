/*
 * Item slot component. Awake hooks up a click handler, and SetShow fetches the registered TestGood
 * by id and loads its icon sprite. A click opens the Msg panel with the item name and a callback
 * that logs that name.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestUI : MonoBehaviour {

    private TestGood swordMoudle;
    void Awake()
    {
        EventTriggerListener.Get(gameObject).SetEventHandle(EnumTouchEventType.OnClick, ClickItem);
    }
    
    public void SetShow(int itemId)
    {
        swordMoudle = Singleton<GoodManager>.mInstance.Get<TestGood>(itemId);
        // For an icon value of sword, the path becomes sprite/sword, which Resources.Load looks up
        // in a Resources folder.
        string iconPath = "sprite/"+swordMoudle.mIcon;
        GetComponent<Image>().sprite = Resources.Load<Sprite>(iconPath);
    }

    void ClickItem(GameObject _listener, object _args, params object[] _params)
    {
        System.Action _func = new System.Action(DebugName);
        UIManager.mInstance.OpenUI(EnumUIType.Msg, swordMoudle.mName,_func);
    }

    private void DebugName()
    {
        DebugUtil.Debug(swordMoudle.mName, true);
    }
}
