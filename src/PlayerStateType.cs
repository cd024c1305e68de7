/// <summary>
/// The numbering has gaps: 3, 4 and 19 are unused, so not every integer in the range is a state.
/// </summary>
public enum PlayerStateType
{
    /// <summary>
    /// Move, ComeIn and WaitForIdle are 0 to 2. Attack restarts the count at 5, so Skill through
    /// Hurt take 6 to 17 and WakeUp's explicit 18 does not clash with any of them.
    /// </summary>
    Move,

    /// <summary>
    /// 来场
    /// </summary>
    ComeIn,
    
    /// <summary>
    /// 等待中
    /// </summary>
    WaitForIdle,
    
    /// <summary>
    /// 攻击
    /// </summary>
    Attack = 5,
    
    /// <summary>
    /// 技能
    /// </summary>
    Skill,
    
    /// <summary>
    /// 跳跃
    /// </summary>
    Jump,

    /// <summary>
    /// 转身向右跳
    /// </summary>
    BackJump,
    
    /// <summary>
    /// 冲锋 
    /// </summary>
    RushAttack,
    
    /// <summary>
    /// 跳跃攻击
    /// </summary>
    JumpAttack,
    
    /// <summary>
    /// 处决
    ///  </summary>
    FatalSkill,
    
    /// <summary>
    /// qte
    ///  </summary>
    QTE,
    
    /// <summary>
    /// 死亡动画播放
    /// </summary>
    DeadIn,

    /// <summary>
    /// 濒死状态
    /// </summary>
    WillDead,

    /// <summary>
    /// 死亡
    /// </summary>
    Dead,
        
    /// <summary>
    /// 复活
    /// </summary>
    Relive,
    
    /// <summary>
    /// 受伤
    /// </summary>
    Hurt,
    
    /// <summary>
    /// 起来
    /// </summary>
    WakeUp = 18,

    /// <summary>
    /// 落地
    /// </summary>
    Down = 20,
    
    /// <summary>
    /// 站起
    /// </summary>
    Stand,
    
    /// <summary>
    /// 竞速跑动
    /// </summary>
    RaceRun,
    
    /// <summary>
    /// 射击
    /// </summary>
    Shoot,
    
    /// <summary>
    /// 趁机射击
    /// </summary>
    RunShoot,
    
    /// <summary>
    /// 跳跃射击
    /// </summary>
    JumpShoot,
    
    /// <summary>
    ///  下落射击
    /// </summary>
    DownShoot,
    
    /// <summary>
    /// 胜利跳舞
    /// </summary>
    Win,
    
    /// <summary>
    /// 变身
    /// </summary>
    ChangePlayer,
    
    /// <summary>
    /// 开门状态
    /// </summary>
    OpenDoor,
    
    /// <summary>
    /// 入门状态
    /// </summary>
    InDoor,
    
    /// <summary>
    /// 被捆绑
    /// </summary>
    Bind,
    
    /// <summary>
    /// 被撕咬
    /// </summary>
    BeBitten,
    
    /// <summary>
    /// 眩晕
    /// </summary>
    Stun,
    
    /// <summary>
    /// 风吸引
    /// </summary>
    WindAttract,
    
    /// <summary>
    /// 推箱子
    /// </summary>
    Sokoban,
    
    /// <summary>
    /// 攀爬
    /// </summary>
    ClimbWall,
    
    /// <summary>
    /// 转滚轮
    /// </summary>
    RollLoop,
    
    /// <summary>
    /// 剧情
    /// </summary>
    Plot,
    
    /// <summary>
    /// 机关
    /// </summary>
    Organ,
    
    /// <summary>
    /// 变身为狼人
    /// </summary>
    ChangeWolfMan,
    
    /// <summary>
    /// 狼转回去
    /// </summary>
    WolfToNormal,
    
    /// <summary>
    /// 车体过山车状态
    /// </summary>
    CG1,
    
    /// <summary>
    /// 车体坠落状态
    /// </summary>
    CG2,
    /// <summary>
    /// 如最后一关有分玩家飞出去的过场
    /// </summary>
    ShowTime,
    
    /// <summary>
    ///  宠物的飞行技能
    /// </summary>
    BackFly,
    
    /// <summary>
    /// 宠物的特殊技能维
    /// </summary>
    SpecialSkill,
    /// <summary>
    /// Down is pinned at 20, so Stand is 21 and the count runs on to Adsorption at 47 and
    /// Controlled at 48.
    /// </summary>
    Adsorption,
    /// <summary>
    /// 被控制的状态
    /// </summary>
	Controlled,
    grounded = Move
}
