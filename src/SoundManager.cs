/*
 * Central audio player kept across scene loads and reached through the static self set in Awake.
 * Each channel has its own AudioSource: background, one-shot effects, two speech voices, a looping
 * source and teaching audio, with clips assigned in the inspector. The master switch only sets
 * volumes to 1 or 0 and records the choice in beAllSoundPlay, while playback keeps running. The
 * background can be swapped and later restored through SetPlayPetRoleAudio or TemporaryBgAc.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    /// <summary>
    /// Holds whichever instance ran Awake last; a second copy overwrites it.
    /// </summary>
    public static SoundManager self;
    public AudioSource bgAS;//背景音乐组件
    public AudioSource effectAS;//声音组件
    public AudioSource speakAS;//说话1声音组件
    public AudioSource loopAS;//循环播放声音组件
    public AudioSource teachAs;//教学开场。
    public AudioSource manSpeakAs;//男人声音组件

    public AudioClip exit;//退出声音
    public AudioClip level;//关卡说话
    public AudioClip upgrade;//升级
    public AudioClip revive;//复活
    public AudioClip N_Start;//开始声音
    public AudioClip S_Start;//星星开始声音
    public AudioClip start;
    public AudioClip shop;//商店
    public AudioClip buy;//购买
    public AudioClip recieve;//领取

    //以下是游戏中背景音乐
    public AudioClip bg_fight;//战斗背景音乐
    public AudioClip bg_boss;//Boss背景音乐
    public AudioClip bg_miracal;//奇迹背景音乐
    public AudioClip bg_PetRole;//角色伙伴战場（隱士劍宗）
    public AudioClip bg_Qte;//Qte背景音乐
    //以下是游戏中音效
    public AudioClip[] ef_Aoteman;//技能语音
    public AudioClip[] ef_AtmIdle;//主角空闲动画音效
    public AudioClip[] ef_AtmAttack;//主角攻击动画音效
    public AudioClip[] ef_AtmShowTime;//动作特效
    public AudioClip ef_AtmshowWing;//翅膀中翅膀打开
    public AudioClip[] ef_Fly;//飞翔技能
    public AudioClip[] ef_Pet;//小助手动作
    public AudioClip[] ef_Holy;//圣拳打击效果音效
    public AudioClip ef_dead;//死亡音效
    public AudioClip ef_revive;//复活音效
    public AudioClip ef_win;//胜利音效
    public AudioClip ef_fail;//失败音效
    public AudioClip ef_star;//星星获得音效
    public AudioClip[] ef_switch;//切换角色隱士和劍宗
    public AudioClip[] petComeAudioClip;//伙伴复活
    public bool beAllSoundPlay;//是否开启全部声音
    /// <summary>
    /// Clip lengths keyed by clip name, filled by isCanPlayEffect.
    /// </summary>
    private Dictionary<string, float> EffectAudioDic = new Dictionary<string, float>();

    AudioClip tempBgAudio;
    void Awake()
    {
        self = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void SetAllSoundPlay()
    {
        beAllSoundPlay = true;
        SetBgAudioVolume(1);
        SetEffectAudioVolume(1);
        SetSpeakAudioVolume(1);
        SetTeachAudioVolume(1);
        SetManSpeakAudioVolume(1);
    }

    public void SetAllSoundStop()
    {
        beAllSoundPlay = false;
        SetBgAudioVolume(0);
        SetEffectAudioVolume(0);
        SetSpeakAudioVolume(0);
        SetTeachAudioVolume(0);
        SetManSpeakAudioVolume(0);
    }

    public void SetEffectAC(AudioClip audioClip)
    {
        // PlayOneShot lets overlapping effects layer instead of cutting each other off, at the
        // effect channel's volume.
        effectAS.PlayOneShot(audioClip);
    }

    public void SetManSpeakAC(AudioClip audioClip)
    {
        // A null clip leaves the current line playing; otherwise the previous line is stopped
        // before the new one starts.
        if (audioClip == null)
        {
            return;
        }
        manSpeakAs.Stop();
        manSpeakAs.clip = audioClip;
        manSpeakAs.Play();
    }

    public void SetStopManSpeakAC()
    {
        manSpeakAs.Stop();
    }

    public void SetPlaySpeakAC(AudioClip audioClip)
    {
        if (audioClip == null)
        {
            return;
        }
        speakAS.Stop();
        speakAS.clip = audioClip;
        speakAS.Play();
    }
    public void SetStopSpeakAC()
    {
        speakAS.Stop();
    }

    public void SetPlayloopAC(AudioClip audioClip)
    {
            // Assigning a clip and calling Play restarts the loop from its beginning, even when
            // the clip is unchanged.
            loopAS.clip = audioClip;
            loopAS.Play();
    }

    public void SetPlayloopAC(bool isPlay)
    {
        if (isPlay)
        {
            loopAS.Play();
        }
        else
        {
            loopAS.Stop();
        }
    }

    public void SetPlayBgAC(AudioClip audioClip)
    {
        bgAS.clip = audioClip;
        bgAS.Play();
    }

    public void SetPlayBgAC(bool isPlay)
    {
        if (isPlay)
        {
            bgAS.Play();
        }
        else
        {
            bgAS.Stop();
        }
    }

    public void SetBgAudioVolume(float volume)
    {
        bgAS.volume = volume;
    }

    /// <summary>
    /// loopAS follows both speech volume setters, so whichever runs last decides its volume;
    /// SetAllSoundPlay and SetAllSoundStop pass both the same value.
    /// </summary>
    public void SetSpeakAudioVolume(float volume)
    {
        loopAS.volume = volume;
        speakAS.volume = volume;
    }
    public void SetManSpeakAudioVolume(float volume)
    {
        loopAS.volume = volume;
        manSpeakAs.volume = volume;
    }

    public void SetEffectAudioVolume(float volume)
    {
        effectAS.volume = volume;
    }
    public void SetLoopAudioStop()
    {
        loopAS.Stop();
    }

    /// <summary>
    /// Saves the current background clip before switching to bg_PetRole, and plays the saved clip
    /// again on false.
    /// </summary>
    public void SetPlayPetRoleAudio(bool isStart)
    {
        if (isStart)
        {
            tempBgAudio = bgAS.clip;
            SetPlayBgAC(bg_PetRole);
        }
        else
        {
            SetPlayBgAC(tempBgAudio);
            tempBgAudio = null;
        }
    }

    /// <summary>
    /// The first call for a clip name stores its length and returns true; later calls return true
    /// only while the stored value is 0 or less, and clips sharing a name share one entry.
    /// </summary>
    private bool isCanPlayEffect(AudioClip CurAudioClip)
    {
        if (EffectAudioDic.ContainsKey(CurAudioClip.name))
        {
            if (EffectAudioDic[CurAudioClip.name] <= 0)
                return true;
            else
                return false;
        }
        EffectAudioDic.Add(CurAudioClip.name, CurAudioClip.length);
        return true;
    }

    bool isBeforeBgPlaying = false;

    AudioClip acBefore;

    /// <summary>
    /// Starting only remembers the clip and whether it was playing; ending reassigns the clip,
    /// which starts playback, then SetPlayBgAC(bool) stops it again if it had been silent.
    /// </summary>
    public void TemporaryBgAc(bool isStart = true)
    {
        if (isStart)
        {
            isBeforeBgPlaying = bgAS.isPlaying;
            acBefore = bgAS.clip;
        }
        else
        {
            SetPlayBgAC(acBefore);
            SetPlayBgAC(isBeforeBgPlaying);
        }
    }

    public void PlayBgAudioClip()
    {
        // A negative chapter index or a level without its own track falls back to bg_fight;
        // testing the index first keeps the array from being read at a negative position.
        if (DataManager.Instance.selectChapterI < 0 || LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].level_bgfight == null)
        {
            SetPlayBgAC(bg_fight);
        }
        else
        {
            SetPlayBgAC(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].level_bgfight);
        }
    }
    public void SetTeachAudioPlay(AudioClip audioClip)
    {
        teachAs.clip = audioClip;
        teachAs.Play();
    }

    public void SetStopTeachAudio()
    {
        teachAs.Stop();
    }

    public void SetTeachAudioVolume(float volume)
    {
        teachAs.volume = volume;
    }
}
