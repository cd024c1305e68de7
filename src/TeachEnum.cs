using UnityEngine;
/// <summary>
/// There are no explicit values, so inserting a step renumbers every later member.
/// </summary>
public enum TeachEnum
{
    /// <summary>
    /// 选人界面开始游戏教学
    /// </summary>
    PanelSelectAoteman_StartGameCG,

    /// <summary>
    /// 游戏中按下前进按钮教学
    /// </summary>
    GamePanel_Forward,

    /// <summary>
    /// 游戏中按下过障碍的教学
    /// </summary>
    GamePanel_Corss,
    
    /// <summary>
    /// 游戏中按下向上攻击的教学
    /// </summary>
    GamePanel_Attack,
    
    /// <summary>
    /// 选人界面开始游戏
    /// </summary>
    PanelSelectAoteman_StartGameNormal,
    
    /// <summary>
    /// 选择关卡界面开始游戏
    /// </summary>
    PanelSelectChapter_SelectStar,


    /// <summary>
    /// 通关界面下一关
    /// </summary>
    PanelChapterGoal_Next,


    /// <summary>
    /// 通关界面得到礼物
    /// </summary>
    PanelGift_Reward,

    /// <summary>
    /// 游戏界面的技能教学
    /// </summary>
    GamePanel_Skill0,

    /// <summary>
    /// 开始qte 教学的界面
    /// </summary>
    GamePanel_QteStart,

    /// <summary>
    /// 攀岩墙的教学
    /// </summary>
    GamePanel_ClimbForward,

    /// <summary>
    /// 通过攀岩墙的教学
    /// </summary>
    GamePanel_ClimbCorss,

    /// <summary>
    /// GamePanel_PetSkill is 12, directly after GamePanel_ClimbCorss at 11.
    /// </summary>
    GamePanel_PetSkill,
    GamePanel_ChangePet,

    PanelSelectAoteman_Upgrade0,
    PanelSelectAoteman_Upgrade1,

    GamePanel_ReviveUpgrade,
    PanelAotemanUpdate2_Upgrade,
    GamePanel_FreeRevive,
    GamePanel_QteBtn0,
    GamePanel_QteBtn1,
    DogBite,
    GijielaSwallow,
    PetTime,
    GamePanel_QteAttack
}
