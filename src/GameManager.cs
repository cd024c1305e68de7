/***************************************************
 * 挂在场景中第一个gameObject上(或者或除了UIManager以外的所有Manager)
 * 游戏逻辑管理
 **************************************************/
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    //游戏的状态
    public GameState gamestate;
    public bool VersionApply = false;
    public bool Version2Apply = false;
    public bool AnimaPlayStopBtn = false;

    public int curRewardDayNum;
    public int saveGetLoginRewardNum;
    public int saveGetLoginRewardDay;
    public bool beGetFirstSevenDay;

    void Awake()
    {
        // Persists across scene loads and creates the config and item-manager singletons before
        // any Start runs.
        DontDestroyOnLoad(gameObject);
        Instance = this;
        gamestate = GameState.Logic;
        ConfigData.Instance();
        SingleMono<GameItemManager>.Instance();
    }
    // 游戏开始执行
    void Start()
    {
        SoundManager.self.SetAllSoundPlay();
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelMain);
        SoundManager.self.SetPlayBgAC(SoundManager.self.bg_miracal);

        if (DataManager.Instance.versionNumberPop)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGongGao);
        }
        // The seven-day login panel opens only when showSevenLogin allows a claim today.
        if (showSevenLogin())
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSevenLogin);
        }
    }
    public bool showSevenLogin()
    {      
        getSevelLoginData();
        // No prompt once all seven days are claimed, or when a claim was already made on today's
        // day of year.
        if (saveGetLoginRewardNum >= 7)
        {
            return false;
        }
        else if (saveGetLoginRewardDay == System.DateTime.Now.DayOfYear && saveGetLoginRewardNum != 0)
        {
            return false;
        }
        else
        {
            return true;
        }   
    }
    public void getSevelLoginData()
    {
        // The claimed count is read from the "testA" key, the same key saveSevenLoginData writes.
        saveGetLoginRewardNum = PlayerPrefs.GetInt("testA");
        saveGetLoginRewardDay = PlayerPrefs.GetInt("saveGetLoginRewardDay");
        beGetFirstSevenDay = PlayerPrefs.GetString("beGetFirstSevenDay") == "1" ? true : false;
		
        // A finished seven-day cycle restarts on a new day: count and day reset to 0,
        // beGetFirstSevenDay is set, and the reset is saved.
        if (saveGetLoginRewardNum >= 7)
        {
            if (saveGetLoginRewardDay != System.DateTime.Now.DayOfYear)
            {
                saveGetLoginRewardNum = 0;
                saveGetLoginRewardDay = 0;
                beGetFirstSevenDay = true;
                saveSevenLoginData();
            }
        }
        // Example: three claimed, last on day 100; on day 101 curRewardDayNum is 4, and on day 100
        // it stays 3.
        if (saveGetLoginRewardDay != System.DateTime.Now.DayOfYear)
        {
            curRewardDayNum = saveGetLoginRewardNum + 1;
        }
        else
        {
            curRewardDayNum = saveGetLoginRewardNum;
        }
    }

    public void saveSevenLoginData()
    {
        PlayerPrefs.SetInt("testA", saveGetLoginRewardNum);
        PlayerPrefs.SetInt("saveGetLoginRewardDay", saveGetLoginRewardDay);
        PlayerPrefs.SetString("beGetFirstSevenDay", beGetFirstSevenDay == true ? "1" : "0");
        PlayerPrefs.Save();
    }

    public void initPool(){
        ResourcePool.Instance.init();
    }
}
