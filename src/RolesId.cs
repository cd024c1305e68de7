using UnityEngine;


/// <summary>
/// LYX is the only member and has value 0.
/// </summary>
public enum RolesId
{
    /// <summary>
    /// 兰伊翔ID
    /// </summary>
    LYX
}
