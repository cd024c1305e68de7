using UnityEngine;
/// <summary>
/// 宠物朝向
/// </summary>
public enum PetDir
{
    /// <summary>
    /// 相对玩家
    /// </summary>
    FaceToPlayer,
    /// <summary>
    /// 相对屏幕方向
    /// </summary>
    SameDirWithPlayer,
    /// <summary>
    /// 常对屏幕
    /// </summary>
    FaceToScreen,
    Normal = FaceToPlayer
}
