using UnityEngine;
/// <summary>
/// 输出宠物的状态
/// </summary>
public enum PetStateType
{
    /// <summary>
    /// 来场
    /// </summary>
    ComeIn,
    /// <summary>
    /// States without summaries still take values by position: ComeIn is 0 and Idle is 1.
    /// </summary>
    Idle,
    Run,
    Jump,
    Down,
    Attack,
    /// <summary>
    /// 逃跑
    /// </summary>
    Escape,
    Show,
    /// <summary>
    /// 附身动画播放
    /// </summary>
    Poss,
    /// <summary>
    /// 技能
    /// </summary>
    Skill
}
