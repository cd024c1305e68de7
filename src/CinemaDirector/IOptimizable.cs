using UnityEngine;

namespace CinemaDirector
{
    /// <summary>
    /// Identifies a track as able to allow the optimization of curves.
    /// 将轨道识别为可以优化曲线的轨道。
    /// </summary>
    internal interface IOptimizable
    {
        /// <summary>
        /// Whether or not the curves should be optimized or baked.
        /// 无论曲线是否应该被优化或烘焙。
        /// </summary>
        bool CanOptimize { get; set; }

        /// <summary>
        /// Performs the algorithm required to optimize curves.
        /// 执行优化曲线所需的算法。
        /// </summary>
        void Optimize();
    }
}
