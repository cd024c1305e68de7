/*
 * Takes a typed code, passes it to the SDK's user object, then hides the panel. Each enable clears
 * the input and pushes a close action onto PanelAction; each disable removes the last entry, so
 * the list stays balanced only if enables and disables pair up.
 */
using UnityEngine;
using UnityEngine.UI;
public class PanelCode : MonoBehaviour
{
    public InputField cdkeyInput;
    public GameObject exit;
    public GameObject sure;
    public PanelMain panelMain;
    bool isHavePassChapter = false;
    private void Awake()
    {
        EventTriggerListener.Get(exit).SetEventHandle(EnumTouchEventType.OnClick, Exit);
        EventTriggerListener.Get(sure).SetEventHandle(EnumTouchEventType.OnClick, Sure);
    }
    private void OnEnable()
    {
        cdkeyInput.text = string.Empty;
        UIManager.mInstance.PanelAction.Add(() =>
        {
            gameObject.SetActive(false);
        });
    }

    private void OnDisable()
    {
        // The guard keeps RemoveAt from getting -1 on an empty list, which would throw.
        if (UIManager.mInstance.PanelAction.Count >= 1)
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
        }
    }

    void Exit(GameObject go, object _args, params object[] _params)
    {
        gameObject.SetActive(false);
    }
    void Sure(GameObject go, object _args, params object[] _params)
    {
        string c = cdkeyInput.text;
        GMGSDK.user.getCDKey(c);
        // Deactivating here runs OnDisable, just as Exit does.
        gameObject.SetActive(false);
    }
}
