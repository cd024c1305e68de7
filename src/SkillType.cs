using UnityEngine;
public enum SkillType
{
    /// <summary>
    /// Player skills sit in the 1000 range and wolf skills in the 10000 range; keep new ids inside
    /// their own block.
    /// </summary>
    LYXSkill0 = 1000,//兰伊翔技能0
    LYXSkill1 = 1001,//兰伊翔技能1
    LYXSKill2 = 1002,//兰伊翔技能2
    LYXSKill3 = 1003,//兰伊翔技能3
    LYXSKill4 = 1004,//兰伊翔技能4
    LYXSKill5 = 1005,//兰伊翔技能5
    WolfSkill0 = 10000,//狼技能0
    WolfSkill1 = 10001,//狼技能1
    WolfSkill2 = 10002 //狼技能2
}
