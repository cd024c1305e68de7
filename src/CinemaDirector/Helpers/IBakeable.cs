using UnityEngine;

namespace CinemaDirector.Helpers
{
    /// <summary>
    /// Identifies a track as able to bake pre-calculated data.
    /// 确定一个轨道，以便能够烘焙预先计算的数据。
    /// </summary>
    internal interface IBakeable
    {
        /// <summary>
        /// Calculates and stores the data for the bake.
        /// 计算并存储烘焙的数据。
        /// </summary>
        void Bake();
    }
}
