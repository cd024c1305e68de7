/// <summary>
/// Values are explicit and contiguous from 0 to 21, so a new type should take the next free number.
/// </summary>
public enum EnemyType
{
    /// <summary>
    /// 初兽
    /// </summary>
    ChuShou = 0,
    /// <summary>
    /// 劫盾
    /// </summary>
    JieDun = 1,
    /// <summary>
    /// 阿拉多斯,水龙
    /// </summary>
    AlaDuoSi = 2,
    /// <summary>
    /// 羊Q
    /// </summary>
    YangQ = 3,
    /// <summary>
    /// 飞行魔兽
    /// </summary>
    FlyEnemy = 4,
    /// <summary>
    /// 地近战魔兽
    /// </summary>
    LandCloseEnemy = 5,
    /// <summary>
    /// 格鲁格拉姆
    /// </summary>
    GeLuGeLaiMu = 6,
    /// <summary>
    /// 诡术-格克娃
    /// </summary>
    Spider = 7,
    /// <summary>
    /// 小蜘蛛
    /// </summary>
    SmallSpider = 8,
    /// <summary>
    /// 盖欧扎可
    /// </summary>
    GaiOuZhaKe = 9,
    /// <summary>
    /// 格尔赞
    /// </summary>
    GeErZan = 10,
    /// <summary>
    /// 鬼连贵
    /// </summary>
    GuiLianGui = 11,
    /// <summary>
    /// 火山鸟人
    /// </summary>
    HuoShanBird = 12,
    /// <summary>
    /// 贝里雅债务人
    /// </summary>
    BeiLiYa = 13,
    /// <summary>
    /// 气捷拉
    /// </summary>
    QiJieLa = 14,
    /// <summary>
    /// 迪斯蒙
    ///  </summary>
    DiSiMeng = 15,
    /// <summary>
    /// 巴尔托魔
    /// </summary>
    BaErTang = 16,
    /// <summary>
    /// 主母
    /// </summary>
    ZhuMu = 17,
	/// <summary>
	/// SmallChuShou is 18, directly after ZhuMu at 17; keep each number unique when adding bosses.
	/// </summary>
	SmallChuShou=18,
	/// <summary>
	/// 格尔赞 boss
	/// </summary>
	GeErZanBoss=19,
	/// <summary>
	/// 近战boss
	/// </summary>
	LandCloseEnemyBoss=20,
	/// <summary>
	/// 冰上小怪boss
	/// </summary>
	GuiLianGuiBoss=21,
}
