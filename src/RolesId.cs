using UnityEngine;


/// <summary>
/// LYX has value 0.
/// </summary>
public enum RolesId
{
    /// <summary>
    /// 兰伊翔ID
    /// </summary>
    LYX,
    WolfMan
}
