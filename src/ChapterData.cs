/// <summary>
/// 前端组装章节数据
/// </summary>
public enum ChapterType
{
    ///<summary>普通章节</summary>
    NormalChapter,
    ///<summary>Boss章节</summary>
    BossChapter,
    ///<summary>宠物</summary>
    PetChapter,
}

/// <summary>
/// 章节结算类型
/// </summary>
public enum ChapterGoalType
{
    /// <summary>
    /// Values run 0 to 15 with no gaps. A new goal should take 16, because renumbering changes what
    /// any stored number means.
    /// </summary>
    TimeLimit = 0,
    EnemyMutiple = 1,
    Revive = 2,
    HpHave = 3,
    /// <summary>
    /// 前端使用
    /// 波次杀敌
    /// </summary>
    EnemyWaveMutiple=4,
    /// <summary>
    /// 前端使用
    /// Boss杀敌
    /// </summary>
    BossMutiple=5,
    /// <summary>
    /// 连击到次数通过
    /// </summary>
    Combo=6,
    /// <summary>
    /// 无死亡通过
    /// </summary>
    NoDead =7,
    /// <summary>
    /// 重生多少次通过
    /// </summary>
    Rechive = 8,
    /// <summary>
    /// 成功杀死指定数量奖杯
    /// </summary>
    EnemyKillCnt=9,
    /// <summary>
    /// 宠物无死亡
    /// </summary>
    PetNoDead = 10,
    /// <summary>
    /// 通关过程使用大招(角色死亡或超时都不行)
    /// </summary>
    HaveUseFatalSkill = 11,
    /// <summary>
    /// 获胜过程中无受击技能或子弹不命中x次
    /// </summary>
    DodgeAttackCnt=12,
    /// <summary>
    /// 通关过程使用过宠物技能
    /// </summary>
    HaveUsePetAttack = 13,
    /// <summary>
    /// 主角色获得胜利过程中,使用宠物攻击并击倒敌人x次
    /// </summary>
    UsePetToGoal = 14,
    /// <summary>
    /// 主角色在获得胜利过程中使用出闪避技能
    /// </summary>
    Guard=15,
}

/// <summary>
/// 难度类型
/// </summary>
public enum ChapterDifficulty
{
    ///<summary>简单</summary>
    Simple = 0,
    ///<summary>普通</summary>
    Normal = 1,
    ///<summary>困难</summary>
    Hard = 2,
}

/// <summary>
/// 对话节点
/// </summary>
public enum DialogPath
{
    /// <summary>
    /// Middle is 2, after End's 1, so the numbers do not follow the order within a chapter.
    /// </summary>
    Path_ChapterStart=0,
    Path_ChapterEnd=1,
    Path_ChapterMiddle=2,
    Path_ChapterBegin=Path_ChapterStart,
}

/// <summary>
/// 对话的左右角色选择
/// </summary>
public enum DialogRole
{
    /// <summary>
    /// None is 0, so an unset DialogRole field reads as None.
    /// </summary>
    None=0,
    Man=1,
    Women=2,
    Wolf=3,
}
