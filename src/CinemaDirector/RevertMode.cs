namespace CinemaDirector
{
    /// <summary>
    /// How to revert changed values.
    /// 如何恢复更改的值。
    /// </summary>
    public enum RevertMode
    {
        /// <summary>
        /// Returns values to pre-direction values.
        /// 将值返回到预方向值。
        /// </summary>
        Revert = 0,
        /// <summary>
        /// Values are left at post-direction values.
        /// 值保留在后方向值。
        /// </summary>
        Finalize = 1
    }
}
