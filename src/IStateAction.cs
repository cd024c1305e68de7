/// <summary>
/// 物体状态的接口
/// </summary>
public interface IStateAction<T>
{
    /// <summary>
    /// 行为目标是什么
    /// </summary>
    /// <value></value>
    T Target
    {
        // Target has a setter, so implementers must allow it to be reassigned.
        get; set;
    }

    /// <summary>
    /// 进入
    /// </summary>
    void Enter();

    /// <summary>
    /// 执行
    /// </summary>
    void Execute();

    /// <summary>
    /// 退出
    /// </summary>
    void Exit();
}
