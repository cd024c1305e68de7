/*
 * On start, opens the loading panel and runs its coroutine that loads the scene named UI.
 */
using UnityEngine;

public class LoadMain : MonoBehaviour
{
    void Start()
    {
        StartLoading();
    }

    private void StartLoading()
    {
        UIManager.Instance.OpenUI(EnumUIType.PanelLoading);
        StartCoroutine(UIManager.Instance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("UI"));
    }

}
