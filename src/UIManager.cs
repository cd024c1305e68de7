using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens, closes and finds the panels. Each panel is loaded from Resources "UI/" + its
/// EnumUIType name and kept under a UI root that survives scene loads.
/// </summary>
public class UIManager : Singleton<UIManager>
{
    /// <summary>
    /// Back-key stack: panels push their back action in OnEnable and pop the last one in
    /// OnDisable; UIStart runs the last one on Escape.
    /// </summary>
    public List<System.Action> PanelAction = new List<System.Action>();
    /// <summary>
    /// Name of the panel that was shown before the last opened one, for the page logs.
    /// </summary>
    public string beforePanelName;
    public GamePanel panelGame;

    private Dictionary<EnumUIType, GameObject> dicOpenUIs = new Dictionary<EnumUIType, GameObject>();
    // The panel opened last, and so shown now.
    private EnumUIType curPanel = EnumUIType.None;
    private Transform uiRoot;

    /// <summary>
    /// Synchronous: the panel is open, active and registered when this returns. An open panel
    /// is shown again and brought to the front.
    /// </summary>
    public void OpenUI(EnumUIType type, params object[] uiParams)
    {
        GameObject go = GetUIObject(type);
        if (go == null)
        {
            // Made from the prefab set inactive, so the panel does not wake before its classes are added.
            GameObject prefab = Resources.Load<GameObject>("UI/" + type);
            bool prefabActive = prefab.activeSelf;
            prefab.SetActive(false);
            go = GameObject.Instantiate(prefab);
            prefab.SetActive(prefabActive);
            go.transform.SetParent(GetUIRoot(), false);
            go.name = type.ToString();
            AddUIClass(go, GetUIClassName(type));
            // The panel's button controller sits on the same root.
            AddUIClass(go, "BtnControl" + type.ToString().Replace("Panel", ""));
            dicOpenUIs[type] = go;
        }
        if (type == EnumUIType.GamePanel)
        {
            panelGame = go.GetComponent<GamePanel>();
        }
        // Awake and OnEnable run here, with every component already added.
        go.SetActive(true);
        go.transform.SetAsLastSibling();

        BaseUI baseUI = go.GetComponent<BaseUI>();
        if (baseUI != null)
        {
            baseUI.Open(uiParams);
        }

        // Top is the currency bar over a page, not a page of its own.
        if (type != EnumUIType.Top && type != curPanel)
        {
            beforePanelName = curPanel.ToString();
            curPanel = type;
        }
        // Last, because it may open or close Top itself.
        Singleton<Version>.mInstance.HideButton(type);
    }

    /// <summary>
    /// Deactivates (its OnDisable runs at once) and destroys the panel; nothing if it is not open.
    /// </summary>
    public void CloseUI(EnumUIType type)
    {
        GameObject go;
        if (!dicOpenUIs.TryGetValue(type, out go))
        {
            return;
        }
        dicOpenUIs.Remove(type);
        if (go != null)
        {
            go.SetActive(false);
            GameObject.Destroy(go);
        }
    }

    /// <summary>
    /// The open panel's root object, or null.
    /// </summary>
    public GameObject GetUIObject(EnumUIType type)
    {
        GameObject go;
        if (dicOpenUIs.TryGetValue(type, out go) && go != null)
        {
            return go;
        }
        return null;
    }

    /// <summary>
    /// UIStart's object when there is one, otherwise a root made here.
    /// </summary>
    private Transform GetUIRoot()
    {
        if (UIStart.instance != null)
        {
            return UIStart.instance.transform;
        }
        if (uiRoot == null)
        {
            GameObject root = new GameObject("UIRoot");
            GameObject.DontDestroyOnLoad(root);
            uiRoot = root.transform;
        }
        return uiRoot;
    }

    /// <summary>
    /// Class on the panel's root; PanelHoly, PanelAchieve, PanelVip and PanelChapterGoal have none.
    /// </summary>
    private static string GetUIClassName(EnumUIType type)
    {
        switch (type)
        {
            case EnumUIType.Top:
                return "TopCompent";
            case EnumUIType.PanelAotemanUpdate2:
                return "PanelOfUpdate";
            default:
                return type.ToString();
        }
    }

    /// <summary>
    /// Adds the named class when it exists and the object lacks it.
    /// </summary>
    private static void AddUIClass(GameObject go, string className)
    {
        System.Type uiClass = System.Type.GetType(className);
        if (uiClass != null && go.GetComponent(uiClass) == null)
        {
            go.AddComponent(uiClass);
        }
    }
}
