/*
 * This holds equipment data on top of BaseGood; UpdateLeve raises mLevel by one with no cap, and
 * GameItemManager.EquimentUpgrade applies the mMaxLevel check.
 */
using UnityEngine;

public class Equiptment : BaseGood {
    public Sprite icon;

    public string name;
    public bool isDrop = false;
    public int hp;
    public int mp;
    public int gg;

    public DropPosition dropPosition;

    public Equiptment () {
        
    }

    public void RanddomProperty () {
    }

    public void UpdateLeve () {
        mLevel++;
    }
}
