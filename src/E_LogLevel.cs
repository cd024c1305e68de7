using UnityEngine;

/// <summary>
/// 输出的级别
/// </summary>
public enum E_LogLevel
{
    /// <summary>
    /// //啥也不输出
    /// </summary>
    NONE = 0x00,
    /// <summary>
    /// debug：代码中测试用，测试完删除
    /// </summary>
    DEBUG = 0x01,
    /// <summary>
    /// info:一般输出信息
    /// </summary>
    INFO = 0x02,
    /// <summary>
    /// warning：警告
    /// </summary>
    WARNING = 0x04,
    /// <summary>
    /// error：错误
    /// </summary>
    ERROR = 0x08,
    /// <summary>
    /// exception：异常
    /// </summary>
    EXCEPTION = 0x10,
    /// <summary>
    /// critical：
    /// </summary>
    CRITICAL = 0x20,
}
