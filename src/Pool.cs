/*
 * Keeps reusable copies of configured prefabs so they can be shown and hidden instead of created
 * and destroyed. Awake gives each Target a container object under this one and maps its prefab
 * name to its index. Start then waits preSpawnDelaytime and lets Update build copies up to each
 * Target's preSpawnNum, a few per frame. SetSpawn finds the Target by the passed object's name and
 * hands out an inactive copy, growing the list when none is free; objects with no matching Target
 * are simply instantiated. SetRecycleOrDestroy returns a copy through its PoolSign marker, which
 * also restores the scale the copy had when it first woke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pool : MonoBehaviour
{
    Transform myTF;
    /// <summary>
    /// Set in Awake when this object has a RectTransform, then passed down as isRTF so that
    /// parenting uses worldPositionStays false for UI pools.
    /// </summary>
    bool isRectTransform = false;
    
    public bool isDontDestroyOnLoad = false;

    // 預先生成那些物件
    public float preSpawnDelaytime = 0;
    /// <summary>
    /// The number of steps Update makes per frame while pre-spawning. A step that moves on to the
    /// next Target also counts toward it.
    /// </summary>
    public int preSpawnNumWithFrame = 1;
    private int curPreSpawnNumWithFrame = 0;
    [SerializeField]
    private Target[] targets;

    [System.Serializable]
    class Target
    {
        public GameObject Obj;
        public int preSpawnNum = 0;
        /// <summary>
        /// The container that Awake creates. Copies return here when they are recycled or when they
        /// are spawned with no parent.
        /// </summary>
        internal Transform spawnParentTF;
        internal List<GameObject> spawnObjs = new List<GameObject>();
        /// <summary>
        /// Where the next search for a free copy begins, so that searches go round the list instead
        /// of always starting from index 0.
        /// </summary>
        private int curI = 0;
        private int startI;

        public void SetAddObj(bool isRTF)
        {
            GameObject go = Instantiate(Obj);
            PoolSign posu = go.AddComponent<PoolSign>();
            posu.spawnParentTF = spawnParentTF;

            // The copy's list position is appended to its instantiated name.
            go.name += spawnObjs.Count;
            go.transform.SetParent(spawnParentTF, !isRTF);
            go.SetActive(false);
            spawnObjs.Add(go);
        }

        //如果一開始有存東西之後補刪掉 這樣東西會變null，如果有發生這種狀況就重新實例然後加回去
        private GameObject SetFixMissObj(int SpawnObjsI, bool isRTF)
        {
           
            GameObject go = Instantiate(Obj);
            PoolSign posu = go.AddComponent<PoolSign>();
            posu.spawnParentTF = spawnParentTF;

            go.name += SpawnObjsI;
            go.transform.SetParent(spawnParentTF, !isRTF);
            go.SetActive(false);
            // Reuses the slot of the destroyed copy, so list positions and name suffixes stay
            // matched.
            spawnObjs[SpawnObjsI] = go;
            return spawnObjs[SpawnObjsI];
        }

        public GameObject SetSpawn(Vector3 position, Quaternion rotation, Transform parentTF, bool isRTF, bool isAutoShow)
        {
            Transform spawnTF = SetFindHideObj(isRTF).transform;

            if (parentTF == null)
            {
                if (spawnTF.parent != spawnParentTF)
                    spawnTF.SetParent(spawnParentTF, !isRTF);
            }
            else
            {
                spawnTF.SetParent(parentTF, !isRTF);
            }
            // Placed after the parenting, which keeps local values for UI copies.
            spawnTF.position = position;
            spawnTF.rotation = rotation;

            if (isAutoShow) spawnTF.gameObject.SetActive(true);

            return spawnTF.gameObject;
        }

        /// <summary>
        /// Searches from curI to the end, then wraps from 0 up to where it began. It returns an
        /// inactive copy, or rebuilds a destroyed one in its slot, and leaves curI just past that
        /// slot. If every copy is active, a new one is appended and curI goes back to 0. E.g. with
        /// 3 copies and curI 2, copy 2 is checked first, then copies 0 and 1.
        /// </summary>
        GameObject SetFindHideObj(bool isRTF)
        {
            startI = curI;

            while (curI < spawnObjs.Count)
            {

                if (spawnObjs[curI] != null)
                {
                    if (!spawnObjs[curI].activeInHierarchy)
                    {
                        curI++;
                        return spawnObjs[curI - 1];
                    }
                }
                else
                { //如果一開始有存東西之後補刪掉 這樣東西會變null，如果有發生這種狀況就重新實例然後加回去
                    curI++;
                    return SetFixMissObj(curI - 1, isRTF);
                }
                curI++;
            }

            curI = 0;
            while (curI < startI) {
                // startI can exceed Count once SetHideAll has removed null entries, so this stops
                // the wrap-around scan from indexing past the end.
                if (curI >= spawnObjs.Count) break;

                if (spawnObjs[curI] != null)
                {
                    if (!spawnObjs[curI].activeInHierarchy)
                    {
                        curI++;
                        return spawnObjs[curI - 1];
                    }
                }
                else
                {
                    curI++;
                    //如果一開始有存東西之後補刪掉 這樣東西會變null，如果有發生這種狀況就重新實例然後加回去
                    return SetFixMissObj(curI - 1, isRTF); 
                }
                curI++;
            }

            SetAddObj(isRTF);
            curI = 0;
            return spawnObjs[spawnObjs.Count - 1];
        }
    }
    private Dictionary<string, int> targetDic= new Dictionary<string, int>();

    private int curPreSpawnTargetsI = 0;
    private bool isPreSpawn = false;
    void Awake()
    {
        myTF = transform;

        if (GetComponent<RectTransform>() != null)
        {
            isRectTransform = true;
        }
      
        for (int i = 0; i < targets.Length; i++)
        {
            // Dictionary.Add throws if two Targets share a prefab name.
            targetDic.Add(targets[i].Obj.name, i);

            if (isRectTransform)
            {
                // Gives UI pools RectTransform containers, so the containers match the pool's own
                // transform type.
                targets[i].spawnParentTF = (new GameObject(targets[i].Obj.name).AddComponent<RectTransform>()).transform;
            }
            else
            {
                targets[i].spawnParentTF = (new GameObject(targets[i].Obj.name)).transform;
            }
            targets[i].spawnParentTF.SetParent(myTF, !isRectTransform);
        }
    }

    void Start()
    {
        if (isDontDestroyOnLoad)
        {
            DontDestroyOnLoad(gameObject);
        }
        StartCoroutine(StartPreSpawn(preSpawnDelaytime));
    }
    IEnumerator StartPreSpawn(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // With no targets the flag stays off, so Update never indexes an empty array.
        if (curPreSpawnTargetsI < targets.Length)
        {
            isPreSpawn = true;
        }
    }
    void Update()
    {
        if (isPreSpawn)
        {
            curPreSpawnNumWithFrame = 0;
            while (curPreSpawnNumWithFrame < preSpawnNumWithFrame)
            {
                // Each step either adds one copy to the current Target or, once that Target has
                // preSpawnNum copies, moves to the next one. Pre-spawning stops for good after the
                // last Target.
                if (targets[curPreSpawnTargetsI].spawnObjs.Count < targets[curPreSpawnTargetsI].preSpawnNum)
                {
                    targets[curPreSpawnTargetsI].SetAddObj(isRectTransform);
                }
                else
                {
                    curPreSpawnTargetsI++;
                    if (curPreSpawnTargetsI >= targets.Length)
                    {
                        isPreSpawn = false;
                        return;
                    }
                }
                curPreSpawnNumWithFrame++;
            }
        }
    }
    public GameObject SetSpawn(GameObject obj, Vector3 position, Quaternion rotation, Transform parentTF = null, bool isAutoShow = true)
    {
        int indxe;

        // The lookup is by name, so pass the prefab itself. A spawned copy's name differs from the
        // prefab's and falls through to a plain Instantiate.
        if (targetDic.TryGetValue(obj.name, out indxe))
        {
            return targets[indxe].SetSpawn(position, rotation, parentTF, isRectTransform, isAutoShow);
        }
        else
        {
            GameObject go = Instantiate(obj, position, rotation) as GameObject;
            // Position and rotation are set again after parenting because a UI parent change keeps
            // local values.
            if (parentTF != null) go.transform.SetParent(parentTF, !isRectTransform);
            go.transform.position = position;
            go.transform.rotation = rotation;
            if (!isAutoShow) go.SetActive(false);
            return go;       
        }
    }

    public void SetHideAll()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            for (int j = 0; j < targets[i].spawnObjs.Count; j++)
            {
                if (targets[i].spawnObjs[j] != null)
                {
                    if (targets[i].spawnObjs[j].activeInHierarchy)
                        targets[i].spawnObjs[j].SetActive(false);
                }
                else
                {
                    // Destroyed copies are dropped, and j steps back so that the entry shifted
                    // into this index is not skipped.
                    targets[i].spawnObjs.RemoveAt(j);
                    j--;
                }

            }
        }
    }

    /// <summary>
    /// Accepts any object. Objects with a PoolSign go back to their container inactive, so a later
    /// SetSpawn can reuse them; all other objects are destroyed.
    /// </summary>
    public static void SetRecycleOrDestroy(GameObject obj)
    {
        PoolSign posu = obj.GetComponent<PoolSign>();
        if (posu != null)
        {
            if (obj.transform.parent != posu.spawnParentTF)
                obj.transform.parent = posu.spawnParentTF;
            obj.SetActive(false);
        }
        else
        {
            GameObject.Destroy(obj);
        }
    }
}

public class PoolSign : MonoBehaviour
{
    public Transform spawnParentTF;
    Vector3 localScale;
    void Awake()
    {
        // The scale is captured once, when the copy first wakes, and restored on every disable.
        // Scale changes made while the copy is in use therefore do not carry over to its next
        // spawn.
        localScale = transform.localScale;
    }

    void OnDisable()
    {
        transform.localScale = localScale;
    }
}
