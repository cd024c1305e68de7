/*
 * Serializable data classes for level setup: EnemyWave describes one spawn entry (prefab, count,
 * delay, spawn point, level), AllWaves wraps the wave array, and LevelGoal pairs a ChapterGoalType
 * with the parameters for each goal type plus a list of per-enemy-type kill goals.
 */
using System;
using UnityEngine;

/// <summary>
/// 游戏的数据结构
/// </summary>
[Serializable]
public class EnemyWave
{
    public GameObject enemy;
    public int count;
    [Tooltip("延迟")]
    public float deley;
    public PointEnum birthPoint;
    /// <summary>
    /// Defaults to 1 when the Inspector leaves it unchanged.
    /// </summary>
    public int level = 1;
}
/// <summary>
/// 防止在Inspector窗口中直接操作Array相关数据
/// </summary>
[Serializable]
public class AllWaves
{   
    public EnemyWave[] waves;
}

[Serializable]
public class EnemyGoal
{
    public EnemyType enmeyType;
    public int enemyMount;
}

[Serializable]
public class LevelGoal
{
    public ChapterGoalType chapterGoalType;

    [VisibilityWithEnum("chapterGoalType",true,0)]
    public float limitTm;

    public EnemyGoal[] enemyGoal;

    [VisibilityWithEnum("chapterGoalType",true,2)]
    public int reviveCount;
                          
    [VisibilityWithEnum("chapterGoalType",true,3)]
    public float hpSurplus;

    /// <summary>
    /// waveMutiple is the only goal field whose VisibilityWithEnum lists two chapterGoalType
    /// values, 4 and 15.
    /// </summary>
    [VisibilityWithEnum("chapterGoalType",true,4,15)]
    public int waveMutiple;

    [VisibilityWithEnum("chapterGoalType",true,6)]
    public int comboCount;

    [VisibilityWithEnum("chapterGoalType",true,9)]
    public int enemyKillCnt;

    [VisibilityWithEnum("chapterGoalType",true,11)]
    public int fatalSkillUseCnt;

	[VisibilityWithEnum("chapterGoalType",true,12)]
	public int DodgeAttackCnt;   // 闪避次数
}
