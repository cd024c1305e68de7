/*
 * Gives a list of UI panels interleaved sorting orders so each panel's Canvas and its Renderers
 * stack correctly: panel i's canvas gets 2i and its renderers 2i+1, above its own UI and below
 * panel i+1. The renderer order of each panel is stored so renderers created later can get the
 * same order through SetChangeRendersDepth, which needs Start to have run.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDepth : MonoBehaviour
{
    public static UIDepth self;

    public RectTransform[]                                                                      panelRTFs = null;

    public Dictionary<RectTransform, int>                                                       panelRenderOrderDic = new Dictionary<RectTransform, int>();

    void Awake()
    {
        self = this;
    }
    

    void Start ()
    {
	    for(int i=0; i<panelRTFs.Length; ++i)
        {
            // Each entry must carry a Canvas; a GraphicRaycaster is added when missing so the
            // panel receives pointer input.
            Canvas canvas = panelRTFs[i].GetComponent<Canvas>();

            if (panelRTFs[i].GetComponent<UnityEngine.UI.GraphicRaycaster>() == null)
            {
                panelRTFs[i].gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster>();
            }

            canvas.sortingOrder = 2 * i;

            Renderer[] renders = panelRTFs[i].GetComponentsInChildren<Renderer>(true);
            // e.g. i = 2: canvas 4, renderers 5, and the next panel's canvas starts at 6.
            int renderOrder = 2 * i + 1;
            for (int j = 0; j < renders.Length; j++)
            {
                renders[j].sortingOrder = renderOrder;
            }
            // Add throws if the same RectTransform is listed twice in panelRTFs.
            panelRenderOrderDic.Add(panelRTFs[i], renderOrder);
        }
	}

    public void SetChangeRendersDepth(RectTransform panelRTF, Renderer[] renders)
    {
        // The indexer throws KeyNotFoundException for a panel not listed in panelRTFs.
        int renderOrder = panelRenderOrderDic[panelRTF];
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].sortingOrder = renderOrder;
        }
    }
}
