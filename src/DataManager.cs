/*
 * DataManager is a singleton MonoBehaviour that holds the player's saved progress and keeps it in
 * PlayerPrefs under composed string keys: the character, its weapons and skills, pets, wings,
 * chapter progress per difficulty, stars, gift flags and settings. It also holds lookup tables and
 * prefabs assigned in the inspector. Awake creates the character record, publishes Instance and
 * loads through SetLoadData, which creates any missing nested weapon, skill, pet and wing objects.
 * Awake then optionally unlocks every chapter and saves straight back, so SetLoadData has to run
 * before anything reads or saves those nested arrays. The rest of the class computes combat power
 * from config tables, maps items, drives the tutorial finger and turns ad-video results into
 * rewards, using counters that reset daily.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
/// <summary>
/// Fields marked NonSerialized are skipped by Unity's inspector serialization. The ones that
/// persist go through SetSaveData and SetLoadData instead.
/// </summary>
public class DataManager : MonoBehaviour
{
    [NonSerialized]
    public ObscuredInt maxCombo;//历史最高连击数
    [NonSerialized]
    public ObscuredBool isNoDead;        //无敌模式
    [NonSerialized]
    public ObscuredBool isBeBite;       //是否掉装备
    [NonSerialized]
    public ObscuredBool isBeSwallow;       //是否掉宝物
    [NonSerialized]
    public ObscuredBool isOrganTip;         //查看器官
    [NonSerialized]
    public ObscuredBool isNoHpChangePet;    //不消耗血量让宠物进行攻击的设置
    [NonSerialized]
    public ObscuredBool isBuyQuanJueSeLiBao;    //是否购买了全角色礼包
    /// <summary>
    /// This one has no NonSerialized, so it shows in the inspector, but SetLoadData in Awake
    /// overwrites it with the stored value.
    /// </summary>
    public ObscuredBool isBuyOnePercent;    //是否购买了1%礼包
    [NonSerialized]
    public static DataManager Instance;         //单例

    [NonSerialized]
    public bool isTeachChangePet;       //播放切换宠物教程
    [NonSerialized]
    public bool isTeachLevelUp;       //播放升级教程

    #region 保存加载信息



    #region 保存的人物信息
    /// <summary>
    /// One record per character. Its weapon and skill array elements start null and are created on
    /// demand by SetLoadData.
    /// </summary>
    [Serializable]
    public class SavePlayer
    {
        public ObscuredInt level;      //等级
        public ObscuredInt stageI;      //阶段

        public ObscuredInt weaponI;     //当前装备的刀
        public ObscuredInt petI;//当前装备的宠物
        public bool isHave;     //是否拥有
        public bool isUse;     //是否使用

        /// <summary>
        /// Three weapon slots per character, which matches the i * 3 + weaponI row used for the
        /// equip config in GetPower.
        /// </summary>
        public WeaponProperty[] saveWeapons = new WeaponProperty[3];
        /// <summary>
        /// Six skill levels are saved and loaded, but GetPower sums only the first three.
        /// </summary>
        public SkillProperty[] saveSkills = new SkillProperty[6];
    }

    [Serializable]
    public class WeaponProperty
    {
        public ObscuredInt weaponId;
        public ObscuredInt weaponLevel;     //等级
        public ObscuredInt weaponStageI;    //阶段
        public ObscuredBool isHave;    //是否拥有
        public ObscuredBool isTempUse;    //是否持有
    }
    /// <summary>
    /// Pet record. Its three skill slots are created and defaulted to level 1 by SetLoadData.
    /// </summary>
    [Serializable]
    public class PetProperty
    {
        public ObscuredInt petLevel;      //等级
        public ObscuredInt petStageI;      //阶段


        public ObscuredBool isHave;    //是否拥有
        public ObscuredBool isTempUse;    //是否持有
        public SkillProperty[] saveSkills = new SkillProperty[3];
    }

    [Serializable]
    public class HallowProperty
    {
        public ObscuredInt hallowLevel;      //等级

        public ObscuredBool isHave;    //是否拥有
        public ObscuredBool isTempUse;    //是否持有
    }

    /// <summary>
    /// Holds a single level. SetLoadData defaults it to 1 when no saved value exists.
    /// </summary>
    public class SkillProperty
    {
        public ObscuredInt skillLevel;                    // 等级
    }
    [NonSerialized]
    public SavePlayer[] _savePlayers = new SavePlayer[1];       //保存的人物信息

    [NonSerialized]
    public PetProperty[] _savePets = new PetProperty[1];         //保存的宠物信息
    [NonSerialized]
    public HallowProperty[] _saveHallows = new HallowProperty[5];

    /// <summary>
    /// Sizes chapterStars in Awake. A full unlock passes ChapterMaxNum - 1, the last chapter index,
    /// so 20 becomes 19.
    /// </summary>
    public int ChapterMaxNum = 20;
    [NonSerialized]
    public int[] passChapters = new int[3] { -1, -1, -1 };      //R,SR,SSR模式下保存的关卡

    [NonSerialized]
    public bool isFirstHurt = true;       //判断是否是玩家第一次受到伤害
    [NonSerialized]
    public bool isFirstQte = true;       //判断是否是玩家第一次触发qte
    [NonSerialized]
    public bool[] isPlaySkill2 = new bool[5];       //判断是否是玩家用了2技能

    /// <summary>
    /// Read and written only for the current difficulty, through the selectChapterI property.
    /// </summary>
    public int[] selectChapterIs = new int[3] {0,0,0};     //R,SR,SSR模式下,当前选择的关卡
    [NonSerialized]
    public bool isShowSecondSure = true;//第二个二次弹窗是否展示    
    [NonSerialized]
    public int beforeSelectChapterI = -1;//记录之前关卡的数值

    [NonSerialized]
    public int[] chapterStars;      //每个关卡获得的星数

    /// <summary>
    /// Filled by LoadGiftConfig in Start. Each gift config key maps to that gift's parsed list of
    /// items.
    /// </summary>
    public Dictionary<int, List<itemGet>> giftDataConfig = new Dictionary<int, List<itemGet>>();           //礼包数据


    #endregion
    #endregion

    [NonSerialized]
    public int curChapterDiff;      //当前挑战的章节难度
    /// <summary>
    /// Example: with curChapterDiff = 1, reading returns passChapters[1] and assigning writes the
    /// same slot.
    /// </summary>
    public int savePassChapterI     //每个难度模式下保存的进度
    {
        get
        {
            return passChapters[curChapterDiff];         //获取该难度保存的通关记录
        }
        set { passChapters[curChapterDiff] = value; }    //设置该难度保存的通关记录
    }

    /// <summary>
    /// Always reads slot 0, whatever curChapterDiff is.
    /// </summary>
    public int normalSavePassChapterI
    {
        get
        {
            return passChapters[0];         //获取普通模式保存的通关记录
        }
    }
    [NonSerialized]
    public int curPlayerI;          //当前担当的角色编号

    [NonSerialized]
    public int curPetI;      //当前装备的宠物编号

    /// <summary>
    /// Same indexing as savePassChapterI, but over selectChapterIs.
    /// </summary>
    public int selectChapterI      //每个难度模式下保存的进度
    {
        get
        {
            return selectChapterIs[curChapterDiff];         //获取该难度保存的选择记录
        }
        set { selectChapterIs[curChapterDiff] = value; }    //设置该难度保存的选择记录
    }

    public GameObject xueHun;       //血魂的prefab
    public GameObject BiontHpObj;       //怪物头顶上的血条
    public GameObject CoinObj;       //金币的prefab
    public GameObject timeReduceObj;     //缩短复活时间的prefab
    public Pool UIPool;             //buff池

    #region 不同种伤害显示的字
    public GameObject getHurtPrefab;       //受伤的字
    public GameObject damagePrefab;       //普通伤害的字
    public GameObject critPrefab;       //暴击伤害的字
    public GameObject TipsPrefab;       //文字提示
    public GameObject HpAddPrefab; //加血显示字
    public GameObject upTips;   //升级提示
    public GameObject videoTip;//视频播放提示

    public Color hurtColor;     //受伤的颜色
    public Color normalColor;     //伤伤的颜色
    #endregion

    [NonSerialized]
    public bool isCanSetPetTip;
    [NonSerialized]
    public int controlKind;//操作方式：0-摇杆操作 1-陀螺仪操作 2-滑动操作
    [NonSerialized]
    public int curReviveNum = 0;//合金弹头玩家当前复活次数

    #region 结算相关数据
    [NonSerialized]
    public float gameStartTm = 0;//进入游戏时间
    [NonSerialized]
    public float passGameUseTime = 0;//一关花费的时间
    [NonSerialized]
    public int coinsGetInGame = 0;//游戏中获得的金币
    #endregion

    public int lastSelectPet;//上一次选择的宠物

    #region 礼包界面相关字段
    [NonSerialized]
    public bool[] receiveBox;     //礼包界面是否已领取
    [NonSerialized]
    public bool isVipby;
    [NonSerialized]
    public bool isVipzz;
    [NonSerialized]
    public bool hasCharge;
    public bool isAllPetBuy;
    #endregion

    public RoleSkillSprite[] playerSkillSprite;//人物技能的icon
    public RoleSkillSprite[] petSkillSprite;//宠物技能的icon
    public bool ShowBtUI;//角色界面是否显示技能介绍
    #region 选择界面，触发礼包的字段
    [NonSerialized]
    public bool isCGGift;                       //过场动画礼包
    [NonSerialized]
    public bool isOneRoleGift;                  //解锁角色火箭筒
    [NonSerialized]
    public bool isTwoRoleChoose;                //解锁角色镰刀
    [NonSerialized]
    public bool isTwoPetGift;                   //解锁宠物
    [NonSerialized]
    public bool isThreePetChoose;               //解锁宠物
    [NonSerialized]
    public bool isFourRoleGift;                 //解锁角色激光剑
    #endregion

    public bool isPaying;
    [NonSerialized]
    public bool isShowOnePercent;//是否显示1%的按钮
    [NonSerialized]
    public bool isShopShowOnePercent;//商店界面显示1%的按钮红点
    [NonSerialized]
    public bool isShowSecondPopup;//钻石不足界面是否显示新手基金选项
    [NonSerialized]
    public bool isStopEnterMobileBack;

    //选关界面中Jsgift的按钮上“New”实现
    public bool isjsGiftShowNewImage;
    //二次弹窗版本号处理：若版本号小于当前版本号+1，强制弹出
    public bool versionNumberPop;

    public PayConfig[] PayConfigItems;
    #region 序章子弹buff生成的粒子特效和数值
    public BiontBuffNum[] BiontDebuffNums;//序章子弹buff字典
    #endregion

    #region 点击怪物受伤效果
    /// <summary>
    /// Exposed through the HurtEffectCount property below.
    /// </summary>
    private int hurtEffectCount;
    public HurtEffect[] hurtEffects;//受伤效果字典
    #endregion

    #region 玩家攻击敌人的音效
    public HitAudioClip[] HitAudioClips;//玩家攻击敌人音效字典
    #endregion

    public GameObject teachFinger;//教程手指
    /// <summary>
    /// Only the most recent finger is tracked. Each ShowFinger call replaces this reference.
    /// </summary>
    private GameObject fingerClone;//手指克隆体

    #region 视频相关记录
    /// <summary>
    /// Set by the ad-result branches and returned by OnVideoGiftPackgeClick.
    /// </summary>
    private bool isLookSuccess;//是否观看成功，观看间隔做特殊处理

    [Tooltip("选人界面看视频次数")]
    public int appointVideoCntConfig;
    [Tooltip("胜利界面看视频双倍奖励的次数")]
    public int doubleAwardVideoShowCntConfig;
    [Tooltip("商城界面看视频次数")]
    public int ShopVideoShowCntConfig;
    [Tooltip("复活界面看视频次数")]
    public int ReviveVideoShowCntConfig;
    [Tooltip("金币二次弹窗看视频的次数")]
    public int JinBiTanChuangVideoShowCntConfig;
    [Tooltip("钻石二次弹窗看视频的次数")]
    public int ZuanShiTanChuangVideoShowCntConfig;

    /// <summary>
    /// Compared with DateTime.Now.DayOfYear in GetAdvertisementInfo to decide on the daily reset.
    /// </summary>
    [NonSerialized]
    public int saveLastPayDayOfYear;//选人界面看次数用到，隔天重置为0
    [NonSerialized]
    public int curReviveVideoCnt;//当前复活界面已经看的视频
    [NonSerialized]
    public int curShopJinBiVideoCnt;//商城界面当前已看的金币视频次数
    [NonSerialized]
    public int curShopZuanShiVideoCnt;//商城界面当前已看的钻石视频次数
    [NonSerialized]
    public int curAppointPanelShowCnt;//选人界面当前已看视频次数
    [NonSerialized]
    public int curDoubleAwardVideoCnt;//胜利界面中双倍奖励已看次数
    [NonSerialized]
    public int curJinBiTanChuangVideoShowCnt;//金币二次弹窗已看视频次数
    [NonSerialized]
    public int curZuanShiTanChuangVideoShowCnt;//钻石二次弹窗已看视频次数
    /// <summary>
    /// Twenty per-chapter revive counts. They load with a default of 1 and go back to 1 on a day
    /// change.
    /// </summary>
    public int[] chapterReviveVideoCnt = new int[20];//每个关卡的复活视频次数，每日凌晨清零
    #endregion

    itemGet[] itemGetNews;//弹出框中 看视频后需弹出 钻石获取提示
    private List<char> replaceChars;
    /// <summary>
    /// Static, length 1, one power value per character. GetPower writes it using the same index as
    /// _savePlayers.
    /// </summary>
    public static int[] fighterPower = new int[1];//战力
    private void Awake()
    {
        // Sized before SetLoadData because the load loops run over these array lengths.
        chapterStars = new int[ChapterMaxNum];
        receiveBox = new bool[6];

        // Only the top-level character records are created here. SetLoadData creates the nested
        // weapon and skill objects.
        for (int i = 0; i < _savePlayers.Length; i++)
        {
            _savePlayers[i] = new SavePlayer();
        }
        // Must come before AllUnLock, which writes through DataManager.Instance.
        Instance = this;
        SetLoadData();              //加载数据

        #region 通过gm工具 使得所有章节解锁
        if (InitSet.instance.isPassAllChapter)
        {
            // Passes the last chapter index, so every difficulty reaches the final chapter.
            AllUnLock(ChapterMaxNum - 1);
        }
        #endregion

        // Saving right after loading writes back the defaults applied during load, plus any unlock
        // above.
        SetSaveData();//进入游戏调用保存，目的：通过gm工具解锁所有章节后数据能跟着保存
        InitServerData();

        Screen.sleepTimeout = -1;//休眠时间：-1 永不休眠，-2 使用系统设置值

        // Loads the ad-video counters and applies the daily reset.
        GetAdvertisementInfo();
    }

    private void Start()
    {
        // Adds into giftDataConfig with Dictionary.Add, so a second call would throw on the
        // duplicate keys.
        LoadGiftConfig();
    }

    /// <summary>
    /// Sets every difficulty's progress to appointChapter and resets several tutorial and setting
    /// flags; it does not save, which is left to the callers. Example: appointChapter 19 gives
    /// passChapters {19, 19, 19}. It leaves curChapterDiff at 0, whatever the difficulty was
    /// before.
    /// </summary>
    public void AllUnLock(int appointChapter)
    {
        for (int i = 0; i < passChapters.Length; i++)
        {
            // The property writes through curChapterDiff, so the index is switched before each
            // assignment.
            curChapterDiff = i;
            savePassChapterI = appointChapter;
        }
        curChapterDiff = 0;
        isNoDead = false;
        isFirstHurt = false;
        isFirstQte = false;
        isTeachLevelUp = true;
        isTeachChangePet = true;
        isBeBite = true;
        isBeSwallow = true;
        isOrganTip = true;
        isNoHpChangePet = true;
        isBuyOnePercent = false;
        DataManager.Instance.controlKind = 1;

        // Keeps the first pet owned after an unlock.
        if (!_savePets[0].isHave)
        {
            _savePets[0].isHave = true;
        }
    }


    /// <summary>
    /// Writes all progress under composed keys; player 0, weapon slot 2, level becomes
    /// "Player0SaveWeaponI2Level". It dereferences every nested weapon, skill, pet and wing
    /// element, so SetLoadData must have created them first.
    /// </summary>
    public void SetSaveData()
    {
        #region 人物的数据保存
        for (int i = 0; i < _savePlayers.Length; i++)       //保存人物信息
        {
            PlayerPrefs.SetInt("Player" + i + "Level", _savePlayers[i].level);
            PlayerPrefs.SetInt("Player" + i + "Stage", _savePlayers[i].stageI);
            // Booleans are stored as 1 or 0, and SetLoadData reads them back with == 1.
            PlayerPrefs.SetInt("Player" + i + "IsHave", _savePlayers[i].isHave ? 1 : 0);
            PlayerPrefs.SetInt("Player" + i + "IsUse", _savePlayers[i].isUse ? 1 : 0);


            for (int j = 0; j < _savePlayers[i].saveWeapons.Length; j++)       //保存人物拥有的武器等级
            {
                PlayerPrefs.SetInt("Player" + i + "SaveWeaponI" + j + "Level", _savePlayers[i].saveWeapons[j].weaponLevel);
                PlayerPrefs.SetInt("Player" + i + "SaveWeaponI" + j + "StageI", _savePlayers[i].saveWeapons[j].weaponStageI);
                PlayerPrefs.SetInt("Player" + i + "SaveWeaponI" + j + "IsHave", _savePlayers[i].saveWeapons[j].isHave ? 1 : 0);
                // Keys are case-sensitive. "isTempUse" is lower-case here and in SetLoadData,
                // while "IsHave" is capitalised, so both sides must stay identical.
                PlayerPrefs.SetInt("Player" + i + "SaveWeaponI" + j + "isTempUse", _savePlayers[i].saveWeapons[j].isTempUse ? 1 : 0);
            }

            for (int k = 0; k < _savePlayers[i].saveSkills.Length; k++)       //保存人物拥有的技能等级
            {
                PlayerPrefs.SetInt("Player" + i + "SaveSkillI" + k + "Level", _savePlayers[i].saveSkills[k].skillLevel);
            }

            PlayerPrefs.SetInt("Player" + i + "WeaponI", _savePlayers[i].weaponI);
            PlayerPrefs.SetInt("Player" + i + "PetI", _savePlayers[i].petI);
        }
        #endregion
        #region 宠物的数据保存
        for (int i = 0; i < _savePets.Length; i++)       //保存宠物信息
        {
            PlayerPrefs.SetInt("SavePetI" + i + "Level", _savePets[i].petLevel);      //等级
            PlayerPrefs.SetInt("SavePetI" + i + "StageI", _savePets[i].petStageI);      //阶段
            PlayerPrefs.SetInt("SavePetI" + i + "IsHave", _savePets[i].isHave ? 1 : 0);     //是否拥有
            PlayerPrefs.SetInt("SavePetI" + i + "isTempUse", _savePets[i].isTempUse ? 1 : 0);    //是否招出
            for (int j = 0; j < _savePets[i].saveSkills.Length; j++)       //宠物技能
            {
                PlayerPrefs.SetInt("SavePetI" + i + "SaveSkillI" + j + "Level", _savePets[i].saveSkills[j].skillLevel); //技能等级
            }
        }
        #endregion

        #region 翅膀信息
        for (int i = 0; i < _saveHallows.Length; i++)       //保存翅膀信息
        {
            PlayerPrefs.SetInt("SaveHallowI" + i + "Level", _saveHallows[i].hallowLevel);      //等级

            PlayerPrefs.SetInt("SaveHallowI" + i + "IsHave", _saveHallows[i].isHave ? 1 : 0);     //是否拥有
            PlayerPrefs.SetInt("SaveHallowI" + i + "isTempUse", _saveHallows[i].isTempUse ? 1 : 0);    //是否招出
        }
        #endregion

        for (int i = 0; i < chapterStars.Length; i++)          //保存评价的星数
        {
            // "chapter{i}Stars" is separate from the "chapter{i}ReviveVideo" keys used for the ad
            // counters.
            PlayerPrefs.SetInt("chapter" + i + "Stars", chapterStars[i]);
        }
        for (int i = 0; i < receiveBox.Length; i++)          //保存是否获得了礼包
        {
            PlayerPrefs.SetInt("receive" + i + "Box", receiveBox[i] ? 1 : 0);
        }
        for (int i = 0; i < passChapters.Length; i++)          //保存不同难度下的关卡
        {
            PlayerPrefs.SetInt("savePassChapter" + i, passChapters[i]);
        }

        PlayerPrefs.SetInt("controlKind", controlKind);
        PlayerPrefs.SetInt("isNoDead", isNoDead ? 1 : 0);
        PlayerPrefs.SetInt("isVipby", isVipby ? 1 : 0);
        PlayerPrefs.SetInt("isVipzz", isVipzz ? 1 : 0);
        PlayerPrefs.SetInt("hasCharge", hasCharge ? 1 : 0);
        PlayerPrefs.SetInt("isBeBite", isBeBite ? 1 : 0);
        PlayerPrefs.SetInt("isBeSwallow", isBeSwallow ? 1 : 0);
        PlayerPrefs.SetInt("isOrganTip", isOrganTip ? 1 : 0);
        PlayerPrefs.SetInt("isNoHpChangePet", isNoHpChangePet ? 1 : 0);
        PlayerPrefs.SetInt("isBuyQuanJueSeLiBao", isBuyQuanJueSeLiBao ? 1 : 0);
        PlayerPrefs.SetInt("isBuyOnePercent", isBuyOnePercent ? 1 : 0);
        PlayerPrefs.SetInt("isTeachLevelUp", isTeachLevelUp ? 1 : 0);
        PlayerPrefs.SetInt("isTeachChangePet", isTeachChangePet ? 1 : 0);
        PlayerPrefs.SetInt("isAllPetBuy", isAllPetBuy ? 1 : 0);
        for (int i = 0; i < isPlaySkill2.Length; i++)
        {
            PlayerPrefs.SetInt("isPlaySkill2" + i, isPlaySkill2[i] ? 1 : 0);
        }
    }

    /// <summary>
    /// Loads every saved value. Missing keys default to 1 for levels, stages and skills, 0 or false
    /// for flags, -1 for chapter progress and true for isNoDead. Null nested objects are created
    /// before assignment, so a fresh install ends up with a fully populated object graph.
    /// </summary>
    public void SetLoadData()
    {
        #region 人物的数据加载
        for (int i = 0; i < _savePlayers.Length; i++)          //加载人物信息
        {
            _savePlayers[i].level = PlayerPrefs.GetInt("Player" + i + "Level", 1);              //加载等级
            _savePlayers[i].stageI = PlayerPrefs.GetInt("Player" + i + "Stage", 1);             //加载阶段
            // No default is given, so PlayerPrefs returns 0 and the flag loads as false.
            _savePlayers[i].isHave = PlayerPrefs.GetInt("Player" + i + "IsHave") == 1 ? true : false; //加载是否拥有
            _savePlayers[i].isUse = PlayerPrefs.GetInt("Player" + i + "IsUse", 0) == 1 ? true : false; //加载是否出战

            for (int j = 0; j < _savePlayers[i].saveWeapons.Length; j++)          //加载人物拥有的武器等级
            {
                if (_savePlayers[i].saveWeapons[j] == null)
                {
                    _savePlayers[i].saveWeapons[j] = new WeaponProperty();
                }
                _savePlayers[i].saveWeapons[j].weaponLevel = PlayerPrefs.GetInt("Player" + i + "SaveWeaponI" + j + "Level", 1);
                _savePlayers[i].saveWeapons[j].weaponStageI = PlayerPrefs.GetInt("Player" + i + "SaveWeaponI" + j + "StageI", 1);
                // Weapon slot 0 is always owned, whatever was stored.
                if (j == 0)
                {
                    _savePlayers[i].saveWeapons[j].isHave = true;
                }
                else
                {
                    _savePlayers[i].saveWeapons[j].isHave = PlayerPrefs.GetInt("Player" + i + "SaveWeaponI" + j + "IsHave") == 1 ? true : false;
                }
                _savePlayers[i].saveWeapons[j].isTempUse = PlayerPrefs.GetInt("Player" + i + "SaveWeaponI" + j + "isTempUse") == 1 ? true : false;
            }
            for (int k = 0; k < _savePlayers[i].saveSkills.Length; k++)          //加载人物拥有的技能等级
            {
                if (_savePlayers[i].saveSkills[k] == null)
                {
                    _savePlayers[i].saveSkills[k] = new SkillProperty();
                }
                _savePlayers[i].saveSkills[k].skillLevel = PlayerPrefs.GetInt("Player" + i + "SaveSkillI" + k + "Level", 1);
            }

            // Defaults to 0, so the equipped weapon falls back to slot 0, which is always owned.
            _savePlayers[i].weaponI = PlayerPrefs.GetInt("Player" + i + "WeaponI");             //当前装备的刀
            _savePlayers[i].petI = PlayerPrefs.GetInt("Player" + i + "PetI");//当前装备的宠物
        }
        #endregion

        #region 宠物的数据加载
        for (int i = 0; i < _savePets.Length; i++)          //加载宠物信息
        {
            if (_savePets[i] == null)
            {
                _savePets[i] = new PetProperty();
            }
            _savePets[i].petLevel = PlayerPrefs.GetInt("SavePetI" + i + "Level", 1);      //等级
            _savePets[i].petStageI = PlayerPrefs.GetInt("SavePetI" + i + "StageI", 1);      //阶段

            _savePets[i].isHave = PlayerPrefs.GetInt("SavePetI" + i + "IsHave") == 1 ? true : false;     //是否拥有
            _savePets[i].isTempUse = PlayerPrefs.GetInt("SavePetI" + i + "isTempUse") == 1 ? true : false;    //是否招出

            for (int j = 0; j < _savePets[i].saveSkills.Length; j++)       //宠物技能
            {
                if (_savePets[i].saveSkills[j] == null)
                {
                    _savePets[i].saveSkills[j] = new SkillProperty();
                }
                _savePets[i].saveSkills[j].skillLevel = PlayerPrefs.GetInt("SavePetI" + i + "SaveSkillI" + j + "Level", 1); //技能等级
            }
        }
        #endregion

        #region 翅膀
        for (int i = 0; i < _saveHallows.Length; i++)          //加载翅膀信息
        {
            if (_saveHallows[i] == null)
            {
                _saveHallows[i] = new HallowProperty();
            }
            _saveHallows[i].hallowLevel = PlayerPrefs.GetInt("SaveHallowI" + i + "Level", 1);      //等级

            _saveHallows[i].isHave = PlayerPrefs.GetInt("SaveHallowI" + i + "IsHave") == 1 ? true : false;     //是否拥有
            _saveHallows[i].isTempUse = PlayerPrefs.GetInt("SaveHallowI" + i + "isTempUse") == 1 ? true : false;    //是否招出
        }
        #endregion

        for (int i = 0; i < chapterStars.Length; i++)          //评价的星数
        {
            // The array's current value is the fallback, so unsaved chapters keep 0.
            chapterStars[i] = PlayerPrefs.GetInt("chapter" + i + "Stars", chapterStars[i]);
        }
        for (int i = 0; i < receiveBox.Length; i++)          //礼包的领取情况
        {
            receiveBox[i] = PlayerPrefs.GetInt("receive" + i + "Box", 0) == 1 ? true : false;
        }
        for (int i = 0; i < passChapters.Length; i++)          //不同难度下保存的记录
        {
            // -1 when nothing is saved, meaning no chapter passed on that difficulty.
            passChapters[i] = PlayerPrefs.GetInt("savePassChapter" + i, -1);
        }
        // Guarantees at least the first character is owned after every load.
        if (!_savePlayers[0].isHave)
        {
            _savePlayers[0].isHave = true;
        }

        if (!_savePets[0].isHave)
        {
            _savePets[0].isHave = true;
        }

        controlKind = PlayerPrefs.GetInt("controlKind", 0);
        // Unlike the other flags, the default here is 1, so a fresh install starts with this on.
        isNoDead = (PlayerPrefs.GetInt("isNoDead", 1) == 1) ? true : false;
        isVipby = PlayerPrefs.GetInt("isVipby", 0) == 1 ? true : false;
        isVipzz = PlayerPrefs.GetInt("isVipzz", 0) == 1 ? true : false;
        hasCharge = PlayerPrefs.GetInt("hasCharge", 0) == 1 ? true : false;
        isBeBite = (PlayerPrefs.GetInt("isBeBite", 0) == 1) ? true : false;
        isBeSwallow = (PlayerPrefs.GetInt("isBeSwallow", 0) == 1) ? true : false;
        isOrganTip = (PlayerPrefs.GetInt("isOrganTip", 0) == 1) ? true : false;
        isNoHpChangePet = (PlayerPrefs.GetInt("isNoHpChangePet", 0) == 1) ? true : false;
        isBuyQuanJueSeLiBao = (PlayerPrefs.GetInt("isBuyQuanJueSeLiBao", 0) == 1) ? true : false;
        isBuyOnePercent = (PlayerPrefs.GetInt("isBuyOnePercent", 0) == 1) ? true : false;
        isAllPetBuy = PlayerPrefs.GetInt("isAllPetBuy", 0) == 1 ? true : false;
        isTeachLevelUp = PlayerPrefs.GetInt("isTeachLevelUp", 0) == 1 ? true : false;
        isTeachChangePet = PlayerPrefs.GetInt("isTeachChangePet", 0) == 1 ? true : false;
        for (int i = 0; i < isPlaySkill2.Length; i++)
        {
            isPlaySkill2[i] = PlayerPrefs.GetInt("isPlaySkill2" + i, 0) == 1 ? true : false;
        }
    }

    /// <summary>
    /// Recomputes fighterPower for each character. Owned pets add their attack and life to running
    /// totals and a petBasic score. Owned wings add percentage boosts. The equipped weapon's config
    /// is looked up by character row, stage and level. Example with atkBonus 100, lifeBonus 1000,
    /// crit rate 0.1, crit damage 0.5, dodge 0.05, skill sum 3 and petBasic 200: 600 + 400 + 60 +
    /// 25 + 30 + 20 = 1135.
    /// </summary>
    public void GetPower()
    {
        int atk = 0;
        int life = 0;
        double petBasic = 0;

        //宠物面板属性加成
        for (int j = 0; j < Instance._savePets.Length; j++)       //遍历宠物
        {
            // Unowned pets add nothing.
            if (! Instance._savePets[j].isHave) continue;
            // The pet config is indexed by pet slot and then by the stored pet level.
            Pet_Data petData = ConfigData.Instance().petConfigData[j][Instance._savePets[j].petLevel];
            atk += petData.atk;
            life += petData.life;
            // The same shape as the character formula, per pet: life * 0.6 + atk * 4 + the
            // expected crit bonus + the table's petBasic.
            petBasic += petData.life * 0.6 + petData.atk * 4 + petData.atk * 4 * (1 + petData.critDamage) * petData.critRate + petData.petBasic;
        }

        for (int i = 0; i < fighterPower.Length; i++)
        {
            float atkPercent = 0;//翅膀攻击加成（少）
            float critDamagePercent = 0;//翅膀暴伤加成
            float critRatePercent = 0;//翅膀暴率加成
            float dodgeRatePercent = 0;//翅膀闪避加成（少）
            Hero_Data heroData = ConfigData.Instance().roleConfigData[i][Instance._savePlayers[i].level];

            for (int j = 0; j < Instance._saveHallows.Length; j++)       //遍历翅膀，获取加成
            {
                // Wing bonuses are summed as fractions, so two wings at 0.1 each give a 1.2
                // multiplier.
                if (!Instance._saveHallows[j].isHave) continue;//未激活翅膀不加属性
                HallowData hallowData = ConfigData.Instance().hallowConfigData[j][Instance._saveHallows[j].hallowLevel];
                atkPercent += hallowData.atkAddPercent;
                critDamagePercent += hallowData.critDamageAddPercent;
                critRatePercent += hallowData.critRateAddPercent;
                dodgeRatePercent += hallowData.dodgeRateAddPercent;
            }

            #region 基础属性
            // Row i * 3 + weaponI picks one of the character's three weapons. The stored stage and
            // level then pick the entry within that row.
            Equip_Data curEquipData = ConfigData.Instance().equipConfigData[i * 3 + Instance._savePlayers[i].weaponI][Instance._savePlayers[i].saveWeapons[Instance._savePlayers[i].weaponI].weaponStageI][Instance._savePlayers[i].saveWeapons[Instance._savePlayers[i].weaponI].weaponLevel];
            // atk / 10 is integer division, while life / 10d is floating; pet attack 25 adds 2,
            // but pet life 25 adds 2.5.
            double atkBonus    = heroData.atk * (1 + atkPercent) + curEquipData.atkAdd + atk / 10;
            double lifeBonus   = heroData.life * (1 + atkPercent) + curEquipData.lifeAdd + life / 10d;
            double criteBouns  = heroData.critRate * (1 + critRatePercent) + curEquipData.critRateAdd;
            double critdBonus  = heroData.critDamage * (1 + critDamagePercent) + curEquipData.critDamageAdd;
            double dodgeBonus  = heroData.dodgeRate * (1 + dodgeRatePercent) + curEquipData.dodgeRateAdd;
            double skillBouns  = Instance._savePlayers[i].saveSkills[0].skillLevel + Instance._savePlayers[i].saveSkills[1].skillLevel + Instance._savePlayers[i].saveSkills[2].skillLevel; 
            #endregion
            // Math.Round uses banker's rounding by default, so 1134.5 becomes 1134 before the int
            // cast.
            fighterPower[i] = (int)Math.Round(lifeBonus * 0.6 + atkBonus * 4 + atkBonus * 4 * (1 + critdBonus) * criteBouns 
                                              + dodgeBonus * 500 + skillBouns * atkBonus/10 + petBasic/10);
        }
    }

    /// <summary>
    /// Ignores id and always returns LYX.
    /// </summary>
    public ItemIdEnum GetPlayerItemId(int id)
    {
        ItemIdEnum itemId = ItemIdEnum.LYX;
        return itemId;
    }

    /// <summary>
    /// Ignores playerId and reads character 0's first weapon. For slot 0, stage 2 gives Sword0_1
    /// and stage 3 gives Sword0_2; any other stage keeps Sword0_0. Slot 1 gives Sword1, and every
    /// other slot gives Sword2.
    /// </summary>
    public ItemIdEnum GetWeaponItemId(int playerId, int weaponI)
    {
        ItemIdEnum itemId = ItemIdEnum.Sword0_0;
        if (weaponI == 0)
        {
            if (Instance._savePlayers[0].saveWeapons[0].weaponStageI == 1)
            {
                itemId = ItemIdEnum.Sword0_0;
            }
            if (Instance._savePlayers[0].saveWeapons[0].weaponStageI == 2)
            itemId = ItemIdEnum.Sword0_1;
            if (Instance._savePlayers[0].saveWeapons[0].weaponStageI == 3)
                itemId = ItemIdEnum.Sword0_2;
        }
        else if (weaponI == 1)
        {
            itemId = ItemIdEnum.Sword1;
        }
        else
        {
            itemId = ItemIdEnum.Sword2;
        }

        return itemId;
    }

    #region 获取怪物受到不同buff的视觉效果
    [Serializable]
    public class BuffEffect
    {
        public AttackBuff attackBuff;
        [VisibilityWithEnum("attackBuff", false, (int)AttackBuff.bleed, (int)AttackBuff.sand)]
        public GameObject effect;
        [VisibilityWithEnum("attackBuff", false, (int)AttackBuff.bleed)]
        public float debuffTm;
        [VisibilityWithEnum("attackBuff", true, (int)AttackBuff.burn, (int)AttackBuff.poison)]
        public float intervalTm;
        [VisibilityWithEnum("attackBuff", true, (int)AttackBuff.burn, (int)AttackBuff.poison, (int)AttackBuff.fire, (int)AttackBuff.sand)]
        public float numBase;
        [VisibilityWithEnum("attackBuff", true, (int)AttackBuff.burn, (int)AttackBuff.poison, (int)AttackBuff.fire, (int)AttackBuff.sand)]
        public float numAddWithLevel;
    }

    [Serializable]
    public class BiontBuffNum
    {
        public BiontType biontType;
        public BuffEffect[] BuffEffects;
    }

    /// <summary>
    /// 获取怪物buff视觉效果
    /// </summary>
    /// <param name="biontType"></param>
    /// <returns></returns>
    public BuffEffect[] getDebuffEffects(BiontType biontType)
    {
        for (int i = 0; i < BiontDebuffNums.Length; i++)
        {
            if (biontType == BiontDebuffNums[i].biontType)
            {
                return BiontDebuffNums[i].BuffEffects;
            }
        }
        return null;
    }
    #endregion

    #region 点击怪物 受伤的反馈效果
    public int HurtEffectCount
    {
        get { return hurtEffectCount; }
        set { hurtEffectCount = value; }
    }

    [Serializable]
    public class HurtEffect
    {
        public HurtEffectType hurtEffectType;
        public GameObject[] effects;
    }

    /// <summary>
    /// 取出怪物受伤反馈
    /// </summary>
    /// <param name="hurtEffectType"></param>
    /// <returns></returns>
    public GameObject GetHurtEffect(HurtEffectType hurtEffectType, int hurtEffectI)
    {
        for (int i = 0; i < hurtEffects.Length; i++)
        {
            if (hurtEffectType == hurtEffects[i].hurtEffectType)
            {
                return hurtEffects[i].effects[hurtEffectI];
            }
        }
        return null;
    }
    #endregion

    #region //玩家攻击敌人的音效
    [Serializable]
    public class HitAudioClip
    {
        public PlayerHitAudioClip hitACType;
        public AudioClip hitAC;
    }

    /// <summary>
    /// 取出玩家攻击敌人的音效
    /// </summary>
    /// <param name="hitACType"></param>
    /// <returns></returns>
    public AudioClip GetHitAc(PlayerHitAudioClip hitACType)
    {
        for (int i = 0; i < HitAudioClips.Length; i++)
        {
            if (hitACType == HitAudioClips[i].hitACType)
            {
                return HitAudioClips[i].hitAC;
            }
        }
        return null;
    }
    #endregion

    /// <summary>
    /// Returns without doing anything unless the current difficulty is 0. The panel is opened
    /// before it is fetched, so GetUIObject can find it.
    /// </summary>
    public void SetStartTeach(TeachStep teachStep)//开启新手引导
    {
        //emmm,目前只有序章有新手引导
        if (curChapterDiff != 0) return;
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTutorial); //设置新手引导的界面
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial).GetComponent<PanelTutorial>().SetStartTeach(teachStep);

    }

    /// <summary>
    /// A no-op when the tutorial panel has not been created.
    /// </summary>
    public void SetEndTeach()//结束新手引导
    {
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial) == null)
        {
            return;
        }
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial).GetComponent<PanelTutorial>().SetEndTeach();   
    }

    /// <summary>
    /// Instantiates a new finger, parents it under FingerParent, then resets local position and
    /// scale so it sits at that parent's origin. It copies the sorting order from the first
    /// renderer under TipParent; when there is none, the order becomes -1 and an error is logged.
    /// The delayed hide reads the fingerClone field when it fires, so it hides whichever finger is
    /// current at that moment.
    /// </summary>
    public void ShowFinger(TipInfo tipInfo)//显示手指
    {
        fingerClone = UnityEngine.Object.Instantiate(teachFinger, Vector3.zero, Quaternion.identity) as GameObject;
        fingerClone.transform.SetParent(tipInfo.FingerParent);//把手指放在另外ui的下面
        fingerClone.transform.localPosition = Vector3.zero;
        fingerClone.transform.localScale = Vector3.one;
        SetSortingOrder(fingerClone.transform, GetSortingOrder(tipInfo.TipParent));//设置手指层级与提示的层级一致

        if (tipInfo.destoryTm > 0)//显示手指可以配置多少秒后消失
        {
            Tool.SetCoroutine(this, () => { if (fingerClone) fingerClone.SetActive(false); }, tipInfo.destoryTm);
        }

        fingerClone.GetComponent<FingerTip>().SetFinger(tipInfo);

    }

    /// <summary>
    /// Deactivates the finger without destroying it and drops the reference, so a second call
    /// returns early.
    /// </summary>
    public void HideFinger()//隐藏手指
    {
        if (fingerClone == null)
        {
            return;
        }

        fingerClone.gameObject.SetActive(false);
        fingerClone = null;
    }

    /// <summary>
    /// Covers inactive children too, because of the true argument.
    /// </summary>
    private void SetSortingOrder(Transform targetTF, int sortingOrder)//设置层级
    {
        Renderer[] rens = targetTF.GetComponentsInChildren<Renderer>(true);//获取手指 的Renderer组件
        for (int i = 0; i < rens.Length; i++)
        {
            rens[i].sortingOrder = sortingOrder;
        }
    }

    /// <summary>
    /// Only the first renderer found decides the order.
    /// </summary>
    private int GetSortingOrder(Transform targetTF)
    {
        Renderer[] rens = targetTF.GetComponentsInChildren<Renderer>(true);//获取手指 的Renderer组件
        if (rens.Length <= 0)//引导教程不需要设置sortingorder层级
        {
            UnityEngine.Debug.LogError("引导教程不需要设置sortingorder,你设置了也没用");
            return -1;
        }
        return rens[0].sortingOrder;
    }

    /// <summary>
    /// 获取伤害编号  0号到6号为人物技能伤害编号，分别是0，1，2号主技能，2号次技能，3号，第一个的2技能
    /// </summary>
    /// <param name="playerId"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetSkillDamageId(int playerId, int index)
    {
        return 1000 + playerId * 6 + index;
    }

    /// <summary>
    /// 获取伤害编号  7号到9号为宠物技能伤害编号，1,2,3号宠物第一技能
    /// </summary>
    /// <param name="petId"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetPetSkillDamageId(int petId, int index)
    {
        return 10000 + petId * 3 + index;
    }
    public void InitServerData()
    {
        isShowSecondPopup = true;
    }

    /// <summary>
    /// A zero change is ignored. Only item ids 1 and 2 refresh the top bar, and only when that UI
    /// currently exists.
    /// </summary>
    public void ItemChangedEvent(int itemId, int nums)
    {
        if (nums != 0)
        {
            #region 加钻石或金币，提示基金
            if (itemId == 1 || itemId == 2)
            {
                if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top) != null)
                {
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top).GetComponent<TopCompent>().showTopData();
                }
            }
            #endregion
        }
    }
    /// <summary>
    /// 根据等级逐步解锁章节
    /// </summary>
    /// <param name="levelCount"></param> 解锁数
    /// <param name="type"></param> 类型（1-Jsgift弹框，2-等级达到，3-钻石购买，4-全解锁）
    public void OpenLevel(int levelCount, GRewardType type)
    {
        switch (type)
        {
            case GRewardType.nomarl:
                AllUnLock(ChapterMaxNum - 1);
                break;
            case GRewardType.consume:
                AllUnLock(savePassChapterI + levelCount); //可以购买10关or20关or40美元一减
                break;
            case GRewardType.grade:
                var returnLevel = levelCount - 2;
                if (savePassChapterI < returnLevel)
                {
                    returnLevel = returnLevel < 0 ? 0 : returnLevel;
                    AllUnLock(returnLevel); 
                }
                break;
            default:
                break;
        }

        SetSaveData();
    }

    /// <summary>
    /// 获得物品弹窗
    /// </summary>
    /// <param name="ig"></param>
    public void AwardGetShow(List<itemGet> ig)
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().InitGetNewObj(ig.ToArray());
    }

    /// <summary>
    /// 初始化礼包数据
    /// </summary>
    public void LoadGiftConfig()
    {
        string[] config;
        foreach (var keyValue in ConfigData.Instance().giftConfigData)
        {
            GiftData model = keyValue.Value;

            config = model.awards.Split(';');
            List<itemGet> giftData = new List<itemGet>();
            for (int j = 0; j < config.Length; j++)
            {
                var config1 = config[j].Split(',');
                itemGet itemCnt = new itemGet();
                itemCnt.itemEnum = (ItemIdEnum)int.Parse(config1[0]);
                itemCnt.cnt = int.Parse(config1[1]);

                giftData.Add(itemCnt);
            }
            giftDataConfig.Add(keyValue.Key, giftData);
        }
    }

    /// <summary>
    /// 添加道具
    /// </summary>
    /// <param name="ie"></param>
    /// <param name="cnt"></param>
    public void AddGameItem(ItemIdEnum ie, int cnt)
    {
        switch (ie)
        {
            case ItemIdEnum.ZuanShi:
            case ItemIdEnum.JinBi:
            case ItemIdEnum.XingZhiChen:
            case ItemIdEnum.AoTeShuiJing:
                Payment.Instance.AddItem(ie, cnt);
                break;
            case ItemIdEnum.TiLi:
                EnargyManager.self.AddEnargy(cnt);
                break;
            case ItemIdEnum.LYX:
                Instance._savePlayers[0].isHave = true;
                break;
            case ItemIdEnum.Sword0_0:
                Instance._savePlayers[0].saveWeapons[0].isHave = true;
                if (Instance._savePlayers[0].saveWeapons[0].weaponStageI < 2)
                {
                    Instance._savePlayers[0].saveWeapons[0].weaponStageI = 1;
                }
                break;
            case ItemIdEnum.Sword0_1:
                Instance._savePlayers[0].saveWeapons[0].isHave = true;
                if (Instance._savePlayers[0].saveWeapons[0].weaponStageI < 2)
                {
                    Instance._savePlayers[0].saveWeapons[0].weaponStageI = 2;
                }
                break;
            case ItemIdEnum.Sword0_2:
                Instance._savePlayers[0].saveWeapons[0].isHave = true;
                Instance._savePlayers[0].saveWeapons[0].weaponStageI = 3;
                break;
        }

        SetSaveData();
    }

    /// <summary>
    /// 播放视频回调
    /// </summary>
    /// <param name="pos"> 位置 </param>
    /// <param name="callback"> 回调 </param>
    public bool OnVideoGiftPackgeClick(int pos, Transform parent, Action callback, Action failueAct = null)
    {
        #region 是否成功观看视频判断
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            ShowVideoTip("PC上你看个机巴", parent);
            isLookSuccess = false;
            if (failueAct != null)
                failueAct.Invoke();
        }
        else
        {
            GMGSDK.GMGSDK.ShowAdAndVideo(pos, (bool success, PushType type, AdPlayResultCode resultCode, int cdTm) =>
            {
                Debug.Log("type" + type);
                Debug.Log("resultCode" + resultCode);
                // Results for any other push type are ignored, so neither callback runs.
                if (type == PushType.T_Video || type == PushType.T_Advert)
                {
                    switch (resultCode)
                    {
                        case AdPlayResultCode.viod_CD:
                            // The cooldown seconds are substituted into the localized text's
                            // placeholder by ReplaceStr.
                            ShowVideoTip(ReplaceStr(LocalizationManager.GetInstance.GetValue("VideoPlayCD"), cdTm), parent);
                            isLookSuccess = false;
                            if (failueAct != null)
                                failueAct.Invoke();
                            break;
                        case AdPlayResultCode.viod_vip:
                            ShowVideoTip(LocalizationManager.GetInstance.GetValue("VipJump"), parent);
                            isLookSuccess = false;
                            if (failueAct != null)
                                failueAct.Invoke();
                            break;
                        case AdPlayResultCode.suss:
                            callback();//回调方法
                            isLookSuccess = true;
                            break;
                        case AdPlayResultCode.T_TYPE:
                            ShowVideoTip(LocalizationManager.GetInstance.GetValue("PlayOtherVideo"), parent);
                            isLookSuccess = false;
                            if (failueAct != null)
                                failueAct.Invoke();
                            break;
                        case AdPlayResultCode.viod_LIMIT:
                            ShowVideoTip(LocalizationManager.GetInstance.GetValue("VideoPlayMax"), parent);
                            isLookSuccess = false;
                            if (failueAct != null)
                                failueAct.Invoke();
                            break;
                        case AdPlayResultCode.viod_skip:
                            ShowVideoTip(LocalizationManager.GetInstance.GetValue("VideoJump"), parent);
                            isLookSuccess = false;
                            if (failueAct != null)
                                failueAct.Invoke();
                            break;
                        case AdPlayResultCode.viod_iserr:
                            ShowVideoTip(LocalizationManager.GetInstance.GetValue("UnknowData"), parent);
                            isLookSuccess = false;
                            if (failueAct != null)
                                failueAct.Invoke();
                            break;
                        case AdPlayResultCode.viod_isnull:
                            ShowVideoTip(LocalizationManager.GetInstance.GetValue("NoData"), parent);
                            isLookSuccess = false;
                            if (failueAct != null)
                                failueAct.Invoke();
                            break;
                    }
                }
            });
        }
        #endregion

        return isLookSuccess;
    }

    /// <summary>
    /// 显示视频提示
    /// </summary>
    /// <param name="content">提示语</param>
    /// <param name="parent">提示语生成的位置</param>
    public void ShowVideoTip(string content, Transform parent)
    {
        Transform videoTips = UIPool.SetSpawn(videoTip, parent.position, Quaternion.identity).transform;
        videoTips.GetComponent<RectTransform>().SetParent(parent);
        videoTips.GetComponent<RectTransform>().localScale = Vector3.one;
        videoTips.GetComponent<VideoTip>().Init(content);
    }

    public void OpenScreenAdvertisement(int pos)
    {
        // The ad result is ignored; the callback body is empty.
        GMGSDK.GMGSDK.ShowAdAndVideo(pos, (bool success, PushType type, AdPlayResultCode resultCode, int id) =>
        {//回调中对回传参数进行处理，如可用于限制视频的观看次数、限制观看时间等等
            //推送类型判断所要播放的广告视频类型
            //推送ID可用于设置控制单个视频的观看次数
            //推送结果取值：0-无异常，1-VIP跳过，2-广告冷却中，3-视频次数达上限，4-正在播放广告中，5-无视频数据，6-视频未看完跳过 7-获取视频数据错误

        });
    }

    /// <summary>
    /// 取出服务端广告相关信息
    /// </summary>
    private void GetAdvertisementInfo()
    {
        for (int i = 0; i < chapterReviveVideoCnt.Length; i++)
        {
            chapterReviveVideoCnt[i] = (int)PlayerPrefs.GetInt("chapter" + i + "ReviveVideo", 1);
        }
        curAppointPanelShowCnt = (int)PlayerPrefs.GetInt("curAppointPanelShowCnt", 0);
        curReviveVideoCnt = (int)PlayerPrefs.GetInt("curReviveVideoCnt", 0);
        curShopJinBiVideoCnt = (int)PlayerPrefs.GetInt("curShopJinBiVideoCnt", 0);
        curShopZuanShiVideoCnt = (int)PlayerPrefs.GetInt("curShopZuanShiVideoCnt", 0);
        curDoubleAwardVideoCnt = (int)PlayerPrefs.GetInt("curDoubleAwardVideoCnt", 0);
        saveLastPayDayOfYear = (int)PlayerPrefs.GetInt("saveLastPayDayOfYear", 0);
        curJinBiTanChuangVideoShowCnt = (int)PlayerPrefs.GetInt("curJinBiTanChuangVideoShowCnt", 0);
        curZuanShiTanChuangVideoShowCnt = (int)PlayerPrefs.GetInt("curZuanShiTanChuangVideoShowCnt", 0);

        if (saveLastPayDayOfYear != DateTime.Now.DayOfYear)//判断日期是否改变
        {
            saveLastPayDayOfYear = DateTime.Now.DayOfYear;
            PlayerPrefs.SetInt("saveLastPayDayOfYear", DateTime.Now.DayOfYear);
            curAppointPanelShowCnt = 0;
            PlayerPrefs.SetInt("curAppointPanelShowCnt", 0);
            curReviveVideoCnt = 0;
            PlayerPrefs.SetInt("curReviveVideoCnt", 0);
            curShopJinBiVideoCnt = 0;
            PlayerPrefs.SetInt("curShopJinBiVideoCnt", 0);
            curShopZuanShiVideoCnt = 0;
            PlayerPrefs.SetInt("curShopZuanShiVideoCnt", 0);
            curDoubleAwardVideoCnt = 0;
            PlayerPrefs.SetInt("curDoubleAwardVideoCnt", 0);
            curJinBiTanChuangVideoShowCnt = 0;
            PlayerPrefs.SetInt("curJinBiTanChuangVideoShowCnt", 0);
            curZuanShiTanChuangVideoShowCnt = 0;
            PlayerPrefs.SetInt("curZuanShiTanChuangVideoShowCnt", 0);

            for (int i = 0; i < chapterReviveVideoCnt.Length; i++)
            {
                chapterReviveVideoCnt[i] = 1;
                PlayerPrefs.SetInt("chapter" + i + "ReviveVideo", chapterReviveVideoCnt[i]);
            }
        }
    }

    /// <summary>
    /// 选人界面广告获得奖励 20钻石
    /// </summary>
    public void AppointVideoGetAward()
    {
        curAppointPanelShowCnt++;
        if (curAppointPanelShowCnt >= DataManager.Instance.appointVideoCntConfig)
        {
            curAppointPanelShowCnt = DataManager.Instance.appointVideoCntConfig;
        }
        PlayerPrefs.SetInt("curAppointPanelShowCnt", curAppointPanelShowCnt);

        Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 20);
        AppointVideoShowAwardGet();
    }

    /// <summary>
    /// Builds a single-entry array showing the 20 diamonds just granted and opens the panel before
    /// filling it.
    /// </summary>
    private void AppointVideoShowAwardGet()
    {
        itemGetNews = new itemGet[1];
        for (int i = 0; i < itemGetNews.Length; i++)
        {
            itemGetNews[i] = new itemGet();
        }

        itemGetNews[0].itemEnum = ItemIdEnum.ZuanShi;
        itemGetNews[0].cnt = 20;

        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().InitGetNewObj(itemGetNews);
    }

    /// <summary>
    /// 替换指定字符串中的占位符
    /// </summary>
    /// <param name="str">传入进来的待替换的字符串</param>
    /// <param name="args">传入进来的替换元素</param>
    /// <returns>返回已经替换完毕的字符串</returns>
    public string ReplaceStr(string str, params object[] args)
    {
        string strChange = String.Empty;
        string[] strkey = str.Split('x');

        for (int i = 0; i < strkey.Length; i++)
        {
            strChange += strkey[i];
            if (args.Length > i)
            {
                strChange += args[i].ToString();
            }
        }
        return strChange;
    }
}
