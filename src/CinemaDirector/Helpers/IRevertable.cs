using UnityEngine;

namespace CinemaDirector.Helpers
{
    /// <summary>
    /// Identifies a track as one which has a requirement for reverting values.
    /// 将轨道标识为具有还原值要求的轨道。
    /// </summary>
    internal interface IRevertable
    {
        /// <summary>
        /// How we are to revert in editor
        /// 我们如何在编辑器中恢复
        /// </summary>
        RevertMode EditorRevertMode { get; set; }

        /// <summary>
        /// How we are to revert in runtime
        /// 我们如何在运行时恢复
        /// </summary>
        RevertMode RuntimeRevertMode { get; set; }

        /// <summary>
        /// Common functionality to store the original values that will be modified.
        /// 用于存储将要修改的原始值的通用功能。
        /// 
        /// This was originally near-identical across most every CD Item and Helper.
        /// 这最初是在大部分CD项目和助手中几乎完全相同。
        /// 
        /// Encapsulating it to a single method should reduce work if any changes are necessary.
        /// 如果有任何必要的更改，将其封装到单个方法中应该减少工作量。
        /// </summary>
        /// <returns>Pre-state of objects that may be modified.可能修改的对象的前状态。</returns>
        RevertInfo[] CacheState();
    }
}
