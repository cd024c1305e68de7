using UnityEngine;

public enum EnumUIType
{
    /// <summary>
    /// None is -1, so PanelMain takes 0 and each later member counts up from there.
    /// </summary>
    None = -1,
    //主界面
    PanelMain,
    //设置界面
    PanelGameSetting,
    //英雄界面
    PanelSelectAoteman,
    //章节界面
    PanelSelectChapter,
    //武器
    PanelWeapon,
    //圣物
    PanelHoly,
    //商城
    PanelShop,
    //抽取界面
    PanelDraw,
    //怪物挑战
    PanelBossChallenge,
    //失乐园模式
    PanelParadiseLost,
    //Vip商店
    PanelVip,
    //购买界面
    PanelIsBuy,
    //右上角召唤界面
    PanelAotemanUpdate2,
    //碎片不足界面
    PanelLackFragment,

    PanelChapterGoal,
    
    PanelSkill,//技能选择界面
    
    //游戏内界面
    GamePanel,
    //游戏胜利界面
    PanelSuccess,
    //游戏失败界面
    PanelFailure,
    //成就
    PanelAchieve,
    //七日登陆
    PanelSevenLogin,
    PanelLoading,
    Top,
    PanelJuqing,
    PanelChangeMode,
	//弹出广告
	PanelTanChu,
	//教学界面
	PanelTutorial,
	//获得
	PanelGetNew,
	//通关之后CG
	PanelPassCG,
	//满级满皮肤
    PanelSuitUp,
	//第二次充值
    PanelNewSecondGiftPanel,
	//新角色购买
    PanelNewRoleBuyPanel,
	//公告
    PanelGongGao,
    
    /// <summary>
    /// One and Msg are the test panels used by this scene; adding members above them changes their
    /// values.
    /// </summary>
    One,
    Msg
}
