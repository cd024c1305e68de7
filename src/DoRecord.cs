/*
 * Scene objects are rebuilt from a list of RecordData entries. Each entry's prefabId maps through
 * DoRecordConfig to a Resources path, the prefab is instantiated under this object, and its
 * RecordInfo restores the saved state. At runtime, Awake starts a coroutine that spawns one prefab
 * id per frame. From the context menu, SerializeObjects captures child RecordInfo objects into the
 * list and destroys them, and DeserializeObjects rebuilds them all at once. A private path groups
 * childless, single-material instances per prefab under CombineMeshes parents.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoRecord : MonoBehaviour {
    
    /// <summary>
    /// 保存下来的单个物体
    /// </summary>
    public List<RecordData> recordDataList = new List<RecordData>(); //用来装所有物体的数据

    public static DoRecord Instance = null;

	// Use this for initialization
	void Awake ()
	{
	    // Instance ends up pointing at the most recently awakened DoRecord.
	    Instance = this;


        // 挨个读取数据创建物体
	    StartCoroutine(LoadByStep());
	}

    IEnumerator LoadByStep()
    {
        // Each pass removes every entry that shares the first entry's prefabId, so the loop takes
        // one frame per distinct id; ids [3,5,3] finish in two frames.
        while (recordDataList.Count>0)
        {
            
            InstantiatePrefab(recordDataList[0].prefabId);

            yield return null;
        }
        
    }

    /// <summary>
    /// This reports how many records are still waiting for the coroutine, or 0 when the list is
    /// null.
    /// </summary>
    public int GetRemainCount()
    {
        if (null == recordDataList)
        {
            return 0;
        }


        return recordDataList.Count;
    }


    void InstantiatePrefab(int prefabId)
    {
        // The loop walks backwards so that RemoveAt(i) never shifts entries that have not been
        // visited yet.
        for (int i = recordDataList.Count - 1; i >= 0; i--)
        {
            RecordData recordData = recordDataList[i];
            

            if (prefabId != recordData.prefabId)
                continue;

            string pn = DoRecordConfig.getInstance().GetPrefabName(recordData.prefabId);
            // Records with no prefab name are logged and removed without spawning anything.
            if (string.Empty == pn)
            {
                Debug.LogError(string.Format("___error prefabId = {0}", recordData.prefabId));
                recordDataList.RemoveAt(i);
                continue;
            }


            GameObject go = Instantiate(Resources.Load(pn, typeof(GameObject))) as GameObject;
            go.transform.parent = this.transform;
            go.gameObject.SetActive(true);
            RecordInfo info = go.GetComponent<RecordInfo>();
            info.Deserialize(recordData);

            recordDataList.RemoveAt(i);
        }
    }




    [ContextMenu("SerializeObjects")]
    public void SerializeObjects() //序列化所有子物体
    {
        RecordInfo[] children = this.GetComponentsInChildren<RecordInfo>();
        if (children != null && children.Length > 0)
        {
            // Records are appended in reverse child order, each object is destroyed right after
            // its data is taken, and the list is never cleared here, so repeated runs accumulate
            // entries.
            for (int i = children.Length - 1; i >= 0; i--)
            {
                recordDataList.Add(children[i].Serialized());
                
                DestroyImmediate(children[i].gameObject); //要求编辑器模式下销毁
            }
        }
    }

    [ContextMenu("DeserializeObjects")]
    public void DeserializeObjects()
    {
        if (null == recordDataList || recordDataList.Count <= 0)
            return;

        // Unlike the coroutine path, entries with an empty prefab name are only logged, and they
        // are still cleared with the rest at the end.
        for (int i = 0; i < recordDataList.Count; i++)
        {

            string pn = DoRecordConfig.getInstance().GetPrefabName(recordDataList[i].prefabId);

            if (string.Empty == pn)
            {
                Debug.Log(recordDataList[i].prefabId);

            }
            else
            {

                Debug.Log(pn+"----"+ Resources.Load(pn, typeof(GameObject)));

                GameObject go = Instantiate(Resources.Load(pn, typeof(GameObject))) as GameObject;

                go.transform.parent = this.transform;
                go.gameObject.SetActive(true);
                RecordInfo info = go.GetComponent<RecordInfo>();
                info.Deserialize(recordDataList[i]);

            }
        }


        recordDataList.Clear();
    }

    void DeserializeObjectsAndUseCombineMeshes()
    {
        if (null == recordDataList || recordDataList.Count <= 0)
            return;

        Dictionary<string, GameObject> meshesParent = new Dictionary<string, GameObject>();
        // The loop runs backwards because each spawned entry is removed at once; entries with an
        // empty name are skipped and stay in the list.
        for (int i = recordDataList.Count - 1; i >= 0; i--)
        {
            string pn = DoRecordConfig.getInstance().GetPrefabName(recordDataList[i].prefabId);

            if (string.Empty != pn)
            {
                GameObject go = Instantiate(Resources.Load(pn, typeof(GameObject))) as GameObject;
                go.gameObject.SetActive(true);
                RecordInfo info = go.GetComponent<RecordInfo>();
                info.Deserialize(recordDataList[i]);
                recordDataList.RemoveAt(i);

                MeshRenderer mr = go.GetComponent<MeshRenderer>();
                // An instance with children or more than one material is parented directly; all
                // other instances are grouped by prefab path so their meshes can be combined.
                if (go.transform.childCount > 0 || mr.materials.Length > 1)
                {
                    // 存在子层级或多个材质,不合并meshes
                    go.transform.parent = this.transform;
                }
                else
                {
                    // 无子层级的物体按类型合并mesh
                    GameObject meshesLayoutParent = null;
                    // Keying on the prefab path gives each prefab a single CombineMeshes parent,
                    // created on first use at this object's origin with unit scale.
                    meshesParent.TryGetValue(pn, out meshesLayoutParent);
                    if(null == meshesLayoutParent)
                    {
                        meshesLayoutParent = new GameObject();

                        meshesLayoutParent.name = "combineMeshes_" + go.name;
                        meshesLayoutParent.AddComponent<CombineMeshes>();
                        meshesLayoutParent.transform.parent = transform;
                        meshesLayoutParent.transform.localPosition = Vector3.zero;
                        meshesLayoutParent.transform.localScale = Vector3.one;
                        meshesParent.Add(pn, meshesLayoutParent);
                    }


                    // 把当前实例化后的子物体添加到同一类型combileMesh组合中的
                    go.transform.parent = meshesLayoutParent.transform;
                }
                




            }
        }

        // Combining waits until every entry has been placed, so each group already holds all of
        // its instances.
        foreach(GameObject go in meshesParent.Values)
        {
            CombineMeshes cms = go.GetComponent<CombineMeshes>();
            
            cms.GetChildMaterial();

            cms.Combine();
        }
        
    }
}
