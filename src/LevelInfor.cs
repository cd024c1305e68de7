using System;
using UnityEngine;

/// <summary>
/// Configuration of one level, set in the inspector on LevelManger.levelInfors.
/// </summary>
[Serializable]
public class LevelInfor
{
    /// <summary>
    /// Scene loaded for this level.
    /// </summary>
    public string chapterName;
    public int ChapterLevel;
    /// <summary>
    /// Recommended power, one per chapter difficulty.
    /// </summary>
    public int[] RecommendPower;
    public LevelGoal[] levelGoals;

    /// <summary>
    /// Racing level: the player rides the Vehicle in fly-shoot mode.
    /// </summary>
    public bool IsRacingMode;
    /// <summary>
    /// The pet may stand in for the player at triggers.
    /// </summary>
    public bool bePlayerOnPet;

    public bool isStrongPlayer;
    public float strongMultiple;

    public bool isHaveCameraProperty;
    public CameraProperty cameraProperty;

    /// <summary>
    /// Fight music; null keeps the default.
    /// </summary>
    public AudioClip level_bgfight;
}
