/// <summary>
/// Row of the hero table. Every field is public so a table loader can fill it.
/// </summary>
public class Hero_Data
{
	public int id; //相关ID号
	public string name; //名称
	public int level; //等级
	public int stars; //星级
	public int life; //生命值
	public int atk; //攻击力
	public float moveSpeed; //移动速度 (level*0.05)
	public float critRate; //暴击几率(末位数/100)
	public float critDamage; //暴击伤害(原基础上百分比加成)
	public float dodgeRate; //闪避几率
	/// <summary>
	/// dodgeBonus has no comment of its own, unlike the fields around it.
	/// </summary>
	public float killRate; //即死几率 (level>=0.05*(10))
	public float dodgeBonus;
	public int levelLimit; //等级上限 (每1.8级增加10级)
	public int costCoin; //升级花费金币
	public int costDaimond; //升级花费钻石
	public int costCrystal; //升级花费水晶
}
public class Monster_Data
{
	public int id; //相关编号
	public string name; //姓名
	public int level; //等级
	public int life; //生命值
	public int atk; //攻击力
	public float moveSpeed; //移动速度 (level*0.05)
	public int shieldValue; //护盾值
	public int levelLimit; //等级上限
	public int monsterDrop; //物品掉落
	public float dropRate; //物品掉落概率
	public int dropAmount; //物品掉落数量
}
/// <summary>
/// Row of the pet table. passiveSkill must match an id in the skill table.
/// </summary>
public class Pet_Data
{
	public int id; //相关ID号
	public string name; //名称
	public int level; //等级
	public int stars; //星级
	public int life; //生命值
	public int atk; //攻击力
	public float moveSpeed; //移动速度 (level*0.05)
	public float critRate; //暴击几率(末位数/100)
	public float critDamage; //暴击伤害(原基础上百分比加成)
	public int levelLimit; //等级上限 (每1.8级增加10级)
	public int costCoin; //升级花费金币
	public int costDiamond; //升级花费钻石
	public int costFragment; //升级花费宠物碎片
	public int passiveSkill; //被动技能(技能相关ID，要在技能数据表中，技能索引)
	public string passiveSkillDetail; //被动技能详情
	public int petBasic; //宠物类型
	public int creatCostFragment; //招募花费碎片
	public int buyCostType; //购买花费类型(钻石OR星尘)
}
public class PropertyDamage_Data
{
	public int id; //相关ID号
	public string name; //名称
	public int level; //当前等级
	public float triggerRate; //触发概率
	public float duration; //持续时间
	public int levelLimit; //升级上限
	public int perTimeTamage; //每秒伤害值
	public float rateUp; //伤害提升
}
public class Item_Data
{
	public int id; //相关ID
	public string name; //名称
	public string classify; //类型
	public int relatedIconID; //图标相关ID（资源名称）
}
public class Equip_Data
{
	public int id; //相关ID
	public string name; //名称
	public int level; //等级
	public int stars; //星级
	public int lifeAdd; //增加生命值
	public int atkAdd; //增加攻击力
	public float moveSpeedAdd; //移动速度 (level*0.05)
	public float critRateAdd; //增加暴击几率
	public float critDamageAdd; //暴击伤害(原基础上百分比加成)
	public float dodgeRateAdd; //增加闪避几率
	public int levelLimit; //等级上限 (10/20/30/40)
	public int costCoin; //升级花费金币
	public int costDiamond; //升级花费钻石
	public int relatedProperty; //附带属性
}
/// <summary>
/// Row of the skill damage table. damagePointAmount and restorePoint are kept as raw strings, not
/// numbers.
/// </summary>
public class SkillDamdge
{
	public int id; //相关ID
	public string name; //伤害名称
	public int level; //伤害等级
	public string damagePointAmount; //伤害浓度点
	public float SkillCD; //技能冷却
	public int levelLimit; //等级上限
	public int relatedProperty; //附带属性
	public string classify; //类别
	/// <summary>
	/// isRestore and isDamage are flags stored as int, not bool.
	/// </summary>
	public int isRestore; //能否回复
	public int isDamage; //能否伤害
	public string restorePoint; //回复
}
public class SkillLevelUp_Data
{
	public int id; //相关ID
	public string name; //名称
	public int level; //技能等级
	public int levelLimit; //技能等级上限
	public int costCoin; //花费金币
	public int costStarDust; //花费星尘
	public int costDiamond; //花费钻石
}
/// <summary>
/// Row of stage drops. produces is for normal monsters and produces2 is for bosses. Both are raw
/// strings.
/// </summary>
public class StageProduce_Data
{
	public int id; //相关ID(×10000开始)
	public string stageMode; //关卡模式
	public int level; //关卡等级
	public string produces; //怪物刷新物品
	public string produces2; //怪物BOSS刷新物品
}
public class Rewards_Data
{
	public int id; //相关ID
	public string name; //名称
	public int level; //奖励等级
	public string rewards; //奖励
}
public class HallowData
{
	public int id; //相关ID
	public string name; //名称
	public int level; //当前等级
	public float lifeAddPercent; //生命值百分比加成
	public float atkAddPercent; //伤害值百分比加成
	public float moveSpeedAddPercent; //移动速度百分比加成
	public float critRateAddPercent; //暴击几率百分比加成
	public float critDamageAddPercent; //暴击伤害百分比加成
	/// <summary>
	/// Despite the dodge name, this field's own comment describes it as an instant-kill bonus.
	/// </summary>
	public float dodgeRateAddPercent; //即死几率加成
	public int levelLimit; //升级上限
	public int costCoin; //升级消耗金币
	public int costDiamond; //升级消耗钻石
}
public class StarsUpCostData
{
	public int id; //相关ID
	public string name; //名称
	public int level; //等级
	public int starsLimit; //星星上限
	public int costCrystal; //消耗水晶
	public int costPetFragment; //消耗宠物碎片
	public int costCoin; //消耗金币
	public string classify; //类别
}
public class GiftData
{
	public int id; //相关ID
	public string name; //名称
	public string awards; //奖励
}
/// <summary>
/// Row of item amounts. The range runs from minNum to maxNum, and achiveRate is the chance to get
/// the item.
/// </summary>
public class ItemList
{
	public int id; //相关ID
	public string name; //名称
	public int minNum; //最小数量
	public int maxNum; //最大数量
	public float achiveRate; //获得概率
}
