using UnityEngine;


/// <summary>
///  运行时事件节点
/// </summary>
public interface CinemaInterface
{
    /// <summary>
    /// Paired with EndAction; nothing here makes EndAction follow StartAction or run only once.
    /// </summary>
    void StartAction();
    void EndAction();
}
