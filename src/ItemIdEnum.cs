using UnityEngine;

/// <summary>
/// LYX is 7, so the unnumbered members that follow count up from 8 in declaration order.
/// </summary>
public enum ItemIdEnum
{
    //战胜场景内的奖励属性
    /// <summary>
    /// 钻石
    /// </summary>
    ZuanShi  = 1,
    /// <summary>
    /// 金币
    /// </summary>
    JinBi = 2,
    /// <summary>
    /// 体力
    /// </summary>
    TiLi = 3,
    /// <summary>
    /// 关卡值
    /// </summary>
    GuanKa = 4,
    /// <summary>
    /// 星之尘值
    /// </summary>
    XingZhiChen = 5,
    /// <summary>
    /// 奥特曼结晶
    /// </summary>
    AoTeShuiJing = 6,
    /// <summary>
    /// 雷媒石
    /// </summary>
    LYX = 7,
    
    //关卡内的奖励属性
    /// <summary>
    /// 喵拉丁石碑--0级
    /// </summary>
    Sword0_0,
    /// <summary>
    /// 喵拉丁石碑--1级
    /// </summary>
    Sword0_1,
    /// <summary>
    /// 喵拉丁石碑--2级
    /// </summary>
    Sword0_2,
    /// <summary>
    /// 机器人--石碑
    /// </summary>
    Sword1,
    /// <summary>
    /// 风车猫--石碑
    /// </summary>
    Sword2,
    //下面是商城界面的实物道具
    /// <summary>
    /// 可兑换100雷媒石
    /// </summary>
    JinBi20000,
    /// <summary>
    /// These values continue on from JinBi20000, so inserting a member above them shifts every id
    /// below it.
    /// </summary>
    JinBi65000,
    JinBi150000,
    ZuanShi165,
    ZuanShi715,
    Zuanshi1500,
	ShopVideoJinBi,
	ShopVideoZuanShi
}
