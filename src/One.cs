/*
 * Panel that lists items. On Start it loads the Prefab/Item prefab, clones it once per key in
 * TestXml's dictionary under the parent child, and hands each key to a TestUI on the clone.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class One : BaseUI
{
    private Transform parent;

	protected override void OnAwake()
	{
        base.OnAwake();
        parent = transform.Find("parent");
    }

    protected override void OnStart()
	{
        // 实例化Item的预设体
        string path = "Prefab/Item";
        GameObject item = Resources.Load<GameObject>(path);
        // The keys are copied into a list so they can be indexed in order.
        List<int> keyList = new List<int>(TestXml.mInstance.mDicSwords.Keys);
        for (int i = 0; i < keyList.Count; i++)
        {
            GameObject parents = GameObject.Instantiate(item);
            // Passing false keeps the prefab's local position and scale under the parent instead
            // of its world placement.
            parents.transform.SetParent(parent,false );
            
            var swordObject = parents.GetOrAddComponent<TestUI>();
            swordObject.SetShow(keyList[i]);
        }
	}

    public override EnumUIType GetUIType() => EnumUIType.One; 
}
