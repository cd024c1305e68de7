/*
 * Fires pet bullets from FirePoint on a timer. OnEnable hides the muzzle effect and schedules the
 * first shot delayTm + 0.1 s later. Update then fires every CurFireCD seconds; in burst mode it
 * pauses for SecondShootIntervalTm after each group of SecondShootNum shots. Each shot picks a
 * bullet prefab by weighted roll, spawns it from ResourcePool and hands it the parent RoleBase,
 * damagePoint and specialAttack.
 */
using System;
using PathologicalGames;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class PetAttackBullet : MonoBehaviour
{
    public enum TiltType
    {
        Normal,
        Special
    }
    
    [Serializable]
    public class BulletType
    {
        public GameObject BulletObj;
        [Range(0,1)]
        public float creatMutiple;
    }

    public BulletType[] Bullets;

    public Transform FirePoint;                //子弹生成点
    public Transform fireEffect;               //开火特效
    public AnimaPoint damagePoint;
    public SpecialAttack specialAttack;

    private Transform myTF;                         //当前transform组件

    public float CurFireCD = 0.05f;                   //当前开火特效CD
    
    [NonSerialized]
    public int CurBulletNumber;        //当前子弹数量
    public float delayTm;//开启延迟时间
    
    //是否二连射
    public bool IsSecondShootType;
    [VisibilityWithBoolAttribute("IsSecondShootType", true)]
    public int SecondShootNum;
    [VisibilityWithBoolAttribute("IsSecondShootType", true)]
    public float SecondShootIntervalTm;             //二连射时间间隔
    private float CurSecondIntervalTm;             //当前二连射时间间隔
    private int CurSecondShootNum;             //计数

    private float tempFireCd;//开火特效cd
    public AudioClip AttackAudioClip;
    
	private RoleBase roleBase;

    void Awake()
    {
        myTF = transform;
        roleBase = GetComponentInParent<RoleBase>();
    }

    void Start()
    {
    }

    void OnEnable()
    {
        tempFireCd = delayTm+0.1f; //0.1秒后开启瞄准特效
        fireEffect.gameObject.SetActive(false);          //关闭开火特效
        CurSecondIntervalTm = 0; //二连射当前时间间隔从0开始
        CurSecondShootNum = 0;   //二连射开火特效从第0次开始
        
        
    }

    void Update()
    {
        if (IsSecondShootType)//掌心炮二连射
        {
            //开火特效
            if (CurSecondShootNum >= SecondShootNum)
            {
                // Example: SecondShootNum 2, CurFireCD 0.05 and an interval of 1 give two shots
                // 0.05 s apart, then about a second of silence.
                CurSecondIntervalTm = SecondShootIntervalTm;
                CurSecondShootNum = 0;
            }
            if (CurSecondIntervalTm > 0)
            {
                CurSecondIntervalTm -= Time.deltaTime;
            }
        }

        tempFireCd -= Time.deltaTime;
        // Both timers must run out; tempFireCd keeps falling during a burst pause, so the first
        // shot after the pause fires at once.
        if(tempFireCd <= 0 && CurSecondIntervalTm <= 0)
        {
            fireEffect.gameObject.SetActive(true);//开启特效，当设置自动关闭
            tempFireCd = CurFireCD;
            creatBullet(getBulletType() , FirePoint);//产生子弹，参数依据参数表要求		
            
            CurSecondShootNum++;
        }

    }

    /// <summary>
    /// 宠物子弹按概率创建（同一子弹不同概率对应子弹数列，位置参数未变）
    /// </summary>
    /// <param name="num"></param>
    /// <param name="oriPos"></param>
    private void creatBullet(int num, Transform oriPos)
    {
        var position = oriPos.position;
        
        // Spawn rotation copies the fire point's world orientation.
        GameObject myBullet = ResourcePool.Instance.Spawn(Bullets[num].BulletObj, position, Quaternion.Euler(oriPos.eulerAngles)).gameObject;
	    
	    myBullet.GetComponent<RoleSpawn>().SetInit(roleBase , null, damagePoint, specialAttack );          
        
    }

    private int getBulletType()
    {
        float randomNum = Random.Range(0f, 1f);
        for (int i = 0; i < Bullets.Length; i++)
        {
            // Weighted pick: weights 0.2, 0.5 and 0.3 with a roll of 0.6 skip index 0, leaving
            // 0.4, which index 1 covers. A roll still left after every weight, possible when they
            // sum below it, falls back to index 0.
            if (Bullets[i].creatMutiple >= randomNum)
            {
                return i;
            }
            else
            {
                randomNum -= Bullets[i].creatMutiple;
            }
        }

        return 0;
    }

    void OnDisable()
    {
        fireEffect.gameObject.SetActive(false);//发射完后关闭开火特效
    }
}
