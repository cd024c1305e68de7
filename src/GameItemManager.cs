/*
 * Two per-role tables are kept, keyed by the names in ConstData.RoleNames: PackSacks for backpack
 * goods and RoleEquiList for equipped items. Init fills both on Awake. The other methods add,
 * remove, sell, sort and price backpack goods, move equipment from the equipped list into the
 * backpack, and raise equipment levels. Backpack lookups go through getRoleEquipmentList, which
 * returns null for an unknown role, and the add and remove methods treat that null as failure.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameItemManager : SingleMono<GameItemManager> {

    //装备存储
    public Dictionary<string, List<BaseGood>> PackSacks = new Dictionary<string, List<BaseGood>>();

    /// <summary>
    /// 人物已装备栏
    /// </summary>
    public Dictionary<string, List<Equiptment>> RoleEquiList = new Dictionary<string, List<Equiptment>>();


    void Awake () {
        Init();
    }

    /// <summary>
    /// 人物初始装备
    /// </summary>
    void Init () {
        // Every role gets a backpack and an equipped list; the default items are only added
        // while the IsFirstRun pref is 0.
        bool isFirstRun = PlayerPrefs.GetInt("IsFirstRun", 0) == 0;
        {
            // Both default items are built for every role but added only on first run, so later
            // runs start with an empty equipped list; a role already present is left untouched.
            for (int i = 0; i < ConstData.RoleNames.Length; i++) {
                if (!RoleEquiList.ContainsKey(ConstData.RoleNames[i])) {
                    List<Equiptment> equiList = new List<Equiptment>();
                    Equiptment equip = null;
                    equip = new Equiptment();
                    equip.name = ConstData.RoleNames[i] + "DefaultWeapon";
                    if (isFirstRun) equiList.Add(equip);
                    equip = new Equiptment();
                    equip.name = ConstData.RoleNames[i] + "DefaultArmor";
                    if (isFirstRun) equiList.Add(equip);
                    RoleEquiList.Add(ConstData.RoleNames[i], equiList);
                }
            }

            for (int i = 0; i < ConstData.RoleNames.Length; i++) {
                if (!PackSacks.ContainsKey(ConstData.RoleNames[i])) {
                    List<BaseGood> obj = new List<BaseGood>();
                    PackSacks.Add(ConstData.RoleNames[i], obj);
                }
            }
            // The flag is written after both tables exist, so any later Init reads 1 and adds no
            // defaults.
            PlayerPrefs.SetInt("IsFirstRun", 1);
        }
    }

    /// <summary>
    /// 添加物品进背包
    /// </summary>
    public bool AddGoodsToPacks ( string role, BaseGood goods ) {
        List<BaseGood> list = getRoleEquipmentList(role);
        // A full pack, meaning ConstData.MaxEquitmentCount items, or an unknown role returns false
        // and leaves the goods out.
        if (list != null && list.Count < ConstData.MaxEquitmentCount) {
            list.Add(goods);
            return true;
        }
        return false;
    }

    public List<BaseGood> getRoleEquipmentList ( string roleId ) {
        if (PackSacks.ContainsKey(roleId))
            return PackSacks[roleId];
        return null;
    }

    /// <summary>
    /// 物品在背包中移除
    /// </summary>
    public bool RemoveGoodsInPack ( string role, BaseGood goods ) {
        List<BaseGood> list = getRoleEquipmentList(role);
        if (list != null) {
            // List.Remove takes out the first matching item and returns false when none is found.
            return list.Remove(goods);
        }
        return false;
    }

    /// <summary>
    /// 丢弃装备
    /// </summary>
    //客户端不实现丢弃物品
    public bool DropEquitment ( string role, Equiptment equiotment ) {
        // This only marks the item as dropped; the item stays in whatever list holds it, and the
        // result is always false.
        equiotment.isDrop = true;
        return false;
    }


    /// <summary>
    /// 脱下装备
    /// </summary>
    public bool TakeoffEquitment ( string role, Equiptment equiotment ) {
        // The item must first fit in the backpack; only then is it taken off the equipped list and
        // its isDrop cleared.
        if (AddGoodsToPacks(role, equiotment)) {
            if (RoleEquiList.ContainsKey(role)) {
                equiotment.isDrop = false;
                return RoleEquiList[role].Remove(equiotment);
            }
            return false;
        }
        else
            return false;
    }

    /// <summary>
    /// 计算背包中的物品总价值
    /// </summary>
    public float ScalePackgoods ( string role ) {
        float value = 0;
        if (PackSacks.ContainsKey(role)) {
            for (int i = 0; i < PackSacks[role].Count; i++) {
                // The prices of all backpack items are summed, so an unknown role or an empty pack
                // gives 0.
                value += PackSacks[role][i].mPrice;
            }
        }
        return value;
    }

    /// <summary>
    /// 获取已装备物品列表
    /// </summary>
    public List<Equiptment> GetRoleEquipmentList ( string Role ) {
        if (RoleEquiList.ContainsKey(Role))
            return RoleEquiList[Role];
        return null;
    }

    /// <summary>
    /// 背包排序
    /// </summary>
    public void SortPack ( string Role ) {
        if (PackSacks.ContainsKey(Role))
            //按价格升序：从小到大
            PackSacks[Role].Sort(( a, b ) => a.mPrice.CompareTo(b.mPrice));
    }

    /// <summary>
    /// 装备升级
    /// </summary>
    public bool EquimentUpgrade ( Equiptment equiptment ) {
        // Upgrades stop at mMaxLevel; level 4 with a max of 5 becomes 5 and returns true, and the
        // next call returns false.
        if (equiptment.mLevel < equiptment.mMaxLevel) {
			equiptment.UpdateLeve();
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// 出售物品,银行使用
    /// </summary>
    public float SaleGoods ( string Role, BaseGood item ) {
        // A price is returned only when the item was really in that role's backpack; otherwise the
        // result is 0.
        if (RemoveGoodsInPack(Role, item))
            return item.mPrice;
        return 0;
    }

    /// <summary>
    /// 获取物品类型
    /// </summary>
    public GoodType GetGoodtype ( BaseGood baseGood ) {
        return baseGood.type;
    }


    public string GetIconName ( BaseGood good ) {
        return good.IconName;
    }
}
