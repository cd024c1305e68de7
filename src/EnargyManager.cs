/*
 * Keeps an energy counter that gains one point for every REVECT_TIME seconds until it reaches
 * MAX_NUM. The count, the regen start time and the running flag are stored in PlayerPrefs, so
 * regeneration continues across sessions. Each frame, Update calls updateEnargyTime, which turns
 * elapsed wall-clock time into points and into the seconds left until the next point. updateEnargy
 * and AddEnargy change the count and start or stop the timer. The static save and load methods act
 * on self, which is set in Start, so they cannot run before then.
 */
using UnityEngine;
using System;

public class EnargyManager : MonoBehaviour
{
    public static EnargyManager self;
    public int MAX_NUM;
    private int curEnargy;
    /// <summary>
    /// 体力恢复时间
    /// </summary>
    public int REVECT_TIME;
    [System.NonSerialized]
    public int subTime;
    private string startEnargyTime;
    private bool beEnaryTime;
    /// <summary>
    /// Setting a different value refreshes the Top panel's display, if that panel exists. Setting
    /// the same value does nothing.
    /// </summary>
    public int CurEnargy
    {
        get
        {
            return curEnargy;
        }
        set
        {
            if (curEnargy != value)
            {
                curEnargy = value;
                if (UIManager.Instance.GetUIObject(EnumUIType.Top) != null)
                {
                    UIManager.Instance.GetUIObject(EnumUIType.Top).GetComponent<TopCompent>().showTopData();
                }
               
            }
        }
    }
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        self = this;
        getEnargyData();
    }

	void Update ()
    {
        updateEnargyTime();
	}



    public void updateEnargyTime()
    {
      
        if (CurEnargy >= MAX_NUM)
        {
            return;
        }
        // The timer starts on the first frame the energy is below the cap, stamped with the
        // current time as a string.
        if (!beEnaryTime)
        {
            beEnaryTime = true;
            startEnargyTime = System.DateTime.Now.ToString();
            saveEnargyData();
        }
        
        DateTime curTime = System.DateTime.Now;
        DateTime beforeTime = DateTime.Parse(startEnargyTime);
        TimeSpan curTs = curTime - beforeTime;

        int subSec = (int)curTs.TotalSeconds;
        // With REVECT_TIME 300 and 650 seconds elapsed, two points are added. The start time moves
        // forward 600 seconds so the leftover 50 still counts, and subTime becomes 300 - 50 = 250.
        int enargyNum = subSec / REVECT_TIME;
        if (enargyNum > 0 )
        {
            CurEnargy += enargyNum;
            // Reaching the cap clamps the count to MAX_NUM and stops the timer, so the next drop
            // below the cap starts a fresh interval.
            if (CurEnargy >= MAX_NUM)
            {
                CurEnargy = MAX_NUM;
                beEnaryTime = false;

            }
            else
            {
                beforeTime = beforeTime.AddSeconds(enargyNum* REVECT_TIME);
                startEnargyTime = beforeTime.ToString();
            }
            saveEnargyData();
        }
        subTime = REVECT_TIME - (subSec - (REVECT_TIME * enargyNum));
    }

    /// <summary>
    /// time to end min：second
    /// </summary>
    public string getSubTime()
    {
        // A subTime of 250 gives "04:10". Minutes above 99 are printed in full.
        int second = subTime % 60;
        int min = subTime / 60;
        string str = string.Empty;
        if (min > 9)
        {
            str += min;
        }
        else
        {
            str += "0" + min;
        }
        str += ":";
        if (second > 9)
        {
            str += second;
        }
        else
        {
            str += "0" + second;
        }
        return str;
    }
    /// <returns>true can use</returns>
    public bool updateEnargy( int num) 
    {
        // A spend is refused only when energy is already zero or less. Otherwise num is added as
        // it is.
        if (num < 0)
        {
            if (CurEnargy > 0)
            {

            }
            else
            {
                return false;
            }

        }
        CurEnargy += num;
        // At or above the cap the timer stops and subTime is cleared.
        if (CurEnargy < MAX_NUM)
        {
            if (!beEnaryTime)
            {
                beEnaryTime = true;
                startEnargyTime = System.DateTime.Now.ToString();
            }
        }
        else
        {
            beEnaryTime = false;
            subTime = 0;
        }
        saveEnargyData();
        return true;
    }

    public void AddEnargy(int num)
    {
        CurEnargy += num;
        if (CurEnargy < MAX_NUM)
        {
            if (!beEnaryTime)
            {
                beEnaryTime = true;
                startEnargyTime = System.DateTime.Now.ToString();
            }
        }
        else
        {
            // Above MAX_NUM, energy from this method is clamped to 999.
            if (CurEnargy >= 999)
            {
                CurEnargy = 999;
            }
            beEnaryTime = false;
            subTime = 0;
        }
        saveEnargyData();
    }

    public static void saveEnargyData()
    {
        PlayerPrefs.SetInt("curEnargy", self.CurEnargy);
        PlayerPrefs.SetString("startEnargyTime", self.startEnargyTime);
        PlayerPrefs.SetString("beEnaryTime", self.beEnaryTime?"1":"0");
    }

    public static void getEnargyData()
    {
        // With no saved count, energy starts full with the timer stopped, and that state is saved
        // at once.
        if (PlayerPrefs.HasKey("curEnargy"))
        {
            self.CurEnargy = PlayerPrefs.GetInt("curEnargy");
            self.startEnargyTime = PlayerPrefs.GetString("startEnargyTime");
            self.beEnaryTime = PlayerPrefs.GetString("beEnaryTime").Equals("1") ? true : false;
        }
        else
        {
            self.CurEnargy = self.MAX_NUM;
            self.beEnaryTime = false;
            saveEnargyData();
        }
    }
}
