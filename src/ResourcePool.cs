/*
 * Pools prefab instances by name so spawned objects can be reused instead of being created again.
 * init reads a list of resource paths from the PrefabName text asset and makes one TargetClass,
 * with its own parent transform, per line. Spawn looks up the prefab's name in that table and
 * hands out an inactive instance, creating one when none is free. An object goes back to the pool
 * by being deactivated. Optional pre-spawning in Update fills each pool up to PreSpawnNum over
 * several frames.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源池
/// </summary> 
public class ResourcePool : MonoBehaviour
{
    #region 单例

    private static ResourcePool _instance;

    /// <summary>
    /// Lazily finds an existing pool in the scene or creates a GameObject that carries one, so the
    /// first access can create the pool.
    /// </summary>
    public static ResourcePool Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (ResourcePool)FindObjectOfType(typeof(ResourcePool));

                if (_instance == null)
                {
                    GameObject singleton = new GameObject();

                    _instance = singleton.AddComponent<ResourcePool>();
                    singleton.name = typeof(ResourcePool).ToString();
                }
                else
                { }
            }

            return _instance;
        }
    }
    #endregion

    public bool IsDontDestroyOnLoad = true;
    private Transform ThisTF;
    private bool IsRectTransform = false;
    /// <summary>
    /// Maps the short name that GetSubString extracts from each listed path to its index in
    /// _Targets; Spawn looks objects up by GameObject.name, so the two must match.
    /// </summary>
    private Dictionary<string, int> TargetDic = new Dictionary<string, int>();
    private TargetClass[] _Targets;
    private List<string> prefabNames;

    [System.NonSerialized]
    public float PreSpawnDelaytime = 0;
    [System.NonSerialized]
    public int PreSpawnNumWithFrame = 1;  //每一帧预加载数量

    private int CurPreSpawnNumWithFrame = 0;
    private int CurPreSpawnTargetsI = 0;
    private bool IsPreSpawn = false;

    private void Awake()
    {
        if (IsDontDestroyOnLoad)
        {
            DontDestroyOnLoad(gameObject);
        }

        ThisTF = transform;
    }

    public void init()
    {
        GetListFile();

        // Must run only once: a second call would hit Dictionary.Add with keys already present and
        // throw.
        _Targets = new TargetClass[prefabNames.Count];
        for (var i = 0; i < _Targets.Length; i++)
        {
            _Targets[i] = new TargetClass();
            // The parent is named with the full listed path, which SetAddObj later loads under
            // Prefab/.
            _Targets[i].ObjParentTF = new GameObject(prefabNames[i]).transform;
            _Targets[i].ObjParentTF.SetParent(ThisTF);

            TargetDic.Add(prefabNames[i].GetSubString("/"), i);
        }
    }

    /// <summary>
    /// 获取列表文件
    /// </summary>
    void GetListFile()
    {
        prefabNames = new List<string>();
        // One entry per line of the PrefabName text asset, in file order.
        TextAsset resText = Resources.Load<TextAsset>("PrefabName");
        System.IO.StringReader txt = new System.IO.StringReader(resText.text);
        string str = txt.ReadLine();
        while (str != null)
        {
            prefabNames.Add(str);
            str = txt.ReadLine();
        }
        txt.Close();
    }

    System.Collections.IEnumerator StartPreSpawn(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        IsPreSpawn = true;
    }

    void Update()
    {
        if (IsPreSpawn)
        {
            CurPreSpawnNumWithFrame = 0;
            // Each pass either adds one instance or moves to the next pool, and both count toward
            // the per-frame limit. With PreSpawnNum 2 and 1 per frame, a pool takes three frames:
            // two adds and one move.
            while (CurPreSpawnNumWithFrame < PreSpawnNumWithFrame)
            {
                if (_Targets[CurPreSpawnTargetsI].SpawnObjs.Count < _Targets[CurPreSpawnTargetsI].PreSpawnNum)
                {
                    _Targets[CurPreSpawnTargetsI].SetAddObj(IsRectTransform);
                }
                else
                {
                    CurPreSpawnTargetsI++;
                    if (CurPreSpawnTargetsI >= _Targets.Length)
                    {
                        IsPreSpawn = false;
                        break;
                    }
                }

                CurPreSpawnNumWithFrame++;
            }
        }
    }


    /// <summary>
    /// 生成/循环(GameObject)
    /// </summary>
    public Transform Spawn(GameObject obj, Vector3 pos, Quaternion rot)
    {
        // Prefabs not in the list are instantiated fresh and are never tracked by the pool.
        if (TargetDic.ContainsKey(obj.name))
        {
            return _Targets[TargetDic[obj.name]].GetSpawn(pos, rot, null, IsRectTransform);
        }
        else
        {
            return (Instantiate(obj, pos, rot) as GameObject).transform;
        }
    }

    /// <summary>
    /// 生成/循环(Prefab)
    /// </summary>
    public Transform Spawn(GameObject obj, Vector3 pos, Quaternion rot, Transform parentTF)
    {
        // No fallback here: a prefab name missing from TargetDic throws KeyNotFoundException.
        return _Targets[TargetDic[obj.name]].GetSpawn(pos, rot, parentTF, IsRectTransform);
    }

    public void SetHideAll()
    {
        for (var i = 0; i < _Targets.Length; i++)
        {
            for (int j = 0; j < _Targets[i].SpawnObjs.Count; j++)
            {
                if (_Targets[i].SpawnObjs[j] != null)
                {
                    if (_Targets[i].SpawnObjs[j].activeInHierarchy)
                    {
                        _Targets[i].SpawnObjs[j].SetActive(false);
                    }
                }
                else
                {
                    // Destroyed entries are removed, and j steps back so the element shifted into
                    // this slot is still checked.
                    _Targets[i].SpawnObjs.RemoveAt(j);
                    j--;
                }
            }
        }
    }

    [System.Serializable]
    public class TargetClass
    {
        /// <summary>
        /// Loaded from Resources on the first SetAddObj, so FixMissObj relies on at least one
        /// earlier SetAddObj.
        /// </summary>
        GameObject Obj;

        [System.NonSerialized]
        public Transform ObjParentTF;
        [System.NonSerialized]
        public List<GameObject> SpawnObjs = new List<GameObject>();

        GameObject TempObj;

        int CurI = 0;
        int StartI = 0;

        public int PreSpawnNum = 2; //预加载数量

        public void SetAddObj(bool isRTF)
        {
            if (Obj == null)
            {
                Obj = Resources.Load("Prefab/" + ObjParentTF.name) as GameObject;
            }

            TempObj = Instantiate(Obj);
            // The suffix is the instance's index in SpawnObjs when it is created.
            TempObj.name += SpawnObjs.Count;
            SetParent(TempObj.transform, ObjParentTF, isRTF);
            SpawnObjs.Add(TempObj.gameObject);
            TempObj.SetActive(false);
        }

        /// <summary>
        /// 修复丢失的对象
        /// </summary>
        Transform FixMissObj(int SpawnObjsI, bool isRTF)
        {
            // Rebuilds a destroyed entry in the same slot so list indexes stay stable.
            TempObj = Instantiate(Obj);
            TempObj.name += SpawnObjsI;
            SetParent(TempObj.transform, ObjParentTF, isRTF);

            TempObj.SetActive(false);

            SpawnObjs[SpawnObjsI] = TempObj;
            return SpawnObjs[SpawnObjsI].transform;
        }

        public Transform GetSpawn(Vector3 pos, Quaternion rot, Transform parentTF, bool isRTF)
        {
            var objTF = GetHideTF(isRTF);  //获取隐藏的物体（Transform）

            // The pose is set before re-parenting. With isRTF false the world pose is kept; with
            // isRTF true the local values are kept relative to the new parent.
            objTF.position = pos;
            objTF.rotation = rot;
            if (parentTF == null)
            {
                // An object last handed out under a caller's parent is moved back under its pool
                // parent.
                if (objTF.transform.parent != ObjParentTF)
                {
                    SetParent(objTF, ObjParentTF, isRTF);
                }
            }
            else
            {
                SetParent(objTF, parentTF, isRTF);
            }

            objTF.gameObject.SetActive(true);

            return objTF;
        }

        void SetParent(Transform selfTF, Transform parentTF, bool isRTF)
        {
            if (isRTF)
            {
                selfTF.SetParent(parentTF, false);
            }
            else
            {
                selfTF.SetParent(parentTF);
            }
        }


        /// <summary>
        /// 获取隐藏（可以用的）的物体
        /// </summary>
        Transform GetHideTF(bool isRTF)
        {
            // Round-robin scan from CurI to the end, then from 0 up to where this call began. With
            // three objects, CurI 1 and only object 2 inactive, object 2 is returned and CurI
            // becomes 3, so the next call wraps to 0.
            StartI = CurI;
            while (CurI < SpawnObjs.Count)
            {
                if (SpawnObjs[CurI])
                {
                    if (!SpawnObjs[CurI].activeInHierarchy)
                    {
                        CurI++;
                        return SpawnObjs[CurI - 1].transform;
                    }
                }
                else
                {
                    // A destroyed slot counts as free: it is rebuilt and returned.
                    CurI++;
                    return FixMissObj(CurI - 1, isRTF);
                }

                CurI++;
            }

            //这里循环是从开始位置到循环开始位置
            CurI = 0;

            while (CurI < StartI)
            {
                if (SpawnObjs[CurI])
                {
                    if (!SpawnObjs[CurI].activeInHierarchy)
                    {
                        CurI++;
                        return SpawnObjs[CurI - 1].transform;
                    }
                }
                else
                {
                    CurI++;
                    return FixMissObj(CurI - 1, isRTF);
                }

                CurI++;
            }

            // When every object is in use, the pool grows by one and the cursor restarts at 0.
            SetAddObj(isRTF);
            CurI = 0;
            return SpawnObjs[SpawnObjs.Count - 1].transform;
        }
    }
}
