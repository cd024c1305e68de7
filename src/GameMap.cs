/*
 * Draws a progress minimap. The player's marker and one marker per tracked enemy are placed along
 * a horizontal UI bar by mapping world z between the scene objects StartPoint and EndPoint onto
 * the x range from mapStart to mapEnd. Awake finds those objects by name, OnEnable turns this
 * component off if either is missing, Start caches the ranges, and Update repositions the markers
 * every frame. Enemy markers form a pool instantiated from the UI/EnemyMap resource; the pool
 * grows as needed and hides surplus markers instead of destroying them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameMap : MonoBehaviour {

    public Transform posEnermy;
    public Transform posBoss;
    public RectTransform posATM;
    //地图起始位置
    public RectTransform mapStart;
    //地图结束位置
    public RectTransform mapEnd;
    /// <summary>
    /// 地图路程
    /// </summary>
    private float mileage;
    /// <summary>
    /// 地图长度
    /// </summary>
    private float mapLength;
    private UnityEngine.GameObject startPoint;
    private UnityEngine.GameObject endPoint; 
    private float startZ;
    private float endZ;
    private int beforeEnermyCount;

    List<RectTransform> emList;

    private Vector3 tempAtmPos;
    private Vector3 tempEnemyPos;
    void Awake()
    {
        startPoint = UnityEngine.GameObject.Find("StartPoint");
        endPoint = UnityEngine.GameObject.Find("EndPoint");
        emList = new List<RectTransform>();
    }

    void OnEnable()
    {
        if (startPoint == null || endPoint == null)
        {
            gameObject.SetActive(false);
            return;
        }

    }

    // Use this for initialization
    void Start ()
    {
        posBoss.gameObject.SetActive(false);
        mileage = endPoint.transform.position.z - startPoint.transform.position.z;
        startZ = startPoint.transform.position.z;
        mapLength =  mapEnd.anchoredPosition.x - mapStart.anchoredPosition.x;
    }

    // Update is called once per frame
    void Update () {
        UpdateMap();
	}

    void UpdateMap()
    {
        
        if (Player.Instance)
        {
            
            float curZ = Player.Instance.transform.position.z;

            // Example: startZ 0, mileage 200, mapLength 400, mapStart x -200 and player z 50 give
            // x = -200 + 0.25 * 400 = -100. A z outside the range places the marker beyond the
            // ends of the bar.
            tempAtmPos.x = mapStart.anchoredPosition.x + ((curZ - startZ) / mileage) * mapLength;
            tempAtmPos.y = posATM.anchoredPosition.y;
            posATM.anchoredPosition = tempAtmPos;
        }

        //当前地图上敌人位置
        int enCount = 0;
        // Counts normal, flying-shooter, elite and super-elite enemies. Bosses get no marker, and
        // posBoss is hidden in Start.
        for (int i = 0; i < LevelManger.Instance.LevelEnemys.Count; i++)
        {
            if (LevelManger.Instance.LevelEnemys[i].roleBaseType == RoleBaseType.NormalEnemy || LevelManger.Instance.LevelEnemys[i].roleBaseType == RoleBaseType.FlyShoot
                | LevelManger.Instance.LevelEnemys[i].isElite  | LevelManger.Instance.LevelEnemys[i].isSuperElite 
                )   
            {
                enCount++;
            }
        }
        // The pool is adjusted only when the count has changed since the last frame.
        if (enCount == beforeEnermyCount)
        {
            //表示没变化，不需要在创建
        }
        else
        {
            if (enCount - emList.Count > 0)
            {
                // When the count grows, existing markers are reactivated and new ones are created
                // under posEnermy until the pool matches the count.
                for (int i = 0; i < emList.Count; i++)
                {
                    emList[i].gameObject.SetActive(true);
                }
                while (enCount > emList.Count)
                {
                    RectTransform c =(Instantiate(Resources.Load<GameObject>("UI/EnemyMap"))).GetComponent<RectTransform>();
                    c.SetParent(posEnermy);
                    c.transform.localScale = new Vector3(1f, 1f, 1f);
                    c.transform.localPosition = c.transform.position;
                    emList.Add(c);
                }
            }
            else
            {   
                //当前地图敌人数量小于List列表数量
                for (int i = 0; i < emList.Count; i++)
                {
                    emList[i].gameObject.SetActive(true);
                }
                // When the count shrinks, markers from index enCount onward are hidden, so the
                // first enCount markers remain for the enemies.
                for (int i = enCount; i < emList.Count; i++)
                {
                    emList.ToArray()[i].gameObject.SetActive(false);
                }
            }
        }
        beforeEnermyCount = enCount;

        //计算敌人位置
        int index = 0;
        // Markers are assigned in LevelEnemys order, so marker n tracks the n-th counted enemy.
        // Enemy markers reuse the player marker's y.
        foreach (Enemy e in LevelManger.Instance.LevelEnemys)
        {
            if (e.roleBaseType == RoleBaseType.NormalEnemy || e.roleBaseType == RoleBaseType.Boss || e.roleBaseType == RoleBaseType.FlyShoot 
                || e.isElite || e.isSuperElite )
            {
                if (e.roleBaseType == RoleBaseType.Boss)
                {
                    continue;
                }
                float curZ = e.transform.position.z;
                tempEnemyPos.x = mapStart.anchoredPosition.x + ((curZ - startZ) / mileage) * mapLength;
                tempEnemyPos.y = posATM.anchoredPosition.y;
                emList.ToArray()[index].anchoredPosition = tempEnemyPos;
                index++;
            }
        }
    }

  
}
