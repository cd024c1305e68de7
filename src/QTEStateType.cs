using UnityEngine;

/// <summary>
/// NONE is 0, so an unset field reads as no QTE triggered.
/// </summary>
public enum QTEStateType
{
    /// <summary>
    /// 没有触发qte
    /// </summary>
    NONE,
    /// <summary>
    /// // qte刚刚开始
    /// </summary>
    QTEStart,
    /// <summary>
    /// qte 执行中
    /// </summary>
    QTERun,
    /// <summary>
    /// qte 结束
    /// </summary>
    QTEEnd
}
