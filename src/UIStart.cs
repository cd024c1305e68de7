/*
 * Persistent UI root that keeps the UI camera, spawns floating tips and handles keys each frame:
 * Home opens a screen ad and Escape runs the newest entry of UIManager.PanelAction. Escape is
 * ignored while the loading or tutorial panel is open, during payment, or while
 * isStopEnterMobileBack is set.
 */
using UnityEngine;

public class UIStart : MonoBehaviour
{
    public static UIStart instance;

    public Camera   UICamera;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void WaitTips(Transform father, int kind)
    {
        WaitTipsShow(father, kind);
    }

    public void WaitTipsShow(Transform father, int kind)
    {
        // Spawns upTips from the UI pool at father's position; UiTips.Init then parents it and
        // picks the sprite by kind.
        DataManager.Instance.UIPool.SetSpawn(DataManager.Instance.upTips, father.position, Quaternion.identity).GetComponent<UiTips>().Init(father, kind);
    }


    void Update()
    {
        // Checked before the blocking conditions, so Home still works while loading or paying.
        if (Input.GetKeyDown(KeyCode.Home))
        {
            DataManager.Instance.OpenScreenAdvertisement(0);
        }
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading) != null || Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial) != null || DataManager.Instance.isPaying || DataManager.Instance.isStopEnterMobileBack)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Escape) && Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            // Calls the last-added action; it is not removed from the list here.
            Singleton<UIManager>.mInstance.PanelAction[Singleton<UIManager>.mInstance.PanelAction.Count - 1]();
        }
    }
}
