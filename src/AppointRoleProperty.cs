using System;

/// <summary>
/// Hero and weapon a level forces on the player; when LevelManger.isUseAppointRole is set, they
/// replace the save data.
/// </summary>
[Serializable]
public class AppointRoleProperty
{
    public int RoleID;
    public int level;
    public int roleStageI;
    public int weaponID;
    public int weaponLv;
    public int weaponStageI;
}
