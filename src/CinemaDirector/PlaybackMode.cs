namespace CinemaDirector
{
    /// <summary>
    /// The playback mode of the track group;
    /// 轨道组的播放模式;
    /// </summary>
    public enum PlaybackMode
    {
        /// <summary>
        /// Disabled is 0, the default value, and RuntimeAndEdit is 3.
        /// </summary>
        Disabled = 0,
        Runtime,
        EditMode,
        RuntimeAndEdit
    }
}
