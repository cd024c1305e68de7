using UnityEngine;

/// <summary>
/// 供XmlObjects类列表使用的接口
/// </summary>
public interface IReloadable
{
    /// <summary>
    /// Implemented by the entries placed in XmlObjects.list.
    /// </summary>
    void LoadData();
}
