using UnityEngine;

/// <summary>
/// 输出宠物类型
/// </summary>
public enum PetType
{
    /// <summary>
    /// GeMoLa is 0, so it is the default of any unset PetType field.
    /// </summary>
    GeMoLa, //=茜米娜
    BlackRoger
}
